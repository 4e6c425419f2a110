/*
 * Lock-on missile launcher that fires from inside FireGun rather than through needFire and
 * LateUpdate. When the cooldown is clear and no target is held, it casts a short ray to pick an
 * Enemy or CannonBall. Later calls keep the lock only while the target exists and stays within
 * lockAngle of the barrel, and count curLockTime down. When it runs out, one missile is fired at
 * the target, ammo is handled, the lock is dropped and the cooldown restarts. A marker sized by
 * the remaining lock time is drawn each held frame.
 */
using UnityEngine;

[System.Serializable]
public class MissileLauncher : Gun {
	public Transform fireDirTF;//用来判断发射方向
	//目标锁定
	public float lockTime = 0f;
	/// <summary>
	/// Seconds left before the locked target is fired on; reset to lockTime on enable and on each
	/// new lock.
	/// </summary>
	public float curLockTime = 0f;
	public bool haveLockTarget = false;
	public float lockDis = 2f;
	public float lockAngle = 30f;
	
	public Transform targetTag; //目标锁定标志
	public float targetTagSizeMax = 0.5f;
	public float targetTagSizeMin = 0.2f;
	//手臂动画
	public int recoilAnim = 3;
	
	public override void OnEnableMore(){
		curLockTime = lockTime;
	}
	
	
	public override void FireGun(){
		//射击的倒计时
		if(nextShoot <= 0){
			//判断是否有目标可锁定
			if(!haveLockTarget){
				gunRay.origin = firePosTF.position;
				gunRay.direction = firePosTF.position - fireDirTF.position;
				
				// Targets are searched only within lockDis, which is shorter than the default
				// maxDis.
				if(Physics.Raycast(gunRay, out hit, lockDis, playerGunMask)){
					hitTF = hit.transform;
					if(hitTF.tag == "Enemy" || hitTF.tag == "CannonBall"){
						haveLockTarget = true;
						targetTag = hitTF;
						curLockTime = lockTime;
					}
				}
			}else{//锁定有目标时，如果不在锁定范围内或目标消失则取消目标，否则开始倒数锁定时间
				// Unity's overloaded null check on Transform also catches a target that has been
				// destroyed, which releases the lock.
				if(!targetTag){
					haveLockTarget = false;
				}else{
					tempVector3 = (targetTag.position - firePosTF.position);
					// Flattens the offset onto the XY plane before it is compared with the barrel
					// direction.
					tempVector3.z = 0;
					if(Vector3.Angle(tempVector3, firePosTF.position - fireDirTF.position) > lockAngle){
						haveLockTarget = false;
					}else{
						// Counts down only on frames when FireGun is called, so letting go of the
						// trigger pauses the lock rather than resetting it.
						curLockTime -= Time.deltaTime;
						//锁定目标之后需要射击一次
						if(curLockTime <= 0){
							nextShoot = shootSpeed;
							haveLockTarget = false;
							// A shot still needs ammo above 0 or -1 even when needammo is false;
							// needammo only skips the decrement.
							if(ammo > 0){
								if(needammo){ammo -= 1;}
								manager.ChangeBulletText(ammo, maxAmmo);
								if(GlobalData.enableSound){myAudio.Play();}
								FireLogic();
								// Shake is tested after the decrement, so the shot that uses the
								// last round does not shake the camera.
								if(ammo > 0){
								manager.MainCameraWeaponShake(shakePower);
								}
							}else
							if(ammo == -1){
								manager.ChangeBulletText(-1, maxAmmo);
								if(GlobalData.enableSound){myAudio.Play();}
								FireLogic();
								manager.MainCameraWeaponShake(shakePower);
							}
						}
						// The marker shrinks as the lock completes: with min 0.2, max 0.5 and
						// lockTime 1, curLockTime 0.5 gives 0.2 + 0.3 * 0.5 = 0.35.
						manager.callMissileTag(targetTag, targetTagSizeMin + (targetTagSizeMax - targetTagSizeMin) * curLockTime / lockTime);
					}
				}
			}
		}
	}
	
	public override void FireLogic(){
		// Passes the locked transform and the upgrade-driven radius; damage is not randomized
		// here, unlike the other guns.
		manager.GenMissile(firePosTF, firePosTF.position - fireDirTF.position, damage, targetTag, radius);
		manager.CallGunFire(4, flarePosTF);
		player.BlendArmAnim(recoilAnim);
	}
}
