/*
 * Drives an enemy projectile. On start it launches along its forward axis, then each frame it can
 * add a constant acceleration, request light flashes, steer toward the player and emit smoke
 * through the shared GameManager. It ends through Explo, either when its life timer runs out or on
 * its first collision, which also damages the player when the hit rigidbody is tagged Player. The
 * static player and manager references must be assigned before any bullet runs.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet : MonoBehaviour {
	public static Player player;
	
	public static GameManager manager;
	
		
	public Rigidbody myBody;
	public Transform myTF;

	
	public bool useG;
	public Vector3 dirG;
	
	
	public bool isLigthBut;
	public int lightNum;
	public Transform lightPos;
	public float lightTime;
	
	public float damage;
	public float speed;
	public float power;
	public float life = 3;
	
	public bool cluster;
	public float clustPower = 90;
	public float torquePower = 10;
	
	public bool explosive;
	public int explotype = -1;
	
	public bool haveSomke;
	public Transform smokePos;
	public Transform smokeDir;
	
	/// <summary>
	/// Static scratch values shared by every bullet and overwritten on each use.
	/// </summary>
	public static float foo;
	public static Vector3 tempVector3;
	public static Rigidbody tempRB;
		
	
	
	IEnumerator Start () {
		myBody.velocity=myTF.forward*speed;
		gameObject.tag="EnemyBullet";
		yield return new WaitForSeconds(life);
		Explo();
	}
	
	
	
	void Update () {
		if(useG)
			myBody.velocity=myBody.velocity+dirG*Time.deltaTime;
		if(isLigthBut){
			lightTime-=Time.deltaTime;
			if(lightTime<=0){
				// Resetting to 0.1 requests a light about ten times per second.
				lightTime=0.1f;
				manager.CallButLight(lightNum,lightPos.position+new Vector3(0,0,-0.1f));
			}
		}
		if(cluster){
			// A positive local y means the player is on the bullet's local up side, so a negative
			// x rotation pitches the nose toward it; thrust is then added along the new forward
			// axis.
			tempVector3=myTF.InverseTransformPoint(player.myTF.position);
			foo=tempVector3.y;
		    if(foo>0){
		    	myTF.Rotate(new Vector3(-clustPower*Time.deltaTime,0,0));
		    }else{
		    	myTF.Rotate(new Vector3(clustPower*Time.deltaTime,0,0));
		    }
			
			myBody.velocity=myBody.velocity+Time.deltaTime*torquePower*myTF.forward;
			
		}
		if(haveSomke){
			if(Time.timeScale!=0) manager.CallEnemyMissileSmoke(smokePos.position,(smokePos.position-smokeDir.position)*3);
		}
	}
	
	
	void OnCollisionEnter(Collision collision){
		tempRB=collision.rigidbody;
   		if(tempRB && tempRB.tag=="Player"){
			player.UnderAttack(damage,myTF.forward,power);
		}
		Explo();
	}
	
	
	public void Explo(){
		if(explotype!=-1){
			manager.CallExplo(explotype,myTF.position,Vector3.zero);	
		}
		Destroy(gameObject);
	}
}
