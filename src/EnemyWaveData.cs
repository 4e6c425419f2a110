/*
 * Maps an index to one of three enemy id arrays; for any index other than 0, 1 or 2 it returns
 * temparray unchanged, the previous selection.
 */
using UnityEngine;

public class EnemyWaveData : MonoBehaviour {

	public int[] test_flyonly;
	public int[] test_walkonly;
	public int[] test_flyandwalk;
	
	public int[] temparray;
	
	void Start () {
	}
	
	void Update () {
	}
	
	public int[] selectArrayFromIndex(int arrayIndex){
		switch (arrayIndex){
			case 0:
				temparray=test_flyonly;
				break;
			case 1:
				temparray=test_walkonly;
				break;
			case 2:
				temparray=test_flyandwalk;
				break;
		}
		return temparray;
	}
}
