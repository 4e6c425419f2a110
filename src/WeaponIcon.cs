/*
 * Sets each weapon icon's place in a scrolling strip by scrubbing a paused clip, from the icon's
 * offset to UpgradeManager's shared scroll position.
 */
using UnityEngine;

[System.Serializable]
public class WeaponIcon : MonoBehaviour {
	public AnimationState myAnimState;
	public int myindex;
	
	[System.NonSerialized]
	public static float foo;
	
	public virtual void Start () {
		myAnimState = animation["weaponIconScroll"];
		myAnimState.speed = 0;
	}
	
	public virtual void Update () {
		
		// The offset wraps once into ±iconCount/2. For example, with count 10, pos 2 and index 9,
		// -7 becomes 3, then 3/5+0.5 = 1.1 clamps to 0.99.
		foo=UpgradeManager.iconpos-myindex;
		if(foo>=UpgradeManager.iconCount*-0.5f){
			if(foo<=UpgradeManager.iconCount*0.5f){}
			else
				foo-=UpgradeManager.iconCount;
		}
		else
			foo+=UpgradeManager.iconCount;
		
		foo/=5;
		foo+=0.5f;
		if(foo>=0.01f){
			if(foo<=0.99f){}
			else
				foo=0.99f;
		}
		else
			foo=0.01f;
		
		
		myAnimState.time = myAnimState.length*foo;
		
	}

}
