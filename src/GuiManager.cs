/*
 * Turns mouse and keyboard input on desktop, or every active touch on mobile, into per-frame
 * button states and a shoot direction, and runs a small phase machine stored in the static
 * controlphase: fight, pause menu, exit confirm, weapon select and revive. Update clears the
 * one-frame states and then feeds each pointer position through dealcontrol, which hit-tests
 * cached or live screen rects and, depending on the phase, sets button fields, opens menus or
 * changes Time.timeScale. LateUpdate animates weaponButFlyRate while the weapon picker opens or
 * closes, then moves the phase on. Button fields use 0 for untouched, 1 for began, 2 for held or
 * moved and 3 for ended.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiManager : MonoBehaviour
{
    public Player player;
    public GameManager manager;
    
    public int controlButSetType;          //哪一组控制按纽，0是简易，1是复杂
    /// <summary>
    /// Indexed by controlButSetType; Start activates only the selected set, so the rects of the
    /// other set are never filled in.
    /// </summary>
    public GameObject[] controlButSets;    //两组控制按纽
    //------------简单控制按纽
    public GUITexture leftButGUI;
    /// <summary>
    /// The hit area of the left button comes from this larger texture, not from leftButGUI, so
    /// touches slightly outside the visible button still count.
    /// </summary>
    public GUITexture leftButLargerGUI;
    /// <summary>
    /// Screen-pixel rect read once in Start; it is not refreshed afterwards.
    /// </summary>
    public Rect leftButRect;
    public TextureControler leftButSpt;

    public GUITexture rightButGUI;
    public GUITexture rightButLargerGUI;
    public Rect rightButRect;
    public TextureControler rightButSpt;
    
    public GUITexture jumpButGUI;
    public Rect jumpButRect;
    public TextureControler jumpButSpt;
    
    /// <summary>
    /// Per-frame state written by dealcontrol and dealkeyboardcontrol, using 0 none, 1 began, 2
    /// held or moved, 3 ended; Update resets it to 0 at the start of every frame.
    /// </summary>
    public int leftBut = 0;
    public int rightBut = 0;
    public int jumpBut = 0;

    public GUITexture firePadGUI;
    public GUITexture firePadBigGUI;
    public Rect firePadRect;
    /// <summary>
    /// Zeroed each frame, then set either from the touch offset on a pad or from the numeric
    /// keypad; pad values are in pixels and are not normalized.
    /// </summary>
    public Vector3 shootDir;

    public GUITexture changeWeaponButGUI;
    public Rect changeWeaponButRect;
    public TextureControler changeWeaponButSpt;
    public int changeWeaponBut = 0;
    ////------------复杂控制按纽
    public GUITexture retard_movePadGUI;
    public Rect retard_movePadRect;
    public GUITexture retard_fireButGUI;
    public Rect retard_fireButRect;
    public int retard_fireBut = 0;
    public TextureControler retard_fireButSpt;

    public GUITexture retard_jumpButGUI;
    public Rect retard_jumpButRect;
    public int retard_jumpBut = 0;
    public TextureControler retard_jumpButSpt;

    public GUITexture retard_changeWeaponButGUI;
    public Rect retard_changeWeaponButRect;
    public TextureControler retard_changeWeaponButSpt;
    public int retard_changeWeaponBut = 0;
    ////======
    [NonSerialized]
    public static float weaponButFlyRate = 0;
    
    public GameObject weaponGroup;
    public GUITexture[] weaponSelectGUI;
    public TextureControler[] weaponSelectSpt;
    public stupidFlyingWeaponBut[] weaponSelectButSpt;
    public int[] weaponSelectIndex;                     //添加以音速各自对应的guns列表下标，比如arrayIndex[0]==4 说明35弹的音速在guns列表中下标是4
    
    //------------暂停相关   
    public GameObject pauseGroup;
    public GUITexture resumeGUI;
    public TextureControler resumeSpt;
    public GUITexture exitGUI;
    public TextureControler exitSpt;
    
    public GameObject ReviveGroup;
    public GUITexture closeGUI;
    public TextureControler closeSpt;
    public GUITexture returnGUI;
    public TextureControler returnSpt;
    public GUITexture reviveGUI;
    public TextureControler reviveSpt;
    
    public GameObject exitConfirmGroup;
    public GUITexture exitYesGUI;
    public TextureControler exitYesSpt;
    public GUITexture exitNoGUI;
    public TextureControler exitNoSpt;
    
    public GUITexture pauseButGUI;
    public Rect pauseButRect;
    public TextureControler pauseButSpt;
    public int pauseBut = 0;
    
    public GameObject pauseBG;
    public Transform pauseButsTF;
    //------------结果提示
    public GUIText winTitle;
    public GUIText winText;
    //------------loading图
    public GUITexture loading;
    public GUITexture loadingWithGem;
    //------------
    [NonSerialized]
    public static int controlphase = 0;
    
    
    /// <summary>
    /// True on any platform other than iPhone and Android, which selects the mouse and keyboard
    /// path in Update.
    /// </summary>
    public bool notonmob = false;
    public Vector2 touchpoint;
    /// <summary>
    /// Mouse position from the previous frame, compared with the current one to tell Stationary
    /// from Moved while the button is held.
    /// </summary>
    public Vector2 lasttouchpoint;
    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove = false;
    public bool lasttouchongui = false;
    /// <summary>
    /// Numeric form of touchphase for the current pointer: 0 for canceled or unknown, 1 began, 2
    /// moved or stationary, 3 ended; copied straight into the button fields.
    /// </summary>
    public int touchphasetoint = 0;
    public float screenx;
    public float screeny;
    
    public GUITexture helpShower;
    /// <summary>
    /// 0 while the first help page is shown, 1 once the second page is up.
    /// </summary>
    public int helpIndex = 0;
    public Texture[] helpPage1;
    public Texture[] helpPage2;
    
    public int i = 0;
    public float foo;
    public Rect temprect;
    
    public GameObject[] EnemyGobj;
    public GameObject[] EnemyBulletGobj;
    public GameObject[] CannonBallGobj;
    
    public bool inGame = true;
    /// <summary>
    /// Set by changeActivityStart when a revive begins and cleared by changeActivityfinish, so
    /// OnApplicationPause leaves inGame alone during that window.
    /// </summary>
    public bool isChangeActivity = false;
    
    
   
    //----------初始化关卡参数   
    public virtual void Start()
    {
    
        // Only iPhone and Android use touches; every other platform, editor included, uses the
        // mouse and keyboard.
        if((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
            notonmob = false;
        else
            notonmob = true;
            
        screenx = Screen.width;
        screeny = Screen.height;
        
        //---control set
        controlphase = Common.FIGHT_STATS;
        // GlobalData.controlType must be 0 or 1, because it indexes controlButSets directly.
        controlButSetType = GlobalData.controlType;
        controlButSets[controlButSetType].SetActiveRecursively(true);
        if(controlButSetType == 0)
        {
        	// Only the rects of the active set are cached, so hit tests in dealcontrol depend on
        	// this branch having run for the same controlButSetType.
        	leftButRect = leftButLargerGUI.GetScreenRect();           
            rightButRect = rightButLargerGUI.GetScreenRect(); 
            jumpButRect = jumpButGUI.GetScreenRect(); 
            firePadRect = firePadBigGUI.GetScreenRect();             
            changeWeaponButRect = changeWeaponButGUI.GetScreenRect();   
        }
        else if(controlButSetType == 1)
        {        	         
            retard_movePadRect = retard_movePadGUI.GetScreenRect();   ////
            retard_fireButRect = retard_fireButGUI.GetScreenRect(); 
            retard_jumpButRect = retard_jumpButGUI.GetScreenRect(); 
            retard_changeWeaponButRect = retard_changeWeaponButGUI.GetScreenRect();   
        }
        
        
        pauseButRect = pauseButGUI.GetScreenRect();     
        // The key reads 0 until it has been written, so the help overlay shows on the first run
        // only; it is set to 1 right away so it does not show again.
        if(PlayerPrefs.GetInt("RetardLookPlayTut") == 0)
        {
            PlayerPrefs.SetInt("RetardLookPlayTut",1);
            helpShower.enabled = true;
            helpShower.texture = helpPage1[GlobalData.langType];
            // Nearly freezes gameplay while help is up; dealcontrol restores the scale to 1 after
            // the second page is tapped away.
            Time.timeScale = 0.0001f;
        }
    }
    //----------检测控制并判断是否全局暂停
    public virtual void Update()
    {  
        // Only the active set's fields are reset, so each press or release survives exactly one
        // frame unless it is written again.
        if(controlButSetType == 0)
        {  
        	leftBut = 0;
        	rightBut = 0;
        	jumpBut = 0;
        	changeWeaponBut = 0;	
        }
        else if(controlButSetType == 1)
        {
        	retard_fireBut = 0;
        	retard_jumpBut = 0;
          	retard_changeWeaponBut = 0;
        }
        shootDir = Vector3.zero;
        
        pauseBut = 0;
        
        
        
        if(notonmob)
        {
            // The mouse acts as one emulated touch, with the left button standing in for finger
            // contact.
            touchpoint = Input.mousePosition;
            
            {
                // Canceled is the default when the button is up, and later checks override earlier
                // ones, so the down frame reads Began and the up frame reads Ended even though
                // GetMouseButton may also be true.
                touchphase = TouchPhase.Canceled;
                if (Input.GetMouseButton(0))
                    if (touchpoint == lasttouchpoint) touchphase = TouchPhase.Stationary; else touchphase = TouchPhase.Moved;
                if (Input.GetMouseButtonDown(0)) touchphase = TouchPhase.Began;
                if (Input.GetMouseButtonUp(0)) touchphase = TouchPhase.Ended;
            }
            
            // Without a held or just-released button there is no pointer to hit-test, so
            // dealcontrol is skipped.
            if(touchphase != TouchPhase.Canceled)dealcontrol();
            lasttouchpoint = touchpoint;
            
            // Runs after the mouse path, so keys pressed in the same frame overwrite any values
            // the mouse set.
            dealkeyboardcontrol();
        }
        else if(Input.touchCount>0)
        {
            // Every touch is processed in order; when two touches land on the same control, the
            // later one sets the final value.
            for (i=0; i<Input.touches.Length; i++)
            {
                touchpoint = Input.touches[i].position;
                touchphase = Input.touches[i].phase;
                dealcontrol();
            }
        }
    }
    
    public virtual void LateUpdate()
    {
        if(controlphase == Common.SHOW_WEAPON_STATS)
        {
            // Lerp here does not use Time.deltaTime, so the animation advances per rendered frame
            // even though dealcontrol set timeScale to 0. Aiming at 1.2 lets the value reach the
            // limit: from 0 it takes 18 frames to go past 1, for example 0.12, 0.228 and so on
            // until about 1.02.
            weaponButFlyRate = Mathf.Lerp(weaponButFlyRate,1.2f,0.1f);
            if(weaponButFlyRate >= 1 )
            {
                weaponButFlyRate = 1;
                controlphase = Common.CHANGE_WEAPON_STATS;
            }
        }
        else if(controlphase == Common.CLOSE_WEAPON_STATS)
        {
            // The same easing in reverse, aiming at -0.2 so the value crosses 0 after 18 frames
            // when starting from 1; only then do time, the picker and the phase go back to normal.
            weaponButFlyRate=Mathf.Lerp(weaponButFlyRate,-0.2f,0.1f);
            if(weaponButFlyRate <= 0)    
            {    
                weaponButFlyRate = 0;
                
                Time.timeScale = 1.0f;
                                
                weaponGroup.SetActiveRecursively(false);
                controlphase = Common.FIGHT_STATS;
            }
        }
    }
    //------------------------------------dealcontrol 
    public virtual void dealcontrol()
    {
        touchphasetoint = 0;
        if(touchphase == TouchPhase.Began)
            touchphasetoint = 1;
        else if((touchphase == TouchPhase.Moved)||(touchphase == TouchPhase.Stationary))
            touchphasetoint = 2;
        else if(touchphase == TouchPhase.Ended)
            touchphasetoint = 3;     
        
        // While the help overlay is shown it takes all input, so no game control reacts.
        if(helpShower.enabled == true)
        {
            if(touchphasetoint == 1)
            {
                // The first tap switches to page two and the second tap closes help and restores
                // normal speed.
                if(helpIndex == 0)
                {
                    helpShower.texture = helpPage2[GlobalData.langType];
                    helpIndex = 1;
                }
                else
                {
                    helpShower.enabled = false;
                    Time.timeScale = 1;
                }
            }
        }
        else if(controlphase == Common.FIGHT_STATS)//游戏进行中
        {
            // The first rect that matches wins, and the return also skips the pause test below.
            if(controlButSetType == 0)   
            {
                // Left, right and jump take every phase value, so the held state 2 and the release
                // state 3 reach these fields as well.
                if(isinguirect(leftButRect))
                {
                    leftBut = touchphasetoint;
                    leftButSpt.BePushed();
                    return;
                }
                else if(isinguirect(rightButRect))
                {
                    rightBut = touchphasetoint;
                    rightButSpt.BePushed();
                    return;
                }
                    
                else if(isinguirect(jumpButRect))
                {
                    jumpBut = touchphasetoint;
                    jumpButSpt.BePushed();
                    return;
                }
                else if((touchphasetoint == 1)&&(isinguirect(changeWeaponButRect)))
                {
                    controlphase = Common.SHOW_WEAPON_STATS;
                    Time.timeScale = 0.0f;
                    weaponGroup.SetActiveRecursively(true);
                    changeWeaponButSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                    return;
                }
                else if(isinguirect(firePadRect))
                {
                    // inguipos gives the pad centre minus the touch, so negating it yields the
                    // vector from the centre to the touch. For a pad at x 100, y 50, 200 wide and
                    // 200 high, the centre is (200,150); a touch at (260,150) gives (60,0).
                    shootDir = inguipos(firePadRect)*(-1);
                    return;
                }
            }
            else if(controlButSetType == 1)   
            {
                // In the complex set, fire follows every phase, while jump and weapon change
                // register only on the Began frame and always as 1.
                if(isinguirect(retard_fireButRect))
                {
                    retard_fireBut = touchphasetoint;
                    retard_fireButSpt.BePushed();
                    return;
                }
                else if((touchphasetoint == 1)&&(isinguirect(retard_jumpButRect)))
                {
                    retard_jumpBut = 1;      
                    retard_jumpButSpt.BePushed();
                    return;
                }                   
                else if((touchphasetoint == 1)&&(isinguirect(retard_changeWeaponButRect)))
                {               			  	
                    retard_changeWeaponBut = 1;    
                    retard_changeWeaponButSpt.BePushed();
                    return;
                }
                else if(isinguirect(retard_movePadRect))
                {
                    // The move pad writes shootDir as well, computed the same way as the fire pad
                    // in the simple set.
                    shootDir = inguipos(retard_movePadRect)*(-1);
                    return;
                }
            }            
            // Reached only when no control above matched, because each match returns first.
            if((touchphasetoint == 1)&&(isinguirect(pauseButRect)))
            {
                Time.timeScale = 0.0f;
                pauseGroup.SetActiveRecursively(true);
                controlphase = Common.PAUSED_STATS;
                pauseButSpt.BePushed(5);
                GlobalData.Play2DSound(0);
            }
            else
            {
            }
        }
        else if(controlphase == Common.PAUSED_STATS)//游戏暂停菜单
        {
            if(touchphasetoint == 1)
            {
                // isingui reads the element's screen rect on each call, so menu buttons need no
                // rect cached in Start.
                if(isingui(resumeGUI))
                {
                    Time.timeScale = 1;
                    pauseGroup.SetActiveRecursively(false);
                    controlphase = Common.FIGHT_STATS;
                    GlobalData.Play2DSound(0);
                }
                else if(isingui(exitGUI))
                {
                    exitConfirmGroup.SetActiveRecursively(true);
                    controlphase = Common.IS_EXIT_STATS;
                    exitSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                }
                else
                {
                }
            }
        }
        else if(controlphase == Common.IS_EXIT_STATS)//确定退出提示框
        {
            if(touchphasetoint == 1)
            {
                if(isingui(exitNoGUI))
                {
                    exitConfirmGroup.SetActiveRecursively(false);
                    controlphase = Common.PAUSED_STATS;
                    GlobalData.Play2DSound(0);
                }
                else if(isingui(exitYesGUI))
                {
                    // The scene load is requested and timeScale is set back to 1, because the time
                    // scale is not reset when a scene loads.
                    loading.gameObject.active = true;
                    Application.LoadLevel("levelselect");
                    Time.timeScale = 1;
                    exitYesSpt.BePushed(5);
                    GlobalData.Play2DSound(0);
                }
                else
                {
                }
            }
        }
        else if(controlphase == Common.CHANGE_WEAPON_STATS)//玩家换武器
        {
            // The sound plays on any tap. A tap on a weapon slot returns at once; the phase
            // changes only when that weapon's have value is nonzero. A tap outside every slot
            // closes the picker without changing the gun.
            if(touchphasetoint == 1)
            {
                GlobalData.Play2DSound(0);
                for(i = 0 ; i < weaponSelectGUI.Length ; i++)
                {
                    if(isingui(weaponSelectGUI[i]))
                    {
                        if(weaponSelectButSpt[i].myGun.have != 0)
                        {
                            weaponSelectSpt[i].BePushed(5);
                            player.DontUseCurGun();
                            player.UseThisGun(weaponSelectIndex[i]);
                            // The weapon button then shows the chosen gun's icons in both its
                            // normal and its pushed state.
                            changeWeaponButGUI.texture = weaponSelectButSpt[i].myGun.hameIcon;
                            changeWeaponButSpt.unPushedTexture[0] = weaponSelectButSpt[i].myGun.hameIcon;
                            changeWeaponButSpt.pushedTexture[0] = weaponSelectButSpt[i].myGun.selectIcon;
                            controlphase = Common.CLOSE_WEAPON_STATS;
                        }
                        return;
                    }    
                }
                controlphase = Common.CLOSE_WEAPON_STATS;
            }
        }
        else if(controlphase == Common.IS_REVIVE_STATS) //看看是到回复界面还是失败界面
        {
            if(touchphasetoint == 1)
            {
                // Revive marks an activity change first, so an application pause during the revive
                // does not flip inGame.
                if(isingui(reviveGUI))//执行重生的操作
                {
                changeActivityStart();
                    StartCoroutine(StartRevive());
                }            
                else if(isingui(returnGUI))//直接回到失败界面
                {
                    ReviveGroup.SetActiveRecursively(false);                    
                    player.PlayerDied();
                }
                else
                {
                }
            }
        }
        else if(controlphase == 21) 
        {
            if(touchphasetoint == 1)
            {
                loading.gameObject.active = true;
                Application.LoadLevel("levelselect");
                Time.timeScale = 1;
            }
        }        
    }
    
    //----------------Revive 回调函数
    public virtual void  reviveCallback (String str)
    {
    
        // The flag is cleared for every result; only "success" starts the revive, while "fail",
        // "usercancel" and any other string do nothing else.
        changeActivityfinish();
        
        if(str == "success")
        {
            StartCoroutine(StartRevive());
        }
        else
        {
            if(str == "fail")
            {
            }
            else
            {
                if(str == "usercancel")
                {
                }
            }
        }
    }
    
    //协程等待
    public virtual IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
    }
    
    public virtual void OnApplicationPause()
    {
        // The coroutine only logs after a second; the checks below run right away and do not wait
        // for it.
        StartCoroutine(WaitAndPrint(1.0f));//这里用协程是为了检测当前是不是正在切换界面
        // Each call outside an activity change flips inGame, so the calls alternate between the
        // leaving and the returning branch.
        if (inGame == true && isChangeActivity == false)
        {
            Debug.Log("Pause" + "inGame" + inGame + "changeActivity" + isChangeActivity + "弹出游戏");
            inGame = false;
        }
        else if (inGame == false && isChangeActivity == false)
        {
        Debug.Log("Pause" + "inGame" + inGame + "changeActivity" + isChangeActivity + "回到游戏");
            inGame = true;
        }
    }
    
    //开始换activity时需要执行的操作
    public virtual void changeActivityStart()
    {
        isChangeActivity = true;
    }
    
    public virtual void changeActivityfinish()
    {
        isChangeActivity = false;
    }    
    //复活界面
    public virtual IEnumerator StartRevive()
    {
        // The player is reset and the phase goes back to fight before the scene is cleaned up.
        player.isGod = false; 
        player.PlayerInti();
          ReviveGroup.SetActiveRecursively(false);
        controlphase = Common.FIGHT_STATS;  
        
        //销毁子弹效果
        EnemyGobj = GameObject.FindGameObjectsWithTag("Enemy");
        EnemyBulletGobj = GameObject.FindGameObjectsWithTag("EnemyBullet");
        CannonBallGobj = GameObject.FindGameObjectsWithTag("CannonBall");
        
        int i = 0;
        for(i = 0; i < EnemyGobj.Length; i++)
            Destroy(EnemyGobj[i] );
        for(i = 0; i < EnemyBulletGobj.Length; i++)
            Destroy(EnemyBulletGobj[i] );     
        for(i = 0; i < CannonBallGobj.Length; i++)
            Destroy(CannonBallGobj[i] );     
         
        // WaitForSeconds counts scaled time, so 0.5 seconds at scale 0.3 lasts about 1.67 real
        // seconds of slow motion before normal speed returns.
        Time.timeScale = 0.3f;
        
        if(SoundManager.instance)SoundManager.instance.PlayMusic(3);        
        
        yield return new WaitForSeconds (0.5f);
        
        Time.timeScale = 1;
        changeActivityfinish();
            
          
         
    }
    
    
    //----------非手机平台的键盘控制
    public virtual void dealkeyboardcontrol()
    {
        // Keys are read only during FIGHT_STATS and PAUSED_STATS; they set the same fields as
        // touches, with 1 on the key-down frame and 2 while held.
        if(controlphase == Common.FIGHT_STATS)
        {
            if(Input.GetKeyDown(KeyCode.A))
                leftBut = 1;
            else if (Input.GetKey(KeyCode.A))
                leftBut = 2;

            if(Input.GetKeyDown(KeyCode.D))
                rightBut = 1;
            else if (Input.GetKey(KeyCode.D))
                rightBut = 2;
            
            // Jump and weapon change set the fields of both control sets, whichever set is active.
            if( Input.GetKeyDown(KeyCode.W) ||
                Input.GetKeyDown(KeyCode.Space) ||
                Input.GetKeyDown(KeyCode.X)
                )
            {
                jumpBut = 1;  
                retard_jumpBut = 1;
            }
             if(Input.GetKeyDown(KeyCode.E) )
            {
                changeWeaponBut = 1;   
                retard_changeWeaponBut  = 1;
            }

            if(Input.GetKeyDown(KeyCode.Z))
                retard_fireBut = 1;
            else if (Input.GetKey(KeyCode.Z))
                retard_fireBut = 2;
            
            // The Pause key only moves the phase and raises pauseBut; the time scale and the pause
            // group are not touched here.
            if(Input.GetKeyDown(KeyCode.Pause))
            {
            controlphase = Common.PAUSED_STATS;
                pauseBut = 1;  
            }
            
                         
            //---------------击发
            if(Input.GetKey(KeyCode.Keypad1))
                shootDir = new Vector3(-1, -1, 0);
            else if(Input.GetKey(KeyCode.Keypad2))
                shootDir = new Vector3( 0.01f, -1, 0);
            else if(Input.GetKey(KeyCode.Keypad3))
                shootDir = new Vector3( 1, -1, 0);
            else if(Input.GetKey(KeyCode.Keypad4))
                shootDir = new Vector3(-1,  0, 0);
            else if(Input.GetKey(KeyCode.Keypad6))
                shootDir = new Vector3( 1,  0, 0);
            else if(Input.GetKey(KeyCode.Keypad7))
                shootDir = new Vector3(-1,  1, 0);
            else if(Input.GetKey(KeyCode.Keypad8))
                shootDir = new Vector3( 0.01f,  1, 0);
            else if(Input.GetKey(KeyCode.Keypad9))
                shootDir = new Vector3( 1,  1, 0); 
        }
        else if (controlphase == Common.PAUSED_STATS)
	  {
	  // Pressing Pause again resumes play, restores time and hides the pause group.
	  if(Input.GetKeyDown(KeyCode.Pause))
            {
                controlphase = Common.FIGHT_STATS;
                Time.timeScale = 1;
                pauseGroup.SetActiveRecursively(false);
                pauseBut = 1;  
            }
	  }
    }
    
    
        
        
    /// <summary>
    /// Sets the title and body of the result texts.
    /// </summary>
    public virtual void DisplayWinText(String _title, String _text)
    {
        winTitle.text = _title;
        winText.text = _text;
    }
    
     /// <summary>
     /// Hit test against the element's current screen rect, using the touchpoint set by Update.
     /// </summary>
     public virtual bool isingui(GUIElement guitransform)
    {
        temprect = guitransform.GetScreenRect();
        return temprect.Contains(touchpoint);
    }
    
    public virtual bool isinguirect(Rect guirect)
    {
        return guirect.Contains(touchpoint);
    }
    
    /// <summary>
    /// Returns the centre minus the touch when the touch is inside the rect, otherwise zero; a
    /// touch exactly at the centre also returns zero.
    /// </summary>
    public virtual Vector3 isinguiwithpos( GUIElement guitransform )
    {
        temprect = guitransform.GetScreenRect();
        if( temprect.Contains(touchpoint) )
            return new Vector3(temprect.x+temprect.width/2 - touchpoint.x, temprect.y+temprect.height/2 - touchpoint.y,0);
        else
            return Vector3.zero;
    }
    
     /// <summary>
     /// The same as isinguiwithpos, but for a rect that is already in screen pixels.
     /// </summary>
     public virtual Vector3 isinguirectwithpos( Rect guirect )
    {
        if( guirect.Contains(touchpoint) )
            return new Vector3(guirect.x+guirect.width/2 - touchpoint.x, guirect.y+guirect.height/2 - touchpoint.y,0);
        else
            return Vector3.zero;
    }
    
    /// <summary>
    /// Does no containment check, so callers test the rect first, as dealcontrol does before
    /// computing shootDir.
    /// </summary>
    public virtual Vector3 inguipos( Rect guirect )
    {
        return new Vector3(guirect.x+guirect.width/2 - touchpoint.x, guirect.y+guirect.height/2 - touchpoint.y,0);
    }
    
}
