/*
 * Scrolls a layered background as the camera moves: the texture offsets of the cloud and mountain
 * materials shift each frame, and spawned small buildings slide sideways and wrap around inside a
 * zone. Start first takes each renderer's material into bGMat, then sizes the per-building arrays
 * and spawns the buildings. After that, bGRolling and smallBuildingRollong are both fed the
 * camera's x movement every frame. The shared field i is the loop counter in every method, so no
 * method here may call another from inside its loop.
 */
using UnityEngine;

[System.Serializable]
public class BackGroundManager : MonoBehaviour
{
	//Cloud & Mountain
	public Renderer[] bGRenderer;		// order from near to far
	public Material[] bGMat;			// order from near to far
	public float[] bGRollingSpeed;		// order from near to far
	public float[] bGOffset;			// order from near to far
	
	//Small Building
	public float smallBuildingRollingSpeedNormal = 0.5f;
	public GameObject[] smallBuildingPerfab;
	public int[] smallBuildingNeedCrate;
	public Transform[] smallBuildingInstance;
	public float[] smallBuildingRollingSpeed;
	public Transform smallBuildingRoot;
	public Vector3 smallBuildingGenZone;
	
	//Big Building
	public float bigBuildingRollingSpeedNormal = 0.3f;
	public GameObject[] bigBuildingPerfab;
	public int[] bigBuildingNeedCrate;
	public Transform[] bigBuildingInstance;
	public float[] bigBuildingRollingSpeed;
	public Transform bigBuildingRoot;
	public Vector3 bigBuildingGenZone;
	

	public int i = 0;
	public float foo = 0;
	
	public GameObject tempGO;
	public Transform tempTF;
	
	// Use this for initialization
	void Start () 
	{
		//Modify Background Material
		for(i = 0; i < bGMat.Length; i++)
		{
			// Reading renderer.material gives that renderer its own material instance, so offset
			// changes touch only this layer; bGRenderer needs at least bGMat.Length entries.
			bGMat[i] = bGRenderer[i].material;
		}
		
		// There is one slot per entry of smallBuildingNeedCrate, and both arrays must exist before
		// creatAllSmallBuilding fills them.
		smallBuildingInstance = new Transform[smallBuildingNeedCrate.Length];
		smallBuildingRollingSpeed = new float[smallBuildingNeedCrate.Length];
		
		creatAllSmallBuilding();
	}
	
	public void bGRolling(float cameraMovex)
	{
		for(i = 0; i < bGMat.Length; i++)
		{
			// Layers with zero speed are skipped and keep their current offset.
			if(bGRollingSpeed[i] != 0)
			{
				// For example, speed 0.1, camera move 0.5 and deltaTime 0.02 add 0.001 to the
				// offset.
				bGOffset[i] += bGRollingSpeed[i] * cameraMovex * Time.deltaTime;
				// Shifting by a whole unit keeps the offset within about -1..1, and with a
				// repeating texture the jump cannot be seen.
				if(bGOffset[i] > 1)
				{
					bGOffset[i] -= 1;
				}
				else if(bGOffset[i] < -1)
				{
					bGOffset[i] += 1;
				}
				// Only the x offset changes; the material's current y offset is kept.
				bGMat[i].mainTextureOffset = new Vector2(bGOffset[i], bGMat[i].mainTextureOffset.y);
			}
		}
	}
	
	public void smallBuildingRollong(float cameraMovex)
	{
		// The buildings move only while the nearest background layer has a nonzero speed.
		if(bGRollingSpeed[0] != 0)
		{
			for(i = 0; i < smallBuildingInstance.Length; i++)
			{
				foo = smallBuildingInstance[i].localPosition.x;
				// The bounds test uses local x but the move uses world x. A building past the left
				// edge jumps to just inside the right edge, and one past the right edge jumps to
				// just inside the left. The 0.01 inset puts it back in range, so the next frame
				// scrolls it instead of wrapping it again.
				if(foo >= -smallBuildingGenZone.x && foo <= smallBuildingGenZone.x)
				{
					smallBuildingInstance[i].position = new Vector3(smallBuildingInstance[i].position.x - smallBuildingRollingSpeed[i] * cameraMovex, 
																	smallBuildingInstance[i].position.y, 
																	smallBuildingInstance[i].position.z);
				}
				else if(foo < -smallBuildingGenZone.x)
				{
					smallBuildingInstance[i].localPosition = new Vector3(smallBuildingGenZone.x - 0.01f,
																		smallBuildingInstance[i].localPosition.y, 
																		smallBuildingInstance[i].localPosition.z);
				}
				else
				{
					smallBuildingInstance[i].localPosition = new Vector3(-smallBuildingGenZone.x + 0.01f,
																		smallBuildingInstance[i].localPosition.y,
																		smallBuildingInstance[i].localPosition.z);
				}
			}
		}
	}
	
	public void creatAllSmallBuilding()
	{
		for(i = 0; i < smallBuildingNeedCrate.Length; i++)
		{
			// Each entry of smallBuildingNeedCrate is an index into smallBuildingPerfab.
			tempGO = (GameObject)Instantiate(smallBuildingPerfab[smallBuildingNeedCrate[i]]);
			tempTF = tempGO.transform;
			smallBuildingInstance[i] = tempTF;
			// Placing the building at the root before parenting it makes the random offsets below
			// count from the root's position.
			tempTF.position = smallBuildingRoot.position;
			tempTF.parent = smallBuildingRoot;
			
			tempTF.position = new Vector3(tempTF.position.x + Random.Range(-smallBuildingGenZone.x, smallBuildingGenZone.x), tempTF.position.y, tempTF.position.z);
			// foo keeps this random depth offset because speed and scale below both depend on it.
			foo = Random.Range(-smallBuildingGenZone.z, smallBuildingGenZone.z);
			tempTF.position = new Vector3(tempTF.position.x, tempTF.position.y, tempTF.position.z + foo);
			
			// With a normal speed of 0.5, foo 0.2 gives 0.4 and foo -0.2 gives 0.6.
			smallBuildingRollingSpeed[i] = smallBuildingRollingSpeedNormal * (1 - foo);
			// foo 0.2 scales the building by (1 - 0.05) * 1.2 = 1.14.
			tempTF.localScale = tempTF.localScale * ((1 - foo * 0.25f) * 1.2f);
		}
	}
}
