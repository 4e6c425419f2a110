using System;
using UnityEngine;

/// <summary>
/// Holds no logic.
/// </summary>
[Serializable]
public class FireTestTrigger : MonoBehaviour
{
}
