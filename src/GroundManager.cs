/*
 * Builds the level as a linked chain of GroundElement segments ahead of the camera and destroys
 * them behind it. nextPoint is the running attach point. Each new segment sits at nextPoint plus
 * its preOffset, nextPoint then advances by its afterOffset, and the previous newest segment links
 * to it. lastGround is the oldest live segment. Once its end falls cameraDeletval1 behind the
 * camera it is destroyed and its link becomes the oldest.
 */
using UnityEngine;

public class GroundManager : MonoBehaviour {
	public CameraControler cameraControler;
	public Transform cameraTF;
	
	public float perCreatDis;
	
	public Transform myTF;
	
	public GameObject[] groundPrefab;
	public GroundElement[] groundSpt;
	
	public int[] newGroundArray;
	public float[] newGroundScaleArray;
	public int curGroundIndex = 0;
	
	public int[] randomFlatGroundArray;
	public int[] randomShitGroundArray;
	
	
	public float genFlatGroundRate = 1;
	public float flatRate = 0.5f;
	
	public GroundElement startGround;
	
	public Vector3 nextPoint;
	
	public float creatDis;
	
	public GroundElement lastGround;
	public GroundElement newGround;
	
	public float cameraDeletval1 = 10;
	public float cameraDeletval2 = 2;
	
	public GameObject tempGO;
	public Transform tempTF;
	public GroundElement tempGroundElement;
	
	
   	
	   	
	void Start () {
		if(startGround){
			// A pre-placed start segment seeds the chain, so new segments attach after its
			// afterOffset.
			nextPoint=startGround.transform.position+startGround.afterOffset;
			newGround=startGround;
   			lastGround=startGround;
		}else{
			if(GlobalData.randomGround){
		   		CreatARandomGround();
		   		lastGround=tempGroundElement;
			}else{
				CreatAGround();
		   		lastGround=tempGroundElement;
			}
		}
	}
	
	
	void Update () {
	
		// At most one segment is created per frame, so a large gap fills over several frames.
		if(nextPoint.x<cameraTF.position.x+perCreatDis){
			
			if(GlobalData.randomGround){
		   		CreatARandomGround();
			}else{
				CreatAGround();
			}
   		
   		}
   		
   		
   		if(lastGround.myEndPositionX<cameraTF.position.x-cameraDeletval1){
   			// Moves the camera's left limit to cameraDeletval2 past the removed segment's end.
   			cameraControler.cameraLeftEnd=lastGround.myEndPositionX+cameraDeletval2;
   			tempGroundElement=lastGround.myNextGroundElement;
   			Destroy(lastGround.gameObject);
   			lastGround=tempGroundElement;
   		}
	}
	
	
	
	public void CreatAGround(){
		// Past the end of newGroundArray nothing is created and nextPoint stays put.
		if(newGroundArray.Length>curGroundIndex){
	   		tempGO=Instantiate(groundPrefab[newGroundArray[curGroundIndex]]) as GameObject;	
	   		
	   		tempTF=tempGO.transform;
	   		tempGroundElement=tempGO.GetComponent<GroundElement>();
	   		// An entry of 0.5 gives Strench(1.5); zero, negative or missing entries leave the
	   		// prefab as is. Stretching must come before the offsets are read, because Strench
	   		// changes them.
	   		if(newGroundScaleArray.Length>curGroundIndex	&&	newGroundScaleArray[curGroundIndex]>0){
	   			tempGroundElement.Strench(1+newGroundScaleArray[curGroundIndex]);
	   		}
	   		
	   		nextPoint+=tempGroundElement.preOffset;	
   			tempTF.position=nextPoint;
   			nextPoint+=tempGroundElement.afterOffset;	
   		
   			tempTF.parent=myTF;	
   			
   			if(newGround) newGround.myNextGroundElement=tempGroundElement;
   			newGround=tempGroundElement;
   			
   			curGroundIndex+=1;
   		
		}
   	}
   	
   	public int i;
   	public void CreatARandomGround(){
   		// The flat chance starts at 1 and is multiplied by flatRate after each flat piece, then
   		// reset to 1 after any other piece. With flatRate 0.5 the odds run 1, 0.5, 0.25 and so on.
   		if(genFlatGroundRate>Random.Range(0f,1f)){
   			
   			i=randomFlatGroundArray[Random.Range(0,randomFlatGroundArray.Length)];
			
	   		tempGO=Instantiate(groundPrefab[i]) as GameObject;	
	   		
	   		tempTF=tempGO.transform;
	   		tempGroundElement=tempGO.GetComponent<GroundElement>();
	   		
	   		nextPoint+=tempGroundElement.preOffset;	
   			tempTF.position=nextPoint;
   			nextPoint+=tempGroundElement.afterOffset;	
   		
   			tempTF.parent=myTF;	
   			
   			if(newGround) newGround.myNextGroundElement=tempGroundElement;
   			newGround=tempGroundElement;
   			
   			genFlatGroundRate*=flatRate;
   			
   		}else{
   			
   			i=randomShitGroundArray[Random.Range(0,randomShitGroundArray.Length)];
			
	   		tempGO=Instantiate(groundPrefab[i]) as GameObject;	
	   		
	   		tempTF=tempGO.transform;
	   		tempGroundElement=tempGO.GetComponent<GroundElement>();
	   		
	   		nextPoint+=tempGroundElement.preOffset;	
   			tempTF.position=nextPoint;
   			nextPoint+=tempGroundElement.afterOffset;	
   		
   			tempTF.parent=myTF;	
   			
   			if(newGround) newGround.myNextGroundElement=tempGroundElement;
   			newGround=tempGroundElement;
   			
   			genFlatGroundRate=1;
   			
   			
   		}
   	}
}
