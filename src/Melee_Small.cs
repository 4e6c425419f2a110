/*
 * An Enemy subtype that walks toward the player in action 0 and strikes in action 1. The strike is
 * a short lightning flash tested against the player's collider or, when advanced, a flame raycast.
 * Action 2 turns the body and ends. Die pays out money and effects once, then switches to action
 * 99, which destroys the object.
 */
using UnityEngine;

public class Melee_Small : Enemy {
	public float meleeRange;
	public float lightningSpeed;	
	public Transform lightningTF;
	
	public Renderer lightningRender;
	public Material lightningMat;
	public float lightningRange;
	
	public bool advanced;
	public Transform flamePos;
	public Transform flameDir;
	public LayerMask playerLayer;
	
	
	/// <summary>
	/// Defaults: the strike delay is 0.25 s and the lightning reaches 0.2 units.
	/// </summary>
	public Melee_Small(){
		lightningSpeed=0.25f;
		lightningRange=0.2f;
	}
	
	
	public override void StartMore(){
		// Reading material gives this renderer its own instance, so alpha fades touch only this
		// enemy.
		lightningMat=lightningRender.material;
	}
	
	
	public override void DoAction () {
		if(!advanced)	PointGun(0);
		switch (curAction) {
			case 0:
				if(facingLeft){
					// Positive when the player is ahead in the facing direction: facing left at x
					// 5 with the player at x 2 gives 3.
					playerDis=myTF.position.x-playerTF.position.x;
				}else{
					playerDis=playerTF.position.x-myTF.position.x;
				}
				// Outside action 0's range the walk ends. Inside it the enemy moves along x, or
				// along spcMoveDir while on a slider.
				if(!IsInDistance(playerDis,aiDisArray[curAction])){
					LeaveCurAction();
				}else{
					if(facingLeft){	//Moving
			    		if(needUseSpcMoveDir){
							myTF.position-=moveSpeed*spcMoveDir*Time.deltaTime;
						}else{	
							Vector3 pos=myTF.position;
							pos.x-=moveSpeed*Time.deltaTime;
							myTF.position=pos;
						}	
			    		
			    	}else{
			    		if(needUseSpcMoveDir){
							myTF.position+=moveSpeed*spcMoveDir*Time.deltaTime;
						}else{	
			    			Vector3 pos=myTF.position;
			    			pos.x+=moveSpeed*Time.deltaTime;
			    			myTF.position=pos;
			    		}	
			    	}
				}
				break;
			case 1:
				if(!advanced){
					Color col=lightningMat.color;
					// At 10 alpha per second a full flash vanishes in 0.1 s, within the 0.25 s
					// delay.
					col.a-=Time.deltaTime*10;
					lightningMat.color=col;
				}
				if(curActionDelay<0)	LeaveCurAction();
				
				break;
			case 2:
				RotateBody();
				LeaveCurAction();
				break;
			case 99:
				if(curActionDelay>0)break;
				manager.CallExplo(1,myExploPos[0].position,Vector3.zero);
				for (i=0; i<exploType.Length; i++){
					manager.CallScrap((int)exploType[i].x,myExploPos[0],(int)exploType[i].y);
				}
				Destroy(gameObject);
				break;
		}
	}
	
	public override void ChangeToAction(int actionIndex){
		switch (actionIndex){
			case 0:
				break;
			case 1:
				if(!advanced){
					// The hit counts only if the nearest point of the player's collider lies
					// within lightningRange of the lightning origin.
					tempVector3=playerTF.collider.ClosestPointOnBounds(lightningTF.position);//closest point to the player
			    	foo=Vector3.Distance(tempVector3,lightningTF.position);		//distance from the closest point
			    	if(foo<=lightningRange){
			    		meleeUseful=1;
			    		MeleeHitPlayer();
				    }
					curActionDelay=lightningSpeed;
					Vector3 angles=lightningTF.localEulerAngles;
					angles.z=Random.Range(0f,360f);
					lightningTF.localEulerAngles=angles;
					
					
					Color col=lightningMat.color;
					col.a=1;
					lightningMat.color=col;
					
				}else{
			    	// The flame hits if a ray from flameDir toward flamePos meets the player layer
			    	// within 1.5 units.
			    	if(Physics.Raycast(flameDir.position,flamePos.position-flameDir.position,1.5f,playerLayer)){
			    		meleeUseful=1;
			    		MeleeHitPlayer();
				    }
					curActionDelay=lightningSpeed;
					manager.CallEnemyFlame(flamePos.position,(flamePos.position-flameDir.position).normalized*0.1f);
				}
				break;
			case 99:
				Destroy(gameObject);
				break;
		}
		
		haveCurAction=true;
		curAction=actionIndex;
	}
	
	
	public override void LeaveCurAction(){
		switch (curAction) {
			case 1:
				Color col=lightningMat.color;
				col.a=0;
				lightningMat.color=col;
				break;
		}
		haveCurAction=false;
   }
	
	
	public override void Die () {
		// imAlive stops money and effects from being paid twice.
		if(imAlive){
			imAlive=false;
			manager.OneDown(myMoney,myTF.position);
			for (i=0; i<exploType.Length; i++){
				manager.CallScrap((int)exploType[i].x,myExploPos[0],(int)exploType[i].y);
			}
			manager.MainCameraShake(shakePower);
		    manager.CallExplo(0,myExploPos[0].position,Vector3.zero);
    		ChangeToAction(99);
		}
	}
}
