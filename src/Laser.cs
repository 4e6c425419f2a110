/*
 * Hitscan laser. FireLogic casts one ray from the muzzle, pointing away from laserDir, up to
 * maxDis. It damages the first Enemy hit or detonates a CannonBall, then shows a muzzle flash and
 * a laser line as long as the hit distance, or maxDis on a miss.
 */
using UnityEngine;

[System.Serializable]
public class Laser : Gun {
	public Transform laserDir;
	
	public override void FireLogic(){
		gunRay.origin = firePosTF.position;
		gunRay.direction = firePosTF.position - laserDir.position;
		
		if(Physics.Raycast(gunRay, out hit, maxDis, playerGunMask)){
			// The line length stops at the first collider, so the beam does not pass through.
			gunLineLength = Vector3.Distance(firePosTF.position, hit.point);
			manager.CallGunHit(hit.point, gunRay.direction, 10);
			
			hitTF = hit.transform;
			if(hitTF.tag == "Enemy"){
				enemeySpt = (Enemy)hitTF.GetComponent(typeof(Enemy));
				
				// Crit check: cirtRate 0.25 doubles the damage roughly one shot in four; 0 never
				// doubles and 1 always does.
				if(cirtRate >= Random.Range(0f, 1f)){
					// Damage is damage times a random factor between mindamage and maxdamage
					// (0.8–1.2 by default), then doubled; the force argument is the inherited
					// tempVector3 field.
					StartCoroutine(enemeySpt.HitByGun((damage * Random.Range(mindamage, maxdamage)) * 2, tempVector3));
				}else{
					StartCoroutine(enemeySpt.HitByGun(damage * Random.Range(mindamage, maxdamage), tempVector3));
				}
			}else if(hitTF.tag == "CannonBall"){
				enemyButSpt = (EnemyBullet)hitTF.GetComponent(typeof(EnemyBullet));
				enemyButSpt.Explo();
			}
		}else{
			gunLineLength = maxDis;
		}
		manager.CallGunFire(5, flarePosTF);
		manager.CallLaserLine(firePosTF, gunRay.direction, gunLineLength);
	}//完成射击的逻辑行为
}
