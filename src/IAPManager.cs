/*
 * Runs an in-app purchase screen: each frame it turns mouse or first-touch input into a touch
 * phase, lets vertical drags in gunIconZone scroll the shared iconpos, and snaps iconpos to the
 * nearest page, which RefleshGunInfo shows. Taps on the current page either start a store purchase
 * through Billing.Buy, whose result arrives through the product, fail or cancel callbacks, or
 * spend gems on a package. Money, gems and package flags live in PlayerPrefs, loaded in Start and
 * written back by SavePerf after each change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IAPManager : MonoBehaviour {
    public int curWeapon;

    public bool haveFocus;
    public bool isWait;

    public int money;
    public int gem;

    /// <summary>
    /// Fractional page position shared with IAPIcon: 0 coins, 1 gems, 2 packages; while dragging it
    /// is clamped to 0..gunIconScrollLength.
    /// </summary>
    public static float iconpos;

    //----------------------NEW----------------

    public float screenHeight;
    public Vector2 gunIconLastPos;
    /// <summary>
    /// True while a drag that began inside gunIconZone continues; it lets later frames scroll by
    /// the drag delta and stops Update from snapping.
    /// </summary>
    public bool lastFrameInGunIconRect;
    public float gunIconScrollSpeed;
    public float gunIconScrollLength;
    public int gunIconSelect;
    public int lastGunIconSelect;
    /// <summary>
    /// Page index shown by Start; it stays until iconpos rounds to a value other than
    /// lastGunIconSelect.
    /// </summary>
    public int FASTPKG;
    /// <summary>
    /// Owned flags per package, read from PlayerPrefs keys packageHave0, packageHave1 and so on.
    /// </summary>
    public int[] packageHave;

    public GameObject iapButGroup;
    public GameObject[] iapPageGroup;
    public GameObject waitGroup;

    public GUIText moneyText;
    public GUIText gemText;
    public GUIText buyText;

    public GUITexture gunIconZone;

    public GUITexture[] buyCashBut;
    public GUITexture[] buyGemBut;
    public GUITexture[] buyPackageBut;

    public GUITexture freeGem;
    public GUITexture reStoreBut;
    public GUITexture quitBut;

    public GUITexture waitPanel;

    //---------------For Mobile only ------------------

    public static int controlphase;

    /// <summary>
    /// True except on iPhone and Android, where real touches are read instead of the mouse.
    /// </summary>
    public bool notonmob;

    public Vector2 touchpoint;
    public Vector2 lasttouchpoint;

    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove;
    public bool lasttouchongui;

    /// <summary>
    /// Collapsed phase: 0 none or canceled, 1 began, 2 held or moved, 3 ended.
    /// </summary>
    public int touchphasetoint;

    public float foo;
    public int i;
    public Rect temprect;

    public string tempStr;

    public bool inGame;
    /// <summary>
    /// Set between sending a purchase and its callback, so OnApplicationPause ignores the pause the
    /// store screen causes.
    /// </summary>
    public bool isChangeActivity;

    public IAPManager() {
        haveFocus = true;
        gunIconScrollSpeed = 5;
        gunIconScrollLength = 3;
        inGame = true;
    }

    // Use this for initialization
    void Start () {
        controlphase = 0;
        haveFocus = true;
        if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) //running on mob
            notonmob = false;
        else //on PC
            notonmob = true;
        LoadPerf();
        RefleshGunInfo( FASTPKG );
    }

    // Update is called once per frame
    void Update () {

        if ( notonmob ) {
            touchpoint = Input.mousePosition;
            // Canceled stands for no button activity; the checks below overwrite it in the order
            // held, pressed, released, so a press or release in this frame wins over held.
            touchphase = TouchPhase.Canceled;
            if ( Input.GetMouseButton( 0 ) ) {
                // lasttouchpoint is saved at the end of this block, so an unmoved cursor reads as
                // Stationary.
                if ( touchpoint == lasttouchpoint ) {
                    touchphase = TouchPhase.Stationary;
                } else {
                    touchphase = TouchPhase.Moved;
                }
            }
            if ( Input.GetMouseButtonDown( 0 ) ) {
                touchphase = TouchPhase.Began;
            }
            if ( Input.GetMouseButtonUp( 0 ) ) {
                touchphase = TouchPhase.Ended;
            }
            if ( touchphase != TouchPhase.Canceled ) {
                dealcontrol();
            }
            lasttouchpoint = touchpoint;
        } else {
            // Only the first touch is tracked.
            if ( Input.touchCount > 0 ) {
                touchpoint = Input.touches[0].position;
                touchphase = Input.touches[0].phase;
                dealcontrol();
            }
        }

        // Rounding iconpos picks the page; pages are rebuilt only when that value changes.
        gunIconSelect = (int)Mathf.Round( iconpos );
        if ( gunIconSelect != lastGunIconSelect ) {
            RefleshGunInfo( gunIconSelect );
            lastGunIconSelect = gunIconSelect;
        }
        // Outside a drag, iconpos eases toward the rounded page at rate 7 times frame time, so a
        // release at 1.4 glides back to 1.
        if ( !lastFrameInGunIconRect ) {
            iconpos = Mathf.Lerp( iconpos, gunIconSelect, Time.deltaTime * 7 );
        }
    }

    public virtual  void LoadPerf() {
        money = PlayerPrefs.GetInt( "money" );
        gem = PlayerPrefs.GetInt( "gem" );
        // buyPackageBut must be assigned before this runs because its length sizes the flag array;
        // missing keys read as 0.
        packageHave = new int[buyPackageBut.Length];
        for ( i = 0;i < packageHave.Length;i++ ) {
            packageHave[i] = PlayerPrefs.GetInt( "packageHave" + i );
        }
        RefleshMoney();
    }

    public virtual void RefleshMoney() {
        moneyText.text = string.Empty;
        // Left-pads money to nine digits with one zero for each power from 10^8 down to 10^1 that
        // exceeds it: 1280 gets five zeros, giving 000001280.
        for ( i = 8;i > 0;i-- ) {
            if ( Mathf.Pow( 10,i ) > money )
                moneyText.text += "0";
        }
        moneyText.text += money;

        gemText.text = string.Empty;
        // Same padding to four digits for gems, so 32 becomes 0032.
        for ( i = 3;i > 0;i-- ) {
            if ( Mathf.Pow( 10,i ) > gem )
                gemText.text += "0";
        }
        gemText.text += gem;
    }

    /// <summary>
    /// Saves money and gems and flushes PlayerPrefs; GetPackage writes package flags itself.
    /// </summary>
    public virtual void SavePerf() {
        PlayerPrefs.SetInt( "money", money);
        PlayerPrefs.SetInt( "gem", gem);
        for ( i = 0;i < packageHave.Length;i++ ) {
        }
        PlayerPrefs.Save();
    }

    public virtual void dealcontrol() {
        touchphasetoint = 0;
        if ( touchphase == TouchPhase.Began ) {
            touchphasetoint = 1;
        } else if ( touchphase == TouchPhase.Stationary || touchphase == TouchPhase.Moved ) {
            touchphasetoint = 2;
        } else if ( touchphase == TouchPhase.Ended ) {
            touchphasetoint = 3;
        }
        // While the wait overlay is up, all input is blocked except a new press, which closes it.
        if ( waitGroup.active ) {
            if ( touchphasetoint == 1 )
                StopWait();
        } else {
            if ( touchphasetoint == 1 && GlobalData.adwallBut && GlobalData.adwallBut.enabled && isingui( GlobalData.adwallBut ) ) {
                print( "Free" );
            }
            // After the first frame inside the zone, vertical movement as a share of screen height
            // times gunIconScrollSpeed moves iconpos; dragging up half the screen adds 2.5.
            if ( isingui( gunIconZone ) ) {
                if ( lastFrameInGunIconRect ) {
                    iconpos += ( touchpoint.y - gunIconLastPos.y ) / Screen.height * gunIconScrollSpeed;
                    if ( iconpos > gunIconScrollLength ) {
                        iconpos = gunIconScrollLength;
                    } else if ( iconpos < 0 ) {
                        iconpos = 0;
                    }
                }
                gunIconLastPos = touchpoint;
                // A release inside the zone ends the drag so Update resumes snapping.
                if ( touchphasetoint != 3 ) {
                    lastFrameInGunIconRect = true;
                } else {
                    lastFrameInGunIconRect = false;
                }
            } else {
                lastFrameInGunIconRect = false;
                // The quit button reacts to any phase, not only a press, and saves before loading
                // the upgrade scene.
                if ( isingui( quitBut ) ) {
                    SavePerf();
                    Application.LoadLevel( "upgrade" );
                    GlobalData.Play2DSound( 0 );
                } else if ( touchphasetoint == 1 ) {
                    if ( isingui( reStoreBut ) ) {
                        StartWait();
                    }

                    // Store buttons act only on a press, only for the current page, and not while
                    // isWait is set.
                    if ( gunIconSelect == 0 && !isWait ) {
                        for ( i = 0;i < buyCashBut.Length;i++ ) {
                            if ( isingui( buyCashBut[i] ) ) {
                                // Button i requests CoinsProduct followed by i+1, and the wait
                                // overlay stays until the next press.
                                selectCashChargeMoney( i,"third" );
                                StartWait();
                            }
                        }
                    } else if ( gunIconSelect == 1 && !isWait ) {
                        for ( i = 0;i < buyGemBut.Length;i++ ) {
                            if ( isingui( buyGemBut[i] ) ) {
                                selectGemChargeMoney( i,"third" );
                                StartWait();
                            }
                        }
                    } else if ( gunIconSelect == 2 ) { //packages
                        // Package buttons spend gems at once, with no store request or wait
                        // overlay.
                        for ( i = 0;i < buyPackageBut.Length;i++ ) {
                            if ( isingui( buyPackageBut[i] ) ) {
                                GetPackage( i );
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual  void StartWait() {
        waitGroup.SetActiveRecursively( true );
        buyText.text = "请等候...";
    }

    public virtual  void StopWait() {
        waitGroup.SetActiveRecursively( false );
        buyText.text = string.Empty;
    }

    public  virtual void selectCashChargeMoney( int cash, string type ) {
        // Marking the activity change before Billing.Buy keeps OnApplicationPause from counting
        // the store screen as leaving the game; the type argument is not read.
        changeActivityStart();
        sendIapMessage( "CoinsProduct" + ( cash + 1 ) );
    }

    public virtual  void selectGemChargeMoney( int cash,string type ) {
        changeActivityStart();
        sendIapMessage( "GemProduct" + ( cash + 1 ) );
    }

    /// <summary>
    /// Grants the amount tied to a product id; unknown ids grant nothing, and AddCash or AddGem
    /// apply it only while haveFocus is true.
    /// </summary>
    public virtual void selectProduct(string Product) {
        switch ( Product ) {
            case "CoinsProduct1": {
                    AddCash( 200 );
                    break;
                }
            case "CoinsProduct2": {
                    AddCash( 440 );
                    break;
                }
            case "CoinsProduct3": {
                    AddCash( 1280);
                    break;
                }
            case "GemProduct1": {
                    AddGem( 5 );
                    break;
                }
            case "GemProduct2": {
                    AddGem( 11 );
                    break;
                }
            case "GemProduct3": {
                    AddGem( 32 );
                    break;
                }
        }
    }

    /// <summary>
    /// Failure and cancel clear the in-flight flag and change only the status text; nothing is
    /// granted.
    /// </summary>
    public virtual void FailCallback() {
        changeActivityfinish();
        buyText.text = "Fail";
    }

    public virtual void CancelCallback() {
        changeActivityfinish();
        buyText.text = "取消";
    }
    /// <summary>
    /// Purchase-success callback: clears the in-flight flag, grants through selectProduct and shows
    /// a success message; the string argument is not read. The other product callbacks follow the
    /// same steps.
    /// </summary>
    public virtual void CoinsProduct1Callback(string str){
        changeActivityfinish();
        selectProduct( "CoinsProduct1" );
        buyText.text = "购买成功，您获得200金币！";
    }
    public virtual void CoinsProduct2Callback(string str){
        changeActivityfinish();
        selectProduct( "CoinsProduct2" );
        buyText.text = "购买成功，您获得400金币！";
    }
    public virtual void CoinsProduct3Callback(string str){
        changeActivityfinish();
        selectProduct( "CoinsProduct3" );
        buyText.text = "购买成功，您获得1280金币！";
    }

    public virtual void GemProduct1Callback(string str){
        changeActivityfinish();
        selectProduct( "GemProduct1" );
        buyText.text = "购买成功，您获得5宝石！";
    }

    public virtual void GemProduct2Callback(string str){
        changeActivityfinish();
        selectProduct( "GemProduct2" );
        buyText.text = "购买成功，您获得11宝石！";
    }

    public virtual void GemProduct3Callback(string str){
        changeActivityfinish();
        selectProduct( "GemProduct3" );
        buyText.text = "购买成功，您获得32宝石！";
    }

    public virtual void changeActivityStart() {
        isChangeActivity = true;
    }

    public virtual void changeActivityfinish() {
         isChangeActivity = false;
    }


    /// <summary>
    /// Adds, redraws and saves at once; skipped when haveFocus is false, a flag set true in the
    /// constructor, Start, OnApplicationFocus and OnApplicationPause.
    /// </summary>
    public virtual  void AddCash( int amount ) {
        if ( haveFocus ) {
            money += amount;
            RefleshMoney();
            SavePerf();
        }
    }

    public virtual  void AddGem( int amount ) {
        if ( haveFocus ) {
            gem += amount;
            RefleshMoney();
            SavePerf();
        }
    }

    /// <summary>
    /// One-time gem packages: 0 costs 59 and marks guns 0 to 9 owned, 1 costs 59 and sets both
    /// upgrade levels to 9 on owned guns, 2 costs 99 and sets ammo of guns 0 to 9 to 999. Too few
    /// gems does nothing; success saves the flag and hides the button.
    /// </summary>
    public virtual  void GetPackage( int index ) {
        if ( haveFocus ) {
            if ( index == 0 ) { //59 gem
                if ( gem >= 59 ) {
                    for ( i = 0;i < 10;i++ ) {
                        PlayerPrefs.SetInt( "gunHave" + i, 1 );
                    }
                    PlayerPrefs.SetInt( "packageHave" + index, 1 );
                    gem -= 59;
                    RefleshMoney();
                    SavePerf();
                    packageHave[index] = PlayerPrefs.GetInt( "packageHave" + index );
                    buyPackageBut[index].active = false;
                }
            }
            if ( index == 1 ) { //59 gem
                if ( gem >= 59 ) {
                    for ( i = 0;i < 10;i++ ) {
                        if ( PlayerPrefs.GetInt( "gunHave" + i ) == 1 ) {
                            PlayerPrefs.SetInt( "gunUpgrade1Level" + i, 9 );
                            PlayerPrefs.SetInt( "gunUpgrade2Level" + i, 9 );
                        }
                    }
                    PlayerPrefs.SetInt( "packageHave" + index, 1 );
                    gem -= 59;
                    RefleshMoney();
                    SavePerf();
                    packageHave[index] = PlayerPrefs.GetInt( "packageHave" + index );
                    buyPackageBut[index].active = false;
                }

            }
            if ( index == 2 ) {
                if ( gem >= 99) {
                    for ( i = 0;i < 10;i++ ) {
                        PlayerPrefs.SetInt( "gunAmmo" + i, 999 );
                    }
                    PlayerPrefs.SetInt( "packageHave" + index, 1 );
                    gem -= 99;
                    RefleshMoney();
                    SavePerf();
                    packageHave[index] = PlayerPrefs.GetInt( "packageHave" + index );
                    buyPackageBut[index].active = false;
                }

            }
        }
    }

    /// <summary>
    /// Activates only page index of iapPageGroup and deactivates the rest; an out-of-range index
    /// leaves every page off.
    /// </summary>
    public virtual  void RefleshGunInfo( int index ) {
        iapButGroup.SetActiveRecursively( true );
        for ( int i = 0; i < iapPageGroup.Length;i++ ) {
            if ( i == index ) {
                iapPageGroup[i].SetActiveRecursively( true );
            } else {
                iapPageGroup[i].SetActiveRecursively( false );
            }
        }
        
        // Runs after the groups are activated, so buttons of owned packages stay hidden whatever
        // those activations turned on.
        for ( int i = 0; i < buyPackageBut.Length;i++ ) {
            if ( PlayerPrefs.GetInt( "packageHave" + i ) == 1 ) {
                buyPackageBut[i].active = false;
            }
        }
    }

    /// <summary>
    /// Hit test of touchpoint against the element's screen rect, which shares the pixel space of
    /// mouse and touch positions.
    /// </summary>
    public virtual  bool isingui( GUIElement guitransform ) {
        temprect = guitransform.GetScreenRect();
        return temprect.Contains( touchpoint );
    }

    public virtual  bool isinguirect( Rect guirect ) {
        return guirect.Contains( touchpoint );
    }

    //NEW

    public virtual  Vector3 isinguiwithpos( GUIElement guitransform ) {
        // Returns the offset from touchpoint to the rect centre, or zero when outside; a hit
        // exactly at the centre also returns zero.
        temprect = guitransform.GetScreenRect();
        if ( !temprect.Contains( touchpoint ) ) {
            return Vector3.zero;
        }
        return new Vector3( temprect.x + temprect.width / 2 - touchpoint.x, temprect.y + temprect.height / 2 - touchpoint.y, 0 );
    }

    public virtual  Vector3 isinguirectwithpos( Rect guirect ) {
        if ( !guirect.Contains( touchpoint ) ) {
            return Vector3.zero;
        }
        return new Vector3( guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0 );
    }

    public virtual  Vector3 inguipos( Rect guirect ) { //Doesn't check contains
        return new Vector3( guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0 );
    }

    /// <summary>
    /// Starts the store purchase through Billing.Buy, passing this game object and the product id.
    /// </summary>
    public virtual  void sendIapMessage( string itemName ) {
        Billing.Buy( gameObject, itemName );
    }

    public virtual void OnApplicationFocus() {
        haveFocus = true;
    }

   public virtual IEnumerator WaitAndPrint(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
    }
    
    /// <summary>
    /// Each pause notification with no purchase in flight flips inGame, tracking leaving and
    /// returning; during a purchase inGame is kept. The coroutine only logs the time a second
    /// later.
    /// </summary>
    public virtual void OnApplicationPause() {
    	StartCoroutine(WaitAndPrint(1.0f));
        haveFocus = true;
        if(inGame && !isChangeActivity){
            Debug.Log("Pause"+"inGame"+inGame+"changeActivity"+isChangeActivity+"弹出游戏");
            inGame = false;
        } else if ( !inGame && !isChangeActivity ) {
            Debug.Log("Pause"+"inGame"+inGame+"changeActivity"+isChangeActivity+"回到游戏");
            inGame = true;
        }
    }


}
