/*
 * Spawns enemies on the ground just beyond either side of the camera on a randomized cooldown,
 * with optional periodic big waves that spawn rapidly from a separate type list. Each spawn moves
 * a caster to the chosen x and raycasts along its up axis against the ground layer. An enemy is
 * created at the hit point only when the ray hits within 200 units. SurvModeDiffAdd shortens the
 * cooldown and raises the global enemy modifiers up to fixed caps.
 */
using UnityEngine;

public class EnemyRandomCreater : MonoBehaviour {

	public static GameManager manager;
	
	public Transform groundTestCaster;
	public LayerMask groundCastLayer;
	
	public Ray groundCastRay;
	public RaycastHit groundCastRayHit;
	public float groundDepth;
	
	public int[] enemyType;
	
	public Transform cameraTF;
	
	public float cameraDis = 2;
	
	public float brushCD = 1;
	
	
	
	public float curBrushCD = 1;
	
	
	/// <summary>
	/// Chance of spawning on the left; 0.3 puts about 30% of spawns at camera x minus cameraDis.
	/// </summary>
	public float creatLeftRate = 0.3f;
	
	public bool haveBigWave;
	public bool bigWaving;
	public int[] bigWaveType;
	public int bigWaveCount;
	public int bigWaveCountMax = 10;
	public float bigWaveBetweenCur;
	public float bigWaveBetween = 20;
	
	public float survModeDiffAdd = 0.99f;
	
	public int i;
	public float foo;
	public Vector3 tempVector3;
	
	void Start () {
		Vector3 casterPos=groundTestCaster.position;
		casterPos.z=groundDepth;
		groundTestCaster.position=casterPos;
	}
	
	
	void Update () {
		curBrushCD-=Time.deltaTime;
		if(curBrushCD<=0){
			if(bigWaving){
				// Big-wave spawns come every 0.05 s and the current tick still spawns after the
				// count reaches zero, so a count of 10 gives ten spawns in about half a second.
				curBrushCD=0.05f;
			
				bigWaveCount-=1;
				
				if(bigWaveCount<=0)	bigWaving=false;
				
				i=Random.Range(0,bigWaveType.Length);
				
				tempVector3.z=groundDepth;
				
				foo=Random.Range(0f,1f);
		    	if(foo<creatLeftRate)	tempVector3.x=cameraTF.position.x-cameraDis;
		    	else	tempVector3.x=cameraTF.position.x+cameraDis;
		    	
		    	Vector3 casterPos=groundTestCaster.position;
		    	casterPos.x=tempVector3.x;
		    	groundTestCaster.position=casterPos;
				
				groundCastRay.origin=groundTestCaster.position;	
	        	groundCastRay.direction=groundTestCaster.up;
	        	
	        	if(Physics.Raycast(groundCastRay,out groundCastRayHit,200,groundCastLayer))	{
	        		i=Random.Range(0,bigWaveType.Length);
					manager.GenEnemy(bigWaveType[i],groundCastRayHit.point);
				}
			
			}else{
				// With brushCD 1 the next attempt comes after 0.5 to 1.5 s.
				curBrushCD=brushCD * Random.Range(0.5f,1.5f);
		
		
				i=Random.Range(0,enemyType.Length);
				
		    	tempVector3.z=groundDepth;
		    	
				foo=Random.Range(0f,1f);
		    	if(foo<creatLeftRate)	tempVector3.x=cameraTF.position.x-cameraDis;
		    	else	tempVector3.x=cameraTF.position.x+cameraDis;
				
		    	
		    	Vector3 casterPos=groundTestCaster.position;
		    	casterPos.x=tempVector3.x;
		    	groundTestCaster.position=casterPos;
		    	groundCastRay.origin=groundTestCaster.position;	
	        	groundCastRay.direction=groundTestCaster.up;
	        	
	        	
	        	if(Physics.Raycast(groundCastRay,out groundCastRayHit,200,groundCastLayer))	{
	        		i=Random.Range(0,enemyType.Length);
					manager.GenEnemy(enemyType[i],groundCastRayHit.point);
				}
			}
		}
		// Runs every frame, even during a big wave, so the timer to the next wave keeps counting.
		EngageBigWave(Time.deltaTime);
	}
	
	
	public void EngageBigWave(float amount){
		if(haveBigWave){
			bigWaveBetweenCur-=amount;
			if(bigWaveBetweenCur<=0){
				bigWaving=true;
				bigWaveBetweenCur=bigWaveBetween;
				bigWaveCount=bigWaveCountMax;
			}
		}
	}
	
	
	public void SurvModeDiffAdd(){
		// With 0.99 each call cuts the cooldown by 1% and adds 0.0015 to the HP and speed
		// modifiers and 0.01 to attack.
		brushCD*=survModeDiffAdd;
		GlobalData.enemyHPModifer+=(1-survModeDiffAdd)*0.15f;
		if(GlobalData.enemyHPModifer>1.5f)	GlobalData.enemyHPModifer=1.5f;
		GlobalData.enemyAttackModifer+=1-survModeDiffAdd;
		if(GlobalData.enemyAttackModifer>2.5f)	GlobalData.enemyAttackModifer=2.5f;
		GlobalData.enemySpeedModifer+=(1-survModeDiffAdd)*0.15f;
		if(GlobalData.enemySpeedModifer>1.5f)	GlobalData.enemySpeedModifer=1.5f;
		
	}
}
