/*
 * Each frame turns the object so its local x-axis points along dir.
 */
using System;
using UnityEngine;

[Serializable]
public class DirTest : MonoBehaviour
{
    public Vector3 dir;
    public virtual void Update()
    {
        this.transform.right = this.dir;
    }
}
