/*
 * Draws two IMGUI buttons, labelled Test and Option, that load the levelselect and option scenes.
 */
using UnityEngine;

[System.Serializable]
public class TapToContinue : MonoBehaviour {
	public virtual void OnGUI(){
		if(GUI.Button(new Rect(10,10,100,100), "Test")){
			Application.LoadLevel ("levelselect");
		}
		if(GUI.Button(new Rect(10,120,100,100), "Option")){
			Application.LoadLevel ("option");
		}
	}
}
