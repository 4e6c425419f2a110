using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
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
