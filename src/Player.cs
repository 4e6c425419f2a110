/*
 * Drives the player character: leg and arm animation states, aiming pose, shield and HP, damage
 * and death, weapon switching and bonus pickups. Aim clips are never played at speed. Instead,
 * AimAnimRate (0 to 1) scrubs their time each frame. HoldWeapon must be called every frame the
 * player aims, because Update drops the flag and eases the pose back to the middle. Damage drains
 * shield first and HP only once the shield is empty; the GUI is refreshed through playerStat after
 * each change.
 */
using UnityEngine;
using System.Collections;
[ System.Serializable ]
public class Player : MonoBehaviour
{
	public PlayerControler playerControler ;
	public GameManager manager ;
	public bool facingLeft = true;
	public Transform myTF ;
	public Rigidbody myRB ;
	public Transform myGunAnchor ;
	public Transform myLegPart ;
	public Transform myBodyPart ;
	public Transform myArmPart ;
	public JumpChecker jumpChecker ;
	public bool isGod ;
	////////////////////////////////////////////////////////////anim
	public Animation myLegAnims ;
	public Animation myArmAnims ;
	public AnimationState myLegAnimIdle;
	public AnimationState myLegAnimWalk;
	public AnimationState myLegAnimJump;
	public AnimationState myLegAnimDead;
	public AnimationState myBodyAnimAiming;
	public AnimationState[] myArmAnimAiming ;
	public Vector2[] myArmAnimAimingVauleZone ;
	public AnimationState[] myArmAnimSpc ;
	public string myLegAnimIdleName;
	public string myLegAnimWalkName;
	public string myLegAnimJumpName;
	public string myLegAnimDeadName;
	public string myBodyAnimAimingName;
	public string[] myArmAnimAimingName ;
	public string[] myArmAnimSpcName ;
	public int[] myArmAnimSpcLayer ;
	public bool[] myArmAnimSpsIsNotAddition ;
	public float AimAnimRate = 0.5f ;
	public bool isWalking ;
	public bool isJumping ;
	public bool isholding;
	public bool isDead ;
	////////////////////////////////////////////////////////////
	public Renderer myArmRendererFront ;
	public Renderer myArmRendererBack ;
	public Vector2[] myArmMatOffsetWithGun ;
	public GameObject[] gunGO ;
	public Gun[] gunSpt ;
	public int curGunIndex ;
	public StandardWeaponData myStandardData ;
	public PlayerStat playerStat ;
	public int HPlevel ;
	public int shieldLecel ;
	public float maxHP = 100 ;
	public float HP = 100 ;
	public float HPRec = 20 ;
	public float maxShield = 100 ;
	public float shield = 100 ;
	public float shieldRecDelay ;
	public float MaxshieldRecDelay = 3 ;
	public float shieldRecSpeed = 20 ;
	public float maxJumpEnergy = 3 ;
	public float jumpEnergy = 3 ;
	public float speed = 2 ;
	public float damageRed ;
	public float curWalkingSpeed = 1;
	public float cantMoveDurtion ;
	public Renderer[] myRenderer;
	public Color normalColor ;
	public Color shieldInjuryColor ;
	public Color healthInjuryColor ;
	public Transform tempTF ;
	public float foo ;
	public int i;
	public bool noRevive ;
	public float ReviveTime = -1;
	public float maxReviveTime = 30;
	
	
	
	public void Start ()
	{
		// Each gun loads its data before any weapon is switched to.
		for ( i = 0 ; i < gunSpt.Length ; i++ )
		{
			gunSpt[ i ].LoadGunData();
		}
		myLegAnims = myLegPart.animation;
		myArmAnims = myArmPart.animation;
		myLegAnimIdle = myLegPart.animation[myLegAnimIdleName];
		myLegAnimWalk = myLegPart.animation[myLegAnimWalkName];
		myLegAnimJump = myLegPart.animation[myLegAnimJumpName];
		myLegAnimDead = myLegPart.animation[myLegAnimDeadName];
		myBodyAnimAiming = myBodyPart.animation[myBodyAnimAimingName];
		// The special arm clips get their own layer, and are additive unless flagged otherwise, so
		// recoil and similar clips stack on top of the aim pose.
		myArmAnimSpc = new AnimationState[myArmAnimSpcName.Length];
		for ( i = 0 ; i < myArmAnimSpcName.Length ; i++ )
		{
			myArmAnimSpc[i] = myArmPart.animation[myArmAnimSpcName[i]];
			myArmAnimSpc[i].layer = myArmAnimSpcLayer[i];
			if ( !myArmAnimSpsIsNotAddition[i] )
			{
				myArmAnimSpc[i].blendMode = AnimationBlendMode.Additive;
			}
		}
		// Speed 0 freezes the aim clips so their time acts as a pose slider driven by AimAnimRate.
		myBodyAnimAiming.speed = 0;
		
		myArmAnimAiming = new AnimationState[myArmAnimAimingName.Length];
		for ( i = 0 ; i < myArmAnimAimingName.Length ; i++)
		{
			myArmAnimAiming[i] = myArmPart.animation[myArmAnimAimingName[i]];
			myArmAnimAiming[i].speed = 0;
		}
		AimAnimRate = 0.5f;
		
		GlobalData.playerFacingLeft = facingLeft ;
		// A nonzero saved value for this key cuts the shield regen delay to 0.33 s and raises move
		// speed by half.
		if ( PlayerPrefs.GetInt("packageHave2") != 0 ){
			MaxshieldRecDelay = 0.33f ;
			speed *= 1.5f ;
		}
	}
	
	public void Update()
	{
		// The shield regenerates only after shieldRecDelay has counted down to 0; every hit resets
		// it to MaxshieldRecDelay.
		if ( shieldRecDelay <= 0 )
		{
			shield += shieldRecSpeed * Time.deltaTime;
			if ( shield > maxShield ){
				shield = maxShield;
			}
			playerStat.ReNewGUI();
		}
		else{
			shieldRecDelay -= Time.deltaTime;
		}
		// isholding is set by HoldWeapon and cleared here, so the pose holds only while HoldWeapon
		// keeps being called. Otherwise it eases toward 0.5, the neutral middle.
		if ( isholding ){
			isholding = false;
		}else{
			AimAnimRate = Mathf.Lerp( AimAnimRate , 0.5f , Time.deltaTime*10 );
			myBodyAnimAiming.time = myBodyAnimAiming.length*AimAnimRate;
			myArmAnimAiming [ curGunIndex ].time = myArmAnimAiming [ curGunIndex ].length*AimAnimRate ;
		}
		if ( isJumping ){
			// Vertical speed is mapped onto the jump clip: vy 0 gives 0.5, vy 10 gives 0 (clamped
			// to 0.02) and vy -10 gives 1 (clamped to 0.98). The clip therefore shows rising, apex
			// and falling. The clamp keeps it off the exact ends.
			foo = myRB.velocity.y/-20+0.5f;
			if ( foo < 0.02f ){
				foo = 0.02f ;
			}else if ( foo > 0.98f ){
				foo = 0.98f ;
			}
			myLegAnimJump.time = myLegAnimJump.length*foo;
		}
	}
	
	public void BlendArmAnim(int animIndex)
	{
		// Stopping first restarts the clip from its beginning; blending to weight 1 with fade time
		// 0 applies it at once.
		myArmAnims.Stop( myArmAnimSpcName[ animIndex ] );
		myArmAnims.Blend( myArmAnimSpcName[ animIndex ] , 1 , 0 );
	}
	public void CFArmAnim(int animIndex)
	{
		if ( !isDead )
		{
			myArmAnims.CrossFade( myArmAnimSpcName[ animIndex ] );
		}
	}
	public void PlayArmAnim(int animIndex)
	{
		if ( !isDead )
		{
			myArmAnims.Play( myArmAnimSpcName[ animIndex ] );
		}
	}
	
	public void TurnAround ()
	{
		// Only the leg part is mirrored on X; the shared flag lets other scripts read the facing.
		myLegPart.localScale = new Vector3( myLegPart.localScale.x * -1 , myLegPart.localScale.y , myLegPart.localScale.z ); 
		facingLeft = !facingLeft ;
		GlobalData.playerFacingLeft = facingLeft ;
		
	}
	
	public void ChangeWalkingSpeed ( float speed )
	{
		// The walk clip speed is written only when the value changes.
		if ( speed != curWalkingSpeed )
		{
			myLegAnimWalk.speed = speed ;
			curWalkingSpeed = speed ;
		}
	}
	
	public void IsWalking ( bool walking )
	{
		if ( !isDead )
		{
			// The walk or idle clip is not started mid-jump, but isWalking is still recorded so
			// that IJump picks the right clip on landing.
			if ( !isJumping && isWalking != walking )
			{
				if ( walking ){
					myLegAnims.CrossFade(myLegAnimWalkName);
				}
				else{
					myLegAnims.CrossFade(myLegAnimIdleName);
				}
			}
			isWalking = walking ;
		}
	}

	public void UnderAttack( float damage, Vector3 dir , float power )
	{
		if ( isGod )
		{
			return ;
		}
		// Damage is scaled by the global enemy modifier before anything else; knockback is applied
		// even when the shield absorbs the hit.
		damage *= GlobalData.enemyAttackModifer ;
		shieldRecDelay = MaxshieldRecDelay ;
		myRB.velocity += dir.normalized * power ;
		if ( shield > 0 )
		{
			// Damage beyond the remaining shield is dropped, not carried into HP: with shield 5
			// and damage 20, shield ends at 0 and HP is untouched.
			shield -= damage ;
			StartCoroutine(ChangeColor(shieldInjuryColor , 0.1f));
			if ( shield < 0 ){
				shield = 0 ;
			}
		}
		else
		{
			HP -= damage ;
			StartCoroutine(ChangeColor(healthInjuryColor , 0.1f));
			if ( HP <= 0 ){
				// isGod is set on death so that later hits return early while the revive flow runs
				// in the manager.
				isGod = true ;
				AskRevive();
			}
		}
		playerStat.ReNewGUI();
	}
	
	
	public void PlayerInti ()
	{
		HPlevel = PlayerPrefs.GetInt("gunUpgrade1Level0");
		shieldLecel = PlayerPrefs.GetInt("gunUpgrade2Level0");
		
		// Saved upgrade levels are capped at 9 so they stay within the stat tables.
		HPlevel = (HPlevel <= 9 ) ? HPlevel : 9 ;
		shieldLecel = (shieldLecel <= 9 ) ? shieldLecel : 9 ;
		
		maxHP = myStandardData.newFirstProp[HPlevel] ;
		maxShield = myStandardData.newSecondProp[shieldLecel] ;
		HP = maxHP ;
		shield = maxShield ;
		jumpEnergy = maxJumpEnergy ;
		// Setting the delay to 0 lets the shield start regenerating on the next frame.
		shieldRecDelay = 0 ;
		
		playerStat.ReNewGUI();
	}
	
	public void AskRevive ()
	{
		StartCoroutine(manager.ReviveLogic());
	}

	public void PlayerDied ()
	{
		// Disabling this component stops Update, so shield regen and aim easing stop too.
		enabled = false;
		myLegAnims.CrossFade ( myLegAnimDeadName );
		isDead = true ;
		manager.LoseLogic();
	}
	
	public IEnumerator ChangeColor ( Color _color , float durtime)
	{
		if ( enabled )
		{
			for ( i = 0 ; i < myRenderer.Length ; i++)
			{
				myRenderer[i].material.color = _color;
			}
			// A duration of 0 makes the color permanent by storing it as normalColor; otherwise
			// the renderers return to normalColor after durtime.
			if ( durtime == 0 )
			{
				normalColor = _color ;
			}
			else
			{
				yield return new WaitForSeconds(durtime);
				for ( i = 0 ; i < myRenderer.Length ; i++)
				{
					myRenderer[i].material.color = normalColor;
				}
			}
		}
	}
	
	public void KickBtEnemy ( Collision collision )
	{
		tempTF = collision.transform ;
		if ( tempTF.tag == "Enemy" )
		{
			// The push is in the XY plane, directed from the enemy to the player with strength 3,
			// and the total speed is then capped at 2.
			myRB.velocity += (Vector3)(new Vector2(myTF.position.x - tempTF.position.x , myTF.position.y - tempTF.position.y ).normalized * 3) ;
			if ( myRB.velocity.magnitude > 2 ){
				myRB.velocity = myRB.velocity.normalized * 2 ;
			}
		}
	}
	
	public void CapMoveSpeed ( float amount , float time )
	{
		playerControler.CapMoveSpeed ( amount , time );
	}
	
	public void OnCollisionEnter ( Collision collision )
	{
		KickBtEnemy(collision);
	}
	public void OnCollisionStay ( Collision collision )
	{
		KickBtEnemy(collision);
	}

	public void DontUseCurGun ()
	{
		// The controller's current index and this script's own index are both deactivated, in case
		// the two differ.
		gunGO[ playerControler.curGun ].SetActiveRecursively(false);
		gunGO[ curGunIndex ].SetActiveRecursively(false);
	}
	
	public void UseThisGun ( int index ) //使用選擇的槍
	{
		curGunIndex = index ;
		playerControler.curGun = index;
		gunGO[index].SetActiveRecursively(true);
		// The aim clip is started and sampled at once, so the new gun appears in the current aim
		// pose in the same frame.
		myArmPart.animation.Play( myArmAnimAimingName[index] );
		myArmAnimAiming[index].time = myArmAnimAiming[index].length*AimAnimRate;
		myArmPart.animation.Sample ();
		myArmRendererFront.material.mainTextureOffset = myArmMatOffsetWithGun[ index ] ;
		myArmRendererBack.material.mainTextureOffset = myArmMatOffsetWithGun[ index ] ;
		gunSpt[ index ].RefleshBulletCount();
	}
	
	public void HoldWeapon ()
	{
		// Each gun has an allowed aim range, with x as the minimum and y as the maximum.
		// AimAnimRate is clamped into it before the pose is applied.
		if ( AimAnimRate < myArmAnimAimingVauleZone [ playerControler.curGun ].x )
		{
			AimAnimRate = myArmAnimAimingVauleZone [ playerControler.curGun ].x ;
		}
		else if ( AimAnimRate > myArmAnimAimingVauleZone [ playerControler.curGun ].y )
		{
			AimAnimRate = myArmAnimAimingVauleZone [ playerControler.curGun ].y ;
		}
		myBodyAnimAiming.time = myBodyAnimAiming.length*AimAnimRate;
		myArmAnimAiming [ curGunIndex ].time = myArmAnimAiming [ curGunIndex ].length*AimAnimRate ;
		isholding = true;
	}
	
	public void IJump ( bool jump )
	{
		if ( !isDead )
		{
			// The jump clip fades in only on the change from grounded to jumping. On landing, the
			// walk or idle clip is chosen from isWalking.
			if ( !isJumping && jump == true ){
				myLegAnims.CrossFade(myLegAnimJumpName , 0.2f );
			}else if ( isJumping == true && jump == false ){
				if ( isWalking ){
					myLegAnims.CrossFade(myLegAnimWalkName);
				}
				else{
					myLegAnims.CrossFade(myLegAnimIdleName);
				}
			}
			isJumping = jump;
		}
	}
	
	public void EatBonus ( int type )
	{
		// Bonus types: 0 and 1 are money (false or true is passed to the manager), 2 is ammo for
		// the current gun, 3 is a heal and 4 refills the shield. Other values do nothing.
		switch ( type )
		{
			case 0 :
				manager.PlayerEatMoney ( false );
				break;
			case 1 :
				manager.PlayerEatMoney ( true );
				break;
			case 2 :
				gunSpt[ curGunIndex ].EatBullet ();
				break;
			case 3 :
				// A heal restores 30% of maxHP, capped at max, and only while alive. With maxHP
				// 100 and HP 80, the result is 110, clamped to 100.
				if ( HP > 0 )
				{
					HP += maxHP*0.3f ;
					if ( HP > maxHP ){
						HP = maxHP;
					}
					playerStat.ReNewGUI();
				}
				break;
			case 4 :
				shield = maxShield ;
				playerStat.ReNewGUI();
				break;
		}
	}
}
