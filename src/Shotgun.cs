/*
 * Pellet gun that hits every collider along one ray through RaycastAll. Damage and push fall off
 * linearly with each hit's distance from the muzzle, and CannonBalls detonate. It then draws five
 * random tracer lines, shows the flash and recoil, and starts a coroutine that plays the reload
 * animation and ejects a shell after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Shotgun : Gun {
	public Transform[] fireDirTF; //两个的作用为：弹道发散作用（下枪口）和判断发射方向
	//手臂动画
	public int recoilAnim = 1;
	public int reloadAnim = 2;
	
	
	public override void FireLogic(){
		gunRay.origin = firePosTF.position;
		gunRay.direction = firePosTF.position - fireDirTF[0].position;
		
		//散弹可以同时打到多个敌人
		hits = Physics.RaycastAll(gunRay, maxDis, playerGunMask);
		if(hits.Length > 0){
			i = 0;
			while(i < hits.Length){
			
			gunLineLength = Vector3.Distance(firePosTF.position, hits[i].point);
			manager.CallGunHit(hits[i].point, gunRay.direction, 15);
			
			hitTF = hits[i].transform;
			if(hitTF.tag == "Enemy"){
				enemeySpt = (Enemy)hitTF.GetComponent(typeof(Enemy));
				// Falloff factor: with maxDis 5, a hit at 2 gives (5 - 2) / 5 = 0.6, and a hit at
				// maxDis gives 0, so neither damage nor push is applied there.
				foo = (maxDis - gunLineLength) / maxDis;
				StartCoroutine(enemeySpt.HitByGun((damage * Random.Range(mindamage, maxdamage))*foo, gunRay.direction * power * foo));
			}else if(hitTF.tag == "CannonBall"){
				enemyButSpt = (EnemyBullet)hitTF.GetComponent(typeof(EnemyBullet));
				enemyButSpt.Explo();
			}
			
			i++;
			}
		}else{
			gunLineLength = maxDis;
		}
		
		tempVector3 = (firePosTF.position - fireDirTF[0].position).normalized;
		//散射的射线
		for(i=0;i<5;i++){
			// The tracers are only visual: random directions within spread and lengths of 80–100%
			// of maxDis, whatever was actually hit.
			manager.CallGunLine(firePosTF, tempVector3 + Random.insideUnitSphere * spread, maxDis * Random.Range(0.8f, 1f));
		}
		
		manager.CallGunFire(1, flarePosTF);
		player.BlendArmAnim(recoilAnim);
		StartCoroutine(ReloadAndEjectShell());
	}
	
	public virtual IEnumerator ReloadAndEjectShell(){
		// The delay separates the reload animation and shell from the recoil started in the same
		// shot.
		yield return new WaitForSeconds(0.3f);
		player.BlendArmAnim(reloadAnim);
		manager.CallGunShell(shellPosTF.position, (shellPosTF.position - shellDirTF.position), 1);
	}
}
