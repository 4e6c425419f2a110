/*
 * Holds an editable string field; its Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class test : MonoBehaviour {

	public string str;
	
	public virtual void Update () {
	}
}
