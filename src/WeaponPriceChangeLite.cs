/*
 * Start overwrites a weapon's two upgrade price tables with a linear ramp, startPrice +
 * addPrice*level, and sets x to -1 from fromThisLevelCantUseMoney upward.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPriceChangeLite : MonoBehaviour {

	public StandardWeaponData changeTarget;
	public Vector2 startPrice;
	public Vector2 addPrice;
	public int fromThisLevelCantUseMoney=10;
	public int i;
	
	public virtual void Start () {
		
		// Index 0 is left as set, and with the default of 10, levels 10 and above get x = -1.
		for(i=1;i<changeTarget.firstUpgradePrice.Length;i++){
			changeTarget.firstUpgradePrice[i]=startPrice+addPrice*i;
			if(i>=fromThisLevelCantUseMoney) changeTarget.firstUpgradePrice[i].x=-1;
		}
		for(i=1;i<changeTarget.secondUpgradePrice.Length;i++){
			changeTarget.secondUpgradePrice[i]=startPrice+addPrice*i;
			if(i>=fromThisLevelCantUseMoney) changeTarget.secondUpgradePrice[i].x=-1;
		}
	}

}
