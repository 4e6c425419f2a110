/*
 * Reports the player entering this trigger to its Enemy as a melee hit.
 */
using UnityEngine;

public class MeleeTrigger : MonoBehaviour {
	public Enemy myEnemySpt;
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag=="Player"){
			myEnemySpt.MeleeHitPlayer();
		}
	}
}
