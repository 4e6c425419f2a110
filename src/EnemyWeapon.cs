/*
 * A base enemy weapon with a cooldown. Attack acts only once the cooldown has run out and Aim
 * returns true. It then resets the cooldown to attackRate and either plays the attached animation
 * or calls Shoot. Subclasses override Aim and Shoot.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {
	public static GameManager manager;
	public static Transform playerTF;
		
	
	public Transform myTF;
	
	
	public bool isMeleeWeapon;
	
	public bool haveAnimation;
	
	public float attackRate = 1;
	public float curAttack;
	public Transform[] firePos;
	public int curfirePos;
	
	
	void Update () {
		if(curAttack>0)	curAttack-=Time.deltaTime;
	}
	
	
	public virtual void Attack(){
		if(curAttack<=0){
			if(Aim()){
				curAttack=attackRate;
				if(haveAnimation){
					animation.Play();
				}else{
					Shoot();
				}
			}
		}
	}
	
	
	public virtual void PlayAnim(){
	}
	
	
	public virtual bool Aim () {
		return true;
	}
	
	
	public virtual void Shoot () {
	}
	
	
	
	public virtual void Melee () {

	}
}
