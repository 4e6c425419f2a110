/*
 * Holds only an array of weapon prefabs set in the inspector, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class WeaponManager : MonoBehaviour {
	//多用数组
	public GameObject[] weaponPrefab;
}
