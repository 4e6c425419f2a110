/*
 * An EnemyWeapon whose Aim always succeeds and which fires bullet type 0 from its first fire
 * point.
 */
using UnityEngine;

public class RotateGun : EnemyWeapon {
	public Vector3 playerPosition;

	public override bool Aim () {

		return true;
	}
	
	
	public override void Shoot () {
		manager.GenEnemyBullet(0,firePos[0],5,3,1);
	}
}
