/*
 * At start, prints 100 random values drawn between min and max.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomTest : MonoBehaviour
{
    public int min;
    public int max;
    public int i;
    public float foo;
    public virtual void Start()
    {
        for (this.i = 0; this.i < 100; this.i++)
        {
            // This is the integer overload, so max is excluded: min 1 and max 4 give 1 to 3.
            this.foo = UnityEngine.Random.Range(this.min, this.max);
            print(this.foo);
        }
    }
}
