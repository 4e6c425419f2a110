/*
 * A ground piece with a middle slider between a lower and an upper end part.
 */
using UnityEngine;

public class SliderSet : GroundElement {
	public Transform downPart;
	public Transform upPart;
	public Transform sliderPart;
	public Renderer sliderRenderer;
	public float sliderHalfLength;
	
	
	public override void Strench(float scale){
		if(sliderPart){
		//Strench
			Vector3 scaleVector=sliderPart.localScale;
			scaleVector.x=sliderPart.localScale.x*scale;
			sliderPart.localScale=scaleVector;
			Vector2 textureScale=sliderRenderer.material.mainTextureScale;
			textureScale.x=sliderRenderer.material.mainTextureScale.x*scale;
			sliderRenderer.material.mainTextureScale=textureScale;
		
		//Shrink
			tempVector3=sliderHalfLength*(scale-1)*sliderPart.right;
			preOffset+=tempVector3;
			afterOffset+=tempVector3;
			downPart.position-=tempVector3;
			upPart.position+=tempVector3;
		}
		
	}
}
