/*
 * After any collision it spawns each enemy id in enemyArray at brushPos, one per brushDelay. After
 * the last one it destroys itself if one-time, otherwise it deactivates and rewinds to the first
 * entry.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour {
	public static GameManager gameManager;

	public bool isOneTimeUse;
	public bool isActive;
	public Transform brushPos;
	public int[] enemyArray;
	public int curEnemy;
	public float brushDelay = 0.1f;
	public float curBrushDelay = 0.1f;
	
	void Update () {
		if(isActive){
			curBrushDelay-=Time.deltaTime;
			if(curBrushDelay<=0){
				curBrushDelay=brushDelay;
				if(curEnemy>=enemyArray.Length){
					if(isOneTimeUse){
						Destroy(gameObject);
					}else{
						isActive=false;
						curEnemy=0;
					}
				}else{
					gameManager.GenEnemy(enemyArray[curEnemy],brushPos.position);
					curEnemy+=1;
				}
				
			}
			
			
			
		}
	}
	
	
	void OnCollisionEnter(Collision collision){
   		isActive=true;
	}
}
