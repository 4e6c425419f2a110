using UnityEngine;

public class EnemyMelee : MonoBehaviour {
	public Collider myCollider;
	public Enemy myBot;
	
	/// <summary>
	/// Does nothing when triggered, even with myBot set.
	/// </summary>
	void OnTriggerEnter(){
		if(myBot){
		}
	}
}
