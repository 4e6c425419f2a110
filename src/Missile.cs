/*
 * Runs a homing, self-propelled missile that explodes on first contact or when its fuel time runs
 * out. The explosion damages enemies in a sphere with linear falloff and detonates enemy
 * cannonballs. The manager and enemy mask are static, so every missile shares them.
 */
using UnityEngine;
[ System.Serializable ]
public class Missile : MonoBehaviour
{
	public static GameManager manager ;
	public Rigidbody myRB ;
	public Transform myTF ;
	public Transform rearSmokeTF ;
	public Transform frontExploTF ;
	public Transform attackTarget ;
	public float homingSpeed = 720 ;
	public float flySpeed ;
	public float turboSpeed ;
	public float damage ;
	public float range = 0.3f ;
	public float power ;
	public float fuel = 2 ;
	public int attacks = 1 ;
	public static LayerMask enemyMask ;
	public  Collider[] exploEnemys ;
	public  Enemy enemeySpt ;
	public EnemyBullet enemyButSpt ;
	public static int i ;
	public static float foo ;
	public static Vector3 tempVector3 ;
	
	public void Start ()
	{
		// Launch speed is set once; after that, thrust in Update keeps pushing the missile
		// forward.
		myRB.velocity = myTF.forward * flySpeed ;
	}
	
	public void Update ()
	{
		// fuel is a lifetime in seconds; with the default 2, the missile explodes on its own two
		// seconds after spawning.
		fuel -= Time.deltaTime ;
		if ( fuel <= 0 ){
			Explo ();
		}
		// Smoke is not spawned while the game is paused with a time scale of 0.
		if ( Time.timeScale != 0 ){
			manager.callMissileSmoke ( rearSmokeTF );
		}
		if ( attackTarget ){
			// The target's height in the missile's local frame decides which way to pitch about
			// local X. A positive y turns one way and a non-positive y turns the other, at
			// homingSpeed degrees per second.
			tempVector3 = myTF.InverseTransformPoint( attackTarget.position );
			foo = tempVector3.y ;
			if ( foo > 0 ){
				myTF.Rotate( new Vector3( -homingSpeed*Time.deltaTime , 0 , 0 ) );
			}
			else{
				myTF.Rotate( new Vector3( homingSpeed*Time.deltaTime , 0 , 0 ) );
			}
		}
		// Thrust follows the current nose direction, so turning bends the path gradually against
		// the velocity the missile already has.
		myRB.AddForce ( turboSpeed * myTF.forward );
	}
	
	public void Explo ()
	{
		exploEnemys = Physics.OverlapSphere( frontExploTF.position , range , enemyMask );
		if ( exploEnemys.Length > 0 ){
			for ( i = 0 ; i < exploEnemys.Length ; i++)
			{
				if ( exploEnemys[i].tag == "Enemy" ){
					enemeySpt = (Enemy) exploEnemys[i].GetComponent(typeof(Enemy));
					// Falloff is measured to the nearest point of the collider's bounds. With
					// range 0.3 and a gap of 0.15, foo = 1 - 0.15/0.3 = 0.5, so half damage. A gap
					// at or beyond range gives foo <= 0 and no damage.
					foo = 1f-Vector3.Distance( exploEnemys[i].ClosestPointOnBounds(frontExploTF.position) , frontExploTF.position )/range;
					if ( foo > 0 )
						StartCoroutine(enemeySpt.HitByGun(foo*damage , ( enemeySpt.myTF.position-frontExploTF.position )*power ) );
				}else if ( exploEnemys[i].tag == "CannonBall" ){
					enemyButSpt = (EnemyBullet) exploEnemys[i].GetComponent(typeof(EnemyBullet));
					enemyButSpt.Explo();
				}
			}
		}
		// The explosion effect is pulled 0.5 toward negative Z from the warhead point.
		manager.CallExplo ( 2 ,frontExploTF.position + new Vector3 (0,0,-0.5f) , Vector3.zero );
		Destroy ( gameObject );
	}
	
	public void OnCollisionEnter ( Collision collision )
	{
		// attacks limits how many collisions can trigger Explo; the default of 1 allows one.
		if ( attacks > 0 ){
			attacks -- ;
			Explo ();
		}
	}
}
