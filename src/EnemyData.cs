using UnityEngine;

/// <summary>
/// Holds enemy prefabs with their scripts.
/// </summary>
public class EnemyData : MonoBehaviour {

	public GameObject[] enemyPrefab;
	public Enemy[] enemySpt;
	
	
}
