/*
 * A behaviour holding only one static layer mask, shared by all instances.
 */
using System;
using UnityEngine;

[Serializable]
public class FlyBomb : MonoBehaviour
{
	[NonSerialized]
	public static LayerMask enemyMask;
}
