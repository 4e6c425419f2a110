/*
 * Updates nothing; Update is empty.
 */
using UnityEngine;
[ System.Serializable ]
public class GunFlare : MonoBehaviour
{
	
	public void Update ()
	{
		
	}
}
