/*
 * Makes the camera follow a target on x and y with damping and applies a shake that pulses the
 * orthographic size. Each frame it passes the camera's x movement on to BackGroundManager so the
 * background scrolls. For x, fakeFollowerX is lerped toward fakePointerX, which SetFakePointerX
 * sets, so the camera leads the target by up to SmoothFollowDis.
 */
using UnityEngine;
[System.Serializable]
public class CameraControler : MonoBehaviour {
	
	//Note!Prefab和其他物件不能再放進來，不然Save會變得巨大
	public GroundManager groundManager;
	public BackGroundManager backGroundManager;
	public float lastCameraX = 0;
	
	
	//Follower
	public Camera myCamera;
	public Transform myTF;
	public Transform tfToFollow;
	public bool followX;
	public bool followY;
	public float followOffsetX;
	public float followOffsetY;
	public float damping = 5;
	public float dampingY = 10;
	public float SmoothFollowDis = 1f;
	
	//Restriction
	public bool notFollowingX = false;
	public float cameraWidth;
	public float cameraLeftEnd;
	public float cameraRightEnd = 9999;
	
	//Shake
	public float shakeGrade = 0;
	public float maxShakeGrade;
	public float shakeDir = 1;
	public float shakeDownSpeed = 1;
	
	public float normalCameraSize;
	
	public float fakePointerX;
	public float fakeFollowerX;
	public float foo;
		
	// Use this for initialization
	void Start () {
		
		normalCameraSize = myCamera.orthographicSize;
		// For example, size 5 gives a width of 6.5.
		cameraWidth = normalCameraSize * 1.3f;
		
		myTF.position = new Vector3(tfToFollow.position.x + followOffsetX , myTF.position.y, myTF.position.z);
		fakeFollowerX = myTF.position.x;
		
		// myTF already includes followOffsetX, so the left end adds it again: a target at 0 with
		// offset 2 gives a left end of 4.
		if(tfToFollow)
			cameraLeftEnd = myTF.position.x + followOffsetX;
	}
	
	// Update is called once per frame
	void Update () {
		if(tfToFollow)
		{
			if(followX)
			{
				fakeFollowerX = Mathf.Lerp(fakeFollowerX, fakePointerX, Time.deltaTime * damping);
				
				foo = tfToFollow.position.x + fakeFollowerX;
				// Outside the allowed range the camera's x holds still and notFollowingX is set;
				// nothing in this class clears it.
				if(foo >= cameraLeftEnd && foo <= cameraRightEnd)
				{
					myTF.position = new Vector3(foo, myTF.position.y, myTF.position.z);
				}
				else
				{
					notFollowingX = true;
				}
			}
			if(followY)
			{
				myTF.position = new Vector3( myTF.position.x, 
											Mathf.Lerp(myTF.position.y, tfToFollow.position.y + followOffsetY, Time.deltaTime * dampingY),
											myTF.position.z);
			}
		}
		//===============ResetPosition===============
		if(Time.timeScale == 1)
		{
			if(shakeGrade > 0)
			{
				// The size swings above and below normal on alternate frames while the amplitude
				// falls each frame; grade 0.1 with speed 0.05 gives ×1.1, then ×0.95.
				myCamera.orthographicSize = normalCameraSize * (1 + shakeDir * shakeGrade);
				shakeDir *= -1;
				shakeGrade -= shakeDownSpeed * Time.timeScale;
			}
			else if(shakeGrade <= 0)
			{
				shakeGrade = 0;
				shakeDir = 1;
				myCamera.orthographicSize = normalCameraSize;
			}
		}
		else
		{
			// When the time scale is not 1, the shake does not advance and the size stays normal.
			myCamera.orthographicSize = normalCameraSize;
		}
		//===============ResetPosition===============
		
		// Rolling Stuff
		foo = myTF.position.x - lastCameraX;
		// foo is this frame's x movement only, because lastCameraX is updated after both calls.
		backGroundManager.bGRolling(foo);
		backGroundManager.smallBuildingRollong(foo);
		
		lastCameraX = myTF.position.x;
	}
	
	public void SetFakePointerX(Vector3 dir)
	{
		// Only the normalized x is used: dir (3,4) gives 0.6 × SmoothFollowDis.
		fakePointerX = SmoothFollowDis * dir.normalized.x;
	}
}
