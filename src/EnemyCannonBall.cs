using UnityEngine;

/// <summary>
/// Has no behaviour; Update is empty.
/// </summary>
public class EnemyCannonBall : MonoBehaviour {
	
	void Update () {
		
	}
}
