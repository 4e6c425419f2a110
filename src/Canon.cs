/*
 * An Enemy driven by action indexes. ChangeToAction enters an action, DoAction runs the current
 * one each frame, and LeaveCurAction clears haveCurAction. Action 0 walks forward while the player
 * is within distance band 0. Action 1 fires once its delay has gone below zero, action 2 backs
 * away within band 2, and action 3 turns the body. Action 99 explodes and removes the enemy. Die
 * runs only once; it pays money, scatters scrap and shakes the camera before switching to action
 * 99.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Canon : Enemy 
{
	public Transform firePos;
	public Transform fireDir;

	public bool mulitBullet;
	public Transform[] firePoss;
	public Transform[] fireDirs;
	
	public GameObject shootFlare;
	public int bulletType = 1;
	public float bulletSpeed = 2.5f;
	
	public override void StartMore()
	{
		shootFlare.active = false;
		// The jittered x of band 0 becomes the y of band 1, and band 1's becomes band 2's, so
		// neighbouring bands share a boundary.
		aiDisArray[0].x += Random.Range(-0.1f, 0.1f);
		aiDisArray[1].y = aiDisArray[0].x;
		aiDisArray[1].x += Random.Range(-0.1f, 0.1f);
		aiDisArray[2].y = aiDisArray[1].x;
	}
	
	public override void DoAction()
	{
		switch(curAction)
		{
			case 0:
						// playerDis is positive when the player is ahead in the facing direction.
						if(facingLeft)	playerDis = myTF.position.x - playerTF.position.x;
						else			playerDis = playerTF.position.x - myTF.position.x;
						
						if(!IsInDistance(playerDis, aiDisArray[curAction]))
						{
							LeaveCurAction();
						}
						else if(facingLeft)
						{
							// When needUseSpcMoveDir is set, the enemy moves along spcMoveDir
							// instead of straight along x.
							if(needUseSpcMoveDir)
							{
								myTF.position -= moveSpeed * spcMoveDir * Time.deltaTime;
							}
							else
							{
								myTF.position = new Vector3(myTF.position.x - moveSpeed * Time.deltaTime, myTF.position.y, myTF.position.z);
							}
						}
						else
						{
							if(needUseSpcMoveDir)
							{
								myTF.position += moveSpeed * spcMoveDir * Time.deltaTime;
							}
							else
							{
								myTF.position = new Vector3(myTF.position.x + moveSpeed * Time.deltaTime, myTF.position.y, myTF.position.z);
							}
						}
						break;
			case 1:
						// curActionDelay is set in ChangeToAction(1) and is not decreased here;
						// the shot fires once, then the action ends.
						if(curActionDelay < 0)
						{
							if(mulitBullet)
							{
								// firePoss and fireDirs pair up by index, so fireDirs needs at
								// least as many entries.
								for(i = 0; i < firePoss.Length; i++)
								{
									manager.GenEnemyBullet(bulletType, firePoss[i], fireDirs[i], rangeDamage[0], bulletSpeed, 0);
								}
							}
							else
							{
								manager.GenEnemyBullet(bulletType, firePos, fireDir, rangeDamage[0], bulletSpeed, 0);
							}
							StartCoroutine(FlashShootFlare());
							LeaveCurAction();
						}
						break;
			case 2:
						if(facingLeft)	playerDis = myTF.position.x - playerTF.position.x;
						else			playerDis = playerTF.position.x - myTF.position.x;
						if(!IsInDistance(playerDis, aiDisArray[curAction]))
						{
							LeaveCurAction();
						}
						else
						{
							// This moves opposite to case 0, away from the player.
							if(facingLeft)
							{
								if(needUseSpcMoveDir)
								{
									myTF.position += moveSpeed * spcMoveDir * Time.deltaTime;
								}
								else
								{
									myTF.position = new Vector3(myTF.position.x + moveSpeed * Time.deltaTime, myTF.position.y, myTF.position.z);
								}
							}
							else
							{
								if(needUseSpcMoveDir)
								{
									myTF.position -= moveSpeed * spcMoveDir * Time.deltaTime;
								}
								else
								{
									myTF.position = new Vector3(myTF.position.x - moveSpeed * Time.deltaTime, myTF.position.y, myTF.position.z);
								}
							}
							// This repeats the check with the playerDis measured before the move.
							if(!IsInDistance(playerDis, aiDisArray[curAction]))
							{
								LeaveCurAction();
							}
						}
						break;
			case 3:
						RotateBody();
						LeaveCurAction();
						break;
			case 99:
						
						if(curActionDelay <= 0)
						{
							manager.CallExplo(1, myExploPos[0].position, Vector3.zero);
							for(i = 0; i < exploType.Length; i++)
							{
								manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
							}
							manager.MainCameraShake(shakePower);
							Destroy(this.gameObject);
						}
						break;
		}
	}
	
	public override void ChangeToAction(int actionIndex)
	{
		switch(actionIndex)
		{
			case 0:
						break;
			case 1:
						// For example, an enemySpeedModifer of 2 gives a 0.5 second delay before
						// firing.
						curActionDelay = 1f / GlobalData.enemySpeedModifer;
						break;
			case 2:
						break;
			case 3:
						break;
			case 99:
						Destroy(this.gameObject);
						break;
		}
		haveCurAction = true;
		curAction = actionIndex;
	}
	
	public override void LeaveCurAction()
	{
		haveCurAction = false;
	}
	
	public override void Die()
	{
		// imAlive makes the death effects and payout happen only once.
		if(imAlive)
		{
			imAlive = false;
			manager.OneDown(myMoney, myTF.position);
			for(i = 0; i < exploType.Length; i++)
			{
				manager.CallScrap((int)exploType[i].x, myExploPos[0], (int)exploType[i].y);
			}
			manager.MainCameraShake(shakePower);
			manager.CallExplo(0, myExploPos[0].position, Vector3.zero);
			ChangeToAction(99);
		}
	}
	
	//========================Coroutine & Invoke========================
	public override IEnumerator FlashShootFlare()
	{
		// The flare stays visible for 0.03 seconds per shot.
		shootFlare.active = true;
		yield return new WaitForSeconds(0.03f);
		shootFlare.active = false;
	}
}
