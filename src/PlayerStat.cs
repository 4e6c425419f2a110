/*
 * Draws the player's HP and shield bars by scaling and shifting two GUI textures in proportion to
 * the player's values. It also flashes a shield frame color while the shield is empty. Start
 * records each bar's full width and position, and ReNewGUI, called by Player after stat changes,
 * rescales the bars from those.
 */
using UnityEngine;
[ System.Serializable ]
public class PlayerStat : MonoBehaviour
{
	public Player player ;
	public float HPRate ;
	public float ShieldRate ;
	public GUIText HPText ;
	public GUIText ShieldText ;
	public GUITexture HPbar ;
	public GUITexture shieldBar ;
	public Transform HPbarTF ;
	public Transform shieldBarTF ;
	public bool lowShield ;
	public GUITexture shieldRect ;
	public Color shieldRectColor1 ;
	public Color shieldRectColor2 ;
	public Vector2 HPbarRate ;
	public Vector2 shieldBarRate ;
	
	public void Start ()
	{
		HPbarTF = HPbar.transform ;
		shieldBarTF = shieldBar.transform ;
		// x stores the bar's full-size X position and y stores its full X scale; these are the
		// reference values for every refresh.
		HPbarRate.x = HPbarTF.position.x ;
		HPbarRate.y = HPbarTF.localScale.x ;
		shieldBarRate.x = shieldBarTF.position.x ;
		shieldBarRate.y = shieldBarTF.localScale.x ;
	}
	
	public void Update ()
	{
		if ( lowShield ){
			// While the shield is empty, the frame oscillates between the two colors about 1.5
			// times per second.
			shieldRect.color = Color.Lerp( shieldRectColor1 , shieldRectColor2 , Mathf.PingPong( Time.time*3,1));
		}
	}
	
	public void ReNewGUI ()
	{
		HPRate = player.HP/player.maxHP ;
		ShieldRate = player.shield/player.maxShield ;
		
		Vector3 hpPos = HPbarTF.position ;
		// The bar shrinks toward its left edge. With rate 0.5 and full width 2, the scale becomes
		// 1 and the centre moves left by 0.5, so the left edge does not move.
		hpPos.x = HPbarRate.x - (1-HPRate)/2*HPbarRate.y ;
		HPbarTF.position = hpPos ;
		Vector3 hpScale = HPbarTF.localScale ;
		hpScale.x = HPRate*HPbarRate.y ;
		HPbarTF.localScale = hpScale ;
		Vector3 shieldPos = shieldBarTF.position ;
		shieldPos.x = shieldBarRate.x - (1-ShieldRate)/2*shieldBarRate.y ;
		shieldBarTF.position = shieldPos ;
		Vector3 shieldScale = shieldBarTF.localScale ;
		shieldScale.x = ShieldRate*shieldBarRate.y ;
		shieldBarTF.localScale = shieldScale ;
		// Any nonzero shield ends the flashing and resets the frame color once; a shield of
		// exactly 0 starts it.
		if ( ShieldRate != 0 ){
			if ( lowShield ){
				lowShield = false ;
				shieldRect.color = shieldRectColor1;
			}
		}else{
			lowShield = true ;
		}
	}
}
