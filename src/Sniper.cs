/*
 * Penetrating rifle. One ray through RaycastAll damages every Enemy along it with full randomized
 * damage and a push of the ray direction times power, and detonates CannonBalls. It then draws a
 * single tracer, shows the flash and recoil, and ejects shell type 4.
 */
using UnityEngine;

[System.Serializable]
public class Sniper : Gun {
	public Transform[] fireDirTF;
	//手臂动画
	public int recoilAnim = 1;
	
	
	public override void FireLogic(){
		gunRay.origin = firePosTF.position;
		gunRay.direction = firePosTF.position - fireDirTF[0].position;
		
		//狙击枪用Raycast会影响到导弹
		hits = Physics.RaycastAll(gunRay, maxDis, playerGunMask);
		
		if(hits.Length > 0){
			i = 0;
			while(i < hits.Length){
			
			gunLineLength = Vector3.Distance(firePosTF.position, hits[i].point);
			manager.CallGunHit(hits[i].point, gunRay.direction, 15);//火花和弹孔
			
			hitTF = hits[i].transform;
			if(hitTF.tag == "Enemy"){//敌人收到伤害
				enemeySpt = (Enemy)hitTF.GetComponent(typeof(Enemy));
				// No distance falloff or crit roll; every enemy on the line gets an independent
				// damage roll.
				StartCoroutine(enemeySpt.HitByGun(damage * Random.Range(mindamage, maxdamage), gunRay.direction * power));
			}else if(hitTF.tag == "CannonBall"){//物体收到伤害
				enemyButSpt = (EnemyBullet)hitTF.GetComponent(typeof(EnemyBullet));
				enemyButSpt.Explo();
			}
			
			i++;
			}
		}else{
			gunLineLength = maxDis;
		}
		tempVector3 = (firePosTF.position - fireDirTF[0].position).normalized;
		// The tracer always spans maxDis, jittered by spread, even when something was hit closer.
		manager.CallGunLine(firePosTF, tempVector3 + Random.insideUnitSphere * spread, maxDis);
		manager.CallGunFire(1, flarePosTF);
		player.BlendArmAnim(recoilAnim);
		manager.CallGunShell(shellPosTF.position, (shellPosTF.position - shellDirTF.position), 4);
	}//完成射击的逻辑行为
}
