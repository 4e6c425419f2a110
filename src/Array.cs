/*
 * Holds a 3-by-3 integer grid, and its Update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Array : MonoBehaviour
{
    public int[,] meow = new int[3, 3];
    public virtual void Update()
    {
    }
}
