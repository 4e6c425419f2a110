/*
 * A pickup that takes a random texture index as its type, pops upward, and destroys itself after
 * lifeTime seconds. If a rigidbody tagged Player hits it first, it also destroys itself, but
 * before that it passes its type to the static player, reports its position to the static manager
 * and plays a sound. Both statics must be assigned before any collision.
 */
using UnityEngine;
[System.Serializable]
public class Bonus : MonoBehaviour 
{
	public static Player player;
	public static GameManager manager;
	
	public Transform myTF;
	public Rigidbody myRB;
	public float lifeTime = 10;
	
	public int myType;
	public Texture[] myTexture;
	
	public static Rigidbody tempRB;
	
	// Use this for initialization
	void Start () {
		myType = Random.Range(0, myTexture.Length);
		renderer.material.mainTexture = myTexture[myType];
		myRB.velocity = new Vector3(myRB.velocity.x, 5, myRB.velocity.z);
	}
	
	// Update is called once per frame
	void Update () {
		lifeTime -= Time.deltaTime;
		if(lifeTime < 0)
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collision)
    {
		tempRB = collision.rigidbody;
		if(tempRB != null && tempRB.tag == "Player")
		{
			player.EatBonus(myType);
			manager.CallBonusPat(myTF.position);
			GlobalData.Play2DSound(3);
			Destroy(this.gameObject);
		}
	}
}
