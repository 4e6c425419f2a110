using System;
using UnityEngine;

/// <summary>
/// Holds no logic beyond an empty Main.
/// </summary>
[Serializable]
public class FireTestTrigger : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
