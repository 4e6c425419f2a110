/*
 * Runs a weapon-select button that slides from startPos to its placed position according to the
 * shared GuiManager.weaponButFlyRate. On each enable it shows the linked gun's ammo fill, or the
 * "not owned" icon.
 */
using UnityEngine;
[ System.Serializable ]
public class stupidFlyingWeaponBut : MonoBehaviour
{
	public static GameManager manager ;
	public Transform startPos ;
	public Transform myTF ;
	public Vector3 finalPos ;
	public int myGunIndex ;
	public Gun myGun ;
	public ammoBar myAmmoBar ;
	public TextureControler myTextureControler ;
	public Texture noHaveIcon ;
	
	public void Start ()
	{
		finalPos = myTF.position ;
		// Where the button was placed in the scene becomes its end point: a rate of 0 puts it at
		// startPos and a rate of 1 at finalPos.
		myTF.position = finalPos*GuiManager.weaponButFlyRate + startPos.position*(1- GuiManager.weaponButFlyRate);
		myGun = manager.player.gunSpt [ myGunIndex ];
		// The button starts hidden; OnEnable runs each time it is shown again.
		gameObject.SetActiveRecursively ( false ); 
	}
	
	public void OnEnable ()
	{
		if ( myGun ){
			if ( myGun.have != 0 ){
				// An ammo value of -1 shows a full bar, and a maxAmmo of 0 shows an empty bar,
				// which avoids dividing by zero.
				if ( myGun.ammo == -1 ){
					myAmmoBar.SetScale ( 1 );
				}
				else if ( myGun.maxAmmo != 0 ){
					myAmmoBar.SetScale ( myGun.ammo / myGun.maxAmmo );
				}
				else{
					myAmmoBar.SetScale ( 0 );
				}
			}
			else{
				// A gun that is not owned shows the noHaveIcon in both pressed and unpressed
				// states, with an empty bar.
				guiTexture.texture = myGun.noHaveIcon;
				myTextureControler.unPushedTexture [ 0 ] = myGun.noHaveIcon ;
				myTextureControler.pushedTexture [ 0 ] = myGun.noHaveIcon ;
				myAmmoBar.SetScale ( 0 );
			}
		}
	}
	
	public void Update ()
	{
		myTF.position = finalPos*GuiManager.weaponButFlyRate + startPos.position*(1- GuiManager.weaponButFlyRate);
	}
}
