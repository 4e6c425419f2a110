/*
 * Runs a simple player projectile. It flies straight at a launch speed, removes itself after fuel
 * seconds, and on its first collision damages an Enemy and spawns a hit effect before destroying
 * itself.
 */
using UnityEngine;
[ System.Serializable ]
public class PlayerBullet : MonoBehaviour
{
	public static GameManager manager ;
	public Rigidbody myRB ;
	public Transform myTF ;
	public float flySpeed ;
	public float damage ;
	public float power ;
	public float fuel = 3 ;
	public int attacks = 1 ;
	public static Transform tempTF ;
	public static Enemy tempEnemeySpt ;
	
	public void Start ()
	{
		myRB.velocity = myTF.forward * flySpeed ;
	}
	
	public void Update ()
	{
		fuel -= Time.deltaTime ;
		if ( fuel <= 0 ){
			// fuel acts as a lifetime; the default of 3 seconds removes bullets that hit nothing.
			Destroy ( gameObject );
		}
	}
	
	public void OnCollisionEnter ( Collision collision )
	{
		// attacks limits how many collisions can deal damage; the default of 1 allows one.
		if ( attacks > 0 ){
			attacks -- ;
			tempTF = collision.transform ;
			if ( tempTF.tag == "Enemy" ){
				tempEnemeySpt = (Enemy) tempTF.GetComponent(typeof(Enemy)) ;
				if ( tempEnemeySpt )
					StartCoroutine( tempEnemeySpt.HitByGun(damage,myTF.forward * power) );
			}
			// The hit effect spawns at the first contact point for any surface, not only for
			// enemies.
			manager.CallGunHit ( collision.contacts[0].point , 3 );
			Destroy ( gameObject );
		}
	}
}
