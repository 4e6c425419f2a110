/*
 * A ground segment whose pre and after offsets let GroundManager chain segments end to end, with a
 * link to the next segment.
 */
using UnityEngine;

public class GroundElement : MonoBehaviour {

	
	public Vector3 preOffset;
	public Vector3 afterOffset;
	
	public static Vector3 tempVector3;
	
	public Transform myTF;
	public Renderer mrRenderer;
	
	
	public float myEndPositionX;
	
	public GroundElement myNextGroundElement;
	
	
	void Start () {
		myEndPositionX=myTF.position.x+afterOffset.x;
	}
	
	/// <summary>
	/// Scales the x size, the texture tiling and both offsets by one factor, so scale 2 doubles all
	/// three and keeps the texture density.
	/// </summary>
	public virtual void Strench(float scale){
		if(myTF){
		Vector3 scaleVector=myTF.localScale;
		scaleVector.x=myTF.localScale.x*scale;
		myTF.localScale=scaleVector;
		Vector2 textureScale=mrRenderer.material.mainTextureScale;
		textureScale.x=mrRenderer.material.mainTextureScale.x*scale;
		mrRenderer.material.mainTextureScale=textureScale;
		preOffset=preOffset*scale;
		afterOffset=afterOffset*scale;
		}
		
	}
}
