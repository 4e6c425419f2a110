/*
 * Moves the object along world x at one unit per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class TestRigidbody : MonoBehaviour
{
    public virtual void Update()
    {
        Vector3 position = this.transform.position;
        position.x += Time.deltaTime;
        this.transform.position = position;
    }
}
