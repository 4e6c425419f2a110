/*
 * Start fills a weapon's per-level property values linearly and builds each level's info text by
 * placing the value between a prefix and a suffix string.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPropChangeLite : MonoBehaviour {

	public StandardWeaponData changeTarget;

	public float startProp1;
	public float addProp1;

	public float startProp2;
	public float addProp2;

	public string str11;
	public string str12;
	public string str21;
	public string str22;

	public int i;

	public virtual void Start () {
		
	
		// The loops are bounded by the price arrays' lengths, so the prop and info arrays must be
		// at least that long; index 0 is filled too.
		for(i=0;i<changeTarget.firstUpgradePrice.Length;i++){
			changeTarget.newFirstProp[i]=startProp1+addProp1*i;
			changeTarget.firstUpgradeInfo[i]=str11+changeTarget.newFirstProp[i]+str12;
		}
		for(i=0;i<changeTarget.secondUpgradePrice.Length;i++){
			changeTarget.newSecondProp[i]=startProp2+addProp2*i;
			changeTarget.secondUpgradeInfo[i]=str21+changeTarget.newSecondProp[i]+str22;
		}
	}

}
