/*
 * On start, moves this object up 99 units when GlobalData.langType is 1.
 */
using UnityEngine;

[System.Serializable]
public class GFWSuck : MonoBehaviour {
	public virtual void Start(){
		if(GlobalData.langType == 1){
			Vector3 pos = transform.position;
			pos.y += 99;
			transform.position = pos;
		}
		
	}
}
