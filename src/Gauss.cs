/*
 * Fires the Gauss gun as one instant ray that passes through every collider on the gun mask,
 * damaging enemies and detonating enemy cannonballs along its whole path. It then asks the game
 * manager to draw the beam, flash and hit effects, shakes the camera and plays the arm recoil clip
 * on the player.
 */
using UnityEngine;
[ System.Serializable ]
public class Gauss : Gun
{
	public Transform[] fireDirTF ;
	public int recoilAnim = 8 ;
	
	
	public override void FireLogic ()
	{
		gunRay.origin = firePosTF.position ;
		// The aim runs from the helper point fireDirTF[0] through the muzzle, so the helper must
		// sit behind the muzzle on the barrel line.
		gunRay.direction = firePosTF.position-fireDirTF[0].position ;
		hits = Physics.RaycastAll( gunRay , maxDis , playerGunMask );
		if ( hits.Length > 0 )
		{
			// Every hit is processed, so one shot can hurt several enemies; gunLineLength is left
			// holding the distance to the last element of the array.
			for ( i = 0 ; i < hits.Length ; i++)
			{
				gunLineLength = Vector3.Distance( firePosTF.position , hits[i].point );
				manager.CallGunHit ( hits[i].point , gunRay.direction , 15 );
				hitTF = hits[i].transform ;
				if ( hitTF.tag == "Enemy" ){
					enemeySpt = (Enemy) hitTF.GetComponent(typeof(Enemy));
					// Each enemy hit rolls its own multiplier between mindamage and maxdamage, and
					// is knocked back along the ray scaled by power.
					StartCoroutine(enemeySpt.HitByGun( damage*Random.Range( mindamage , maxdamage ) ,  gunRay.direction * power ));
				}else if ( hitTF.tag == "CannonBall" ){
					enemyButSpt = (EnemyBullet) hitTF.GetComponent(typeof(EnemyBullet));
					enemyButSpt.Explo();
				}
			}
		}else{
			gunLineLength = maxDis;
		}
		tempVector3 = (firePosTF.position-fireDirTF[0].position).normalized;
		// The drawn beam gets a random spread offset, but the damage ray above is not offset by
		// it.
		manager.CallGaussLine ( firePosTF , tempVector3 + Random.insideUnitSphere*spread , maxDis );
		manager.CallGunFire ( 3, flarePosTF );
		manager.MainCameraShake ( 0.1f );
		player.BlendArmAnim( recoilAnim );
	}
}
