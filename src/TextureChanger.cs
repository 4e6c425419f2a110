using UnityEngine;
[System.Serializable]
public class TextureChanger : MonoBehaviour 
{
	public Material[] mats;
	
	// Use this for initialization
	void Start () {
		// GlobalData.textureType must be a valid index into mats, or this throws.
		renderer.material = mats[GlobalData.textureType];
	}
}
