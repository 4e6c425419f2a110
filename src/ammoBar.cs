/*
 * Sets an ammo bar's width from a 0 to 1 fill rate, clamped to that range, times myMaxLength.
 */
using UnityEngine;
[ System.Serializable ]
public class ammoBar : MonoBehaviour
{
	public float myMaxLength = 0.9647059f ;
	public Transform myTF ;
	
	public void SetScale ( float rate )
	{
		if ( rate > 1 ){
			rate = 1 ;
		}else if ( rate < 0 ){
			rate = 0 ;
		}
		myTF.localScale = new Vector3( rate * myMaxLength , myTF.localScale.y , myTF.localScale.z );
	}
}
