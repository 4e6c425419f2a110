using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every enemy: when no action runs, Update picks the first action whose aiDisArray band
/// holds playerDis, or aiDisArray.Length (the turn-around action) when none does.
/// </summary>
[Serializable]
public class Enemy : MonoBehaviour
{
	[NonSerialized]
	public static GameManager manager;
	
	[NonSerialized]
	public static Transform playerTF;
	
	[NonSerialized]
	public static Player player;
	
	public Transform myTF;
	public Rigidbody myBody;
	public Renderer[] myRenderer;
	public Color normalColor = Color.white;
	public Color hitColor = Color.red;
	public EnemyWeapon[] myWeapons;
	public float genHeight;
	public float genHeightOffset;
	public bool useGravity = true;
	public bool needUseSpcMoveDir;
	public Vector3 spcMoveDir;
	public bool facingLeft = true;
	public float playerDis;
	public Vector2[] aiDisArray;
	public int curAction;
	public bool haveCurAction;
	public float curActionDelay;
	public float HP = 100;
	public float moveSpeed;
	public float[] rangeDamage;
	public float meleeDamage;
	public float meleePower;
	public int meleeUseful;
	public int myMoney;
	public bool imAlive = true;
	public float shakePower;
	public Transform[] myExploPos;
	public Vector2[] exploType;
	public int i;
	public float foo;
	public Vector3 tempVector3;
	
	public virtual void Start()
	{
		HP *= GlobalData.enemyHPModifer;
		moveSpeed *= GlobalData.enemySpeedModifer;
		// Fliers set useGravity false; Slider reads it to leave their gravity alone.
		myBody.useGravity = useGravity;
		StartMore();
	}
	
	public virtual void StartMore()
	{
	}
	
	public virtual void Update()
	{
		curActionDelay -= Time.deltaTime;
		if (imAlive && !haveCurAction)
		{
			if (facingLeft)	playerDis = myTF.position.x - playerTF.position.x;
			else			playerDis = playerTF.position.x - myTF.position.x;
			// Bands are [x, y); when none holds playerDis, i ends at aiDisArray.Length.
			for (i = 0; i < aiDisArray.Length; i++)
			{
				if (IsInDistance(playerDis, aiDisArray[i]))
				{
					break;
				}
			}
			ChangeToAction(i);
		}
		DoAction();
	}
	
	public virtual void DoAction()
	{
	}
	
	public virtual void ChangeToAction(int actionIndex)
	{
		// Each attack arms one melee hit.
		if (actionIndex == 1)
		{
			meleeUseful = 1;
		}
		haveCurAction = true;
		curAction = actionIndex;
	}
	
	public virtual void LeaveCurAction()
	{
		haveCurAction = false;
	}
	
	public virtual bool IsInDistance(float dis, Vector2 disZone)
	{
		return dis >= disZone.x && dis < disZone.y;
	}
	
	public virtual void RotateBody()
	{
		facingLeft = !facingLeft;
		myTF.localScale = new Vector3(myTF.localScale.x * -1, myTF.localScale.y, myTF.localScale.z);
	}
	
	public virtual void PointGun(int index)
	{
		myWeapons[index].myTF.forward = playerTF.position - myWeapons[index].myTF.position;
		myWeapons[index].Attack();
	}
	
	public virtual void MeleeHitPlayer()
	{
		if (meleeUseful > 0)
		{
			meleeUseful = 0;
			player.UnderAttack(meleeDamage, playerTF.position - myTF.position, meleePower);
		}
	}
	
	public virtual IEnumerator HitByGun(float damage, Vector3 force)
	{
		if (imAlive)
		{
			HP -= damage;
			// Force is divided by mass, so the same force moves heavy enemies less.
			myBody.velocity += force / myBody.mass;
			if (HP <= 0)
			{
				Die();
			}
			else
			{
				for (i = 0; i < myRenderer.Length; i++)
				{
					myRenderer[i].material.color = hitColor;
				}
				yield return new WaitForSeconds(0.1f);
				// A kill during the flash may have destroyed the renderers.
				if (imAlive)
				{
					for (i = 0; i < myRenderer.Length; i++)
					{
						myRenderer[i].material.color = normalColor;
					}
				}
			}
		}
	}
	
	public virtual void Die()
	{
		if (imAlive)
		{
			imAlive = false;
			manager.OneDown(myMoney, myTF.position);
			manager.CallExplo(0, myTF.position, Vector3.zero);
			Destroy(gameObject);
		}
	}
	
	public virtual IEnumerator FlashShootFlare()
	{
		yield break;
	}
}
