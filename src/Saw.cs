/*
 * Melee saw. Each shot sets the blade animation speed to 1, and UpdateMore eases it back toward
 * 0.25. It then gathers colliders in a sphere around the blade centre. Enemies take randomized,
 * possibly doubled damage with a diagonal knockback scaled by their mass, and CannonBalls
 * detonate. A spark appears at a random point whenever anything overlapped.
 */
using UnityEngine;

[System.Serializable]
public class Saw : Gun {
	public Transform bladeCenter; //电锯刀片中心
	public float bladeRadius = 0.15f; //刀片半径
	public AnimationState bladeRotateAnim; //刀片的旋转动画
	public string bladeRotadeName; //动画名字
	public float bladeRatateSpeed = 0.25f; //旋转速度
	
	public Collider[] sawEnemys; //受到影响的敌人
	public Transform[] sparkPos; //火花位置
	
	//手臂动画
	public int recoilAnim = 4;
	
	public override void StartMore(){
		// Runs from Start, so bladeCenter must carry an Animation with a state named
		// bladeRotadeName, or later frames fail.
		bladeRotateAnim = bladeCenter.GetComponent<Animation>()[bladeRotadeName];//录入动画
	}
	
	public override void UpdateMore(){
		// Frame-rate-scaled easing: at 60 fps the speed closes about 5% of the gap to 0.25 each
		// frame.
		bladeRatateSpeed = Mathf.Lerp(bladeRatateSpeed, 0.25f, Time.deltaTime * 3);
		bladeRotateAnim.speed = bladeRatateSpeed;
	}
	
	public override void FireLogic(){
		manager.CallGunFire(7, flarePosTF);
		//刀片旋转加速
		bladeRatateSpeed = 1f;
		//获取刀片附近的敌人信息
		sawEnemys = Physics.OverlapSphere(bladeCenter.position, bladeRadius, playerGunMask);
		
		if(sawEnemys.Length > 0){
			for(i = 0; i < sawEnemys.Length; i++){
				if(sawEnemys[i].tag == "Enemy"){
					enemeySpt = (Enemy)sawEnemys[i].GetComponent(typeof(Enemy));
					if(GlobalData.playerFacingLeft){
						// Knockback points up and away along the facing side, e.g. facing left
						// with mass 2 gives (-2, 2, 0).
						tempVector3 = (Vector3.left + Vector3.up);
					}else{
						tempVector3 = (Vector3.right + Vector3.up);
					}
					tempVector3 *= enemeySpt.myBody.mass;
					
					if(cirtRate >= Random.Range(0f, 1f)){
						StartCoroutine(enemeySpt.HitByGun((damage * Random.Range(mindamage, maxdamage)) * 2, tempVector3));
					}else{
						StartCoroutine(enemeySpt.HitByGun(damage * Random.Range(mindamage, maxdamage), tempVector3));
					}
				}else if(sawEnemys[i].tag == "CannonBall"){
					enemyButSpt = (EnemyBullet)sawEnemys[i].GetComponent(typeof(EnemyBullet));
					enemyButSpt.Explo();
				}
			}
			
			//每一次触及敌人都会产生火花，随机选择一个火花发生点生成火花
			i = Random.Range(0, sparkPos.Length);
			manager.CallSawSpark(sparkPos[i]);
		}
		
		player.BlendArmAnim(recoilAnim);
	}
}
