/*
 * Main menu input and buttons. Update turns the mouse (off iOS and Android) or each touch into the
 * shared touchpoint and touchphase fields and calls dealcontrol. dealcontrol converts the phase to
 * an int and, only on a press, hit-tests the GUITexture buttons with isingui against touchpoint. A
 * press then loads a scene, opens or closes the credit page, quits, or shows the Game Center
 * boards. The isingui helpers compare screen rectangles with touchpoint, so they depend on Update
 * having set it first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuManager : MonoBehaviour {
	//点击
	static public int controlphase;
    /// <summary>
    /// True on every platform except iOS and Android, where real touches are read instead.
    /// </summary>
    public bool notonmob;//是否PC平台
    public Vector2 touchpoint;
    public Vector2 lasttouchpoint;
    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove;
    public bool lasttouchongui;
    public int touchphasetoint;
    
	public GUITexture butStart;
	public GUITexture butOption;
	public GUITexture butService;
	public GUITexture butExit;
	public GUITexture butShare;
	
	public GUITexture butCredit;
	public GUITexture butLeader;
	public GUITexture butAchv;
	public GUITexture butFB;
	public GUITexture butTwitter;
	public GUITexture butMail;
	
	public GameObject pageCredit;
	
	public bool creditOn = false;
	
	public GameObject openingStupid;
	
	public int i;
	public float foo;
    public Rect temprect;
	//Menu
	public bool inGame = true;
	public bool isChangeActivity = false;
	
	public virtual void Start(){	
		controlphase = 0;
		
		//判断平台
		if (Application.platform == RuntimePlatform.IPhonePlayer
		|| Application.platform == RuntimePlatform.Android){
		notonmob = false;
		}else{
		notonmob = true;
		}
		
	}

	public virtual void Update () {
		//touch & input
		if (notonmob){//PC触摸
		touchpoint = Input.mousePosition;
        // Canceled marks a frame with no mouse activity, and such frames skip dealcontrol.
        touchphase = TouchPhase.Canceled;
        if (Input.GetMouseButton(0)){
            if(touchpoint == lasttouchpoint){
            touchphase = TouchPhase.Stationary;
            }else{
            touchphase = TouchPhase.Moved;
            }
        }
        // Button-down and button-up are checked after the held state so they override it; a
        // release frame reports Ended.
        if (Input.GetMouseButtonDown(0)){
        touchphase = TouchPhase.Began;
        }
        if (Input.GetMouseButtonUp(0)){//修正
        touchphase = TouchPhase.Ended;
        }
        if (touchphase != TouchPhase.Canceled){//不变化就只在刚刚进入时运行一次
        	dealcontrol();
        }
		// Saved so the next frame can tell Stationary from Moved.
		lasttouchpoint = touchpoint;
		
		}else{//移动平台触摸
		if (Input.touchCount > 0){
			i=0;
			// Each touch overwrites the shared touchpoint and touchphase before dealcontrol runs,
			// so touches are handled one at a time in array order.
			while(i < Input.touches.Length){
				touchpoint = Input.touches[i].position;
				touchphase = Input.touches[i].phase;
				
		dealcontrol();

				i++;
			}
	    }
	}

	}
	//2设置点击
	public virtual void  dealcontrol(){
				// Maps Began to 1, Stationary or Moved to 2, Ended to 3, and anything else to 0;
				// only 1 triggers actions below.
				touchphasetoint = 0;
				if (touchphase == TouchPhase.Began){
				touchphasetoint = 1;
				}else if(touchphase == TouchPhase.Stationary || touchphase == TouchPhase.Moved) {
				touchphasetoint = 2;
				}else if(touchphase == TouchPhase.Ended ){
				touchphasetoint = 3;
				}
				// While the credit page is open, any press closes it and no button is tested.
				if(creditOn){
				if(touchphasetoint == 1){
				creditOn = false;
				pageCredit.SetActive(false);
				}
				}else if(touchphasetoint == 1){
					// Once openingStupid is shown by the start button, the next press anywhere
					// loads levelselect.
					if(openingStupid.activeSelf){
						Application.LoadLevel("levelselect");
						GlobalData.Play2DSound(0);
					}else if(isingui(butStart)){
						openingStupid.SetActive(true);
						GlobalData.Play2DSound(0);
					}else if(isingui(butOption)){
					Application.LoadLevel("option");
					GlobalData.Play2DSound(0);
					}else{
					// From here the buttons are tested independently rather than as one chain, so
					// overlapping rectangles could trigger more than one.
					if(isingui(butService)){
						
					}
					if(isingui(butExit)){
					print("AAAAAAAAAAAAAAAAAAAAAAAA");
					Application.Quit();
					}
					if(isingui(butShare)){
					
					print("AAAAAAAAAAAAAAAAAAAAAAAA");
					
					}
					if(isingui(butCredit)){
					creditOn = true;
					pageCredit.SetActive(true);
					}
					// Leaderboard, achievements and the FB button form one chain, so only the
					// first match among them acts.
					if(isingui(butLeader)){
					GameCenterManager.ShowLeaderBoard();
					GlobalData.Play2DSound(0);
					}else if(isingui(butAchv)){
					GameCenterManager.ShowAchievements();
					GlobalData.Play2DSound(0);
					}else if(isingui(butFB)){
					if(!GlobalData.fbfucked){
					}
					}else{
					if(isingui(butTwitter)){
					}
					if(isingui(butMail)){
					}
					}
					}
				}
	}
	
	//ios 暂停
	
	public virtual IEnumerator WaitAndPrint (float waitTime){
	yield return new WaitForSeconds (waitTime);
	print ("WaitAndPrint "+Time.time);
	}
	/// <summary>
	/// When isChangeActivity is false, each call flips inGame, so successive pause callbacks
	/// alternate between the two log messages; the coroutine prints the time one second later.
	/// </summary>
	public virtual void OnApplicationPause(){
		StartCoroutine(WaitAndPrint(1));
	if(inGame && !isChangeActivity){
		Debug.Log("Pause"+"inGame"+inGame+"changeActivity"+isChangeActivity+"弹出游戏");
		inGame = false;
	}else if(!inGame && !isChangeActivity){
		Debug.Log("Pause"+"inGame"+inGame+"changeActivity"+isChangeActivity+"回到游戏");
		inGame = true;
	}

	}
	//function from gui to program

	 public virtual bool isingui(GUIElement guitransform){
         
         // GetScreenRect is in screen pixels with origin bottom-left, the same space as
         // mousePosition and touch positions.
         temprect = guitransform.GetScreenRect();
         if(temprect.Contains(touchpoint)){
         return true;
         }else{
         return false;
         }
     }
 
     public virtual bool isinguirect(Rect guirect){
     	
     	if(guirect.Contains(touchpoint)){
     	return true;
     	}else{
     	return false;
     	}
     }
     
     public virtual Vector3 isinguiwithpos(GUIElement guitransform){
     temprect = guitransform.GetScreenRect();
     if(temprect.Contains(touchpoint)){
     // Offset from the touch to the rectangle's centre: with x 100 and width 50, a touch at x 110
     // gives 100 + 25 - 110 = 15. A touch exactly at the centre also returns Vector3.zero, the
     // same as a miss.
     return new Vector3(temprect.x + temprect.width / 2 - touchpoint.x, temprect.y + temprect.height / 2 - touchpoint.y, 0);
     }else{
     return Vector3.zero;
     }
     }
     
     public virtual Vector3 isinguirectwithpos(Rect guirect){
     if(guirect.Contains(touchpoint)){
     return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
     }else{
     return Vector3.zero;
     }
     }
     
     /// <summary>
     /// Same offset as isinguirectwithpos but without the containment test, so it also returns
     /// values for touches outside the rectangle.
     /// </summary>
     public virtual Vector3 inguipos(Rect guirect){
     	return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
     }
}
