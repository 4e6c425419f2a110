/*
 * Projectile gun. Each shot spawns bullet type 0 with randomized damage, spread and crit rate,
 * ejects a shell, shows a muzzle flash and plays the recoil arm animation.
 */
using UnityEngine;

[System.Serializable]
public class Machinegun : Gun {
	//手臂动画
	public int recoilAnim = 0;
	//火光
	public int gunfire = 0;
	public int gunshell = 0;
	
	public override void FireLogic(){
		manager.GenPlayerBullet(0, firePosTF, damage * Random.Range(mindamage, maxdamage), spread, cirtRate);
		// The shell direction runs from shellDirTF toward shellPosTF.
		manager.CallGunShell(shellPosTF.position, (shellPosTF.position - shellDirTF.position), gunshell);
		manager.CallGunFire(gunfire, flarePosTF);
		player.BlendArmAnim(recoilAnim);
	}//完成射击的逻辑行为
}
