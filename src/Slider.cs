/*
 * Turns a surface into a slide. On contact, a Player rigidbody, or an Enemy whose useGravity flag
 * is set, loses gravity and is told to move along this transform's right axis. When contact ends
 * it gets gravity and normal movement back. The player's velocity is also zeroed on contact. The
 * static playerControler must be set before any collision.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	public static PlayerControler playerControler;
	public static Rigidbody tempRB;
	public static Enemy tempEnemy;
	
	
	public Transform myTF;
	
	
	void OnCollisionEnter(Collision collision){
		tempRB=collision.rigidbody;
   		if(tempRB){
   		
   			
   			
   			if(tempRB.tag=="Player"){
   				tempRB.useGravity=false;
   				playerControler.needUseSpcMoveDir=true;
   				playerControler.spcMoveDir=myTF.right;
   				
   				
   					
				tempRB.velocity=new Vector3(0,0,0);
			}else if(tempRB.tag=="Enemy"){
				tempEnemy=tempRB.GetComponent<Enemy>();
				if(tempEnemy.useGravity){
   					tempRB.useGravity=false;
   					tempEnemy.needUseSpcMoveDir=true;
   					tempEnemy.spcMoveDir=myTF.right;
   				}
   			}
   			
   				
   			
   			
   		}
		
	}
	
	void OnCollisionExit(Collision collision){
		tempRB=collision.rigidbody;
   		if(tempRB){
   			if(tempRB.tag=="Player"){
   				tempRB.useGravity=true;
   				playerControler.needUseSpcMoveDir=false;
			}else if(tempRB.tag=="Enemy"){
				tempEnemy=tempRB.GetComponent<Enemy>();
				if(tempEnemy.useGravity){
   					tempRB.useGravity=true;
   					tempEnemy.needUseSpcMoveDir=false;
   				}
   			}
   			
   		}
		
	}
}
