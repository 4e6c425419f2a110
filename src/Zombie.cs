/*
 * A melee Enemy that walks toward the player while within action 0's distance range. It moves
 * along x, or along spcMoveDir while on a slider. Action 1 ends at once, and action 2 turns the
 * body around before ending. Ending an action only clears haveCurAction.
 */
using UnityEngine;

public class Zombie : Enemy {
	public float meleeRange;
	
	public override void DoAction () {
		
		switch (curAction) {
			case 0:
				if(facingLeft){
					playerDis=myTF.position.x-playerTF.position.x;
				}else{
					playerDis=playerTF.position.x-myTF.position.x;
				}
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
				LeaveCurAction();
				break;
			case 2:
				RotateBody();
				LeaveCurAction();
				break;
			
		}
	}
	
	
	public override void LeaveCurAction(){
		haveCurAction=false;
   }
}
