/*
 * Runs an options screen with sound, music, language and exit buttons. On desktop, Update turns
 * mouse input into a touch point and phase; on Android or iPhone it does this for each active
 * touch. It passes each one to dealcontrol, which acts only when a press begins inside a button's
 * screen rect. refleshBut picks the button textures from GlobalData's flags and language index,
 * and OnDestroy writes those values to PlayerPrefs. The hit tests read the touch point most
 * recently stored by Update.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; Start resets it to 0.
    /// </summary>
    [NonSerialized]
    public static int controlphase;
    /// <summary>
    /// True when not on Android or iPhone; there, the left mouse button stands in for a single
    /// touch.
    /// </summary>
    public bool notonmob;
    public Vector2 touchpoint;
    public Vector2 lasttouchpoint;
    public TouchPhase touchphase;
    public int lasttouchcount;
    public bool didntmove;
    public bool lasttouchongui;
    /// <summary>
    /// 1 for Began, 2 for Moved or Stationary, 3 for Ended, 0 otherwise; only 1 makes a button
    /// react.
    /// </summary>
    public int touchphasetoint;
    public GUITexture butLanguage;
    public GUITexture butSound;
    public GUITexture butMusic;
    public GUITexture butexit;
    /// <summary>
    /// These arrays are indexed by GlobalData.langType, so each needs an entry for every index in
    /// use, including 0 and 1 from the language button.
    /// </summary>
    public Texture[] picLanguage;
    public Texture[] picDisable;
    public Texture[] picEnable;
    public int i;
    public float foo;
    public Rect temprect;
    /// <summary>
    /// OnApplicationPause flips this only while isChangeActivity is false.
    /// </summary>
    public bool inGame = true;
    public bool isChangeActivity;
    public virtual void Start()
    {
        OptionManager.controlphase = 0;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            this.notonmob = false;
        else
            this.notonmob = true;
        // Sets the buttons' first textures from the current GlobalData settings.
        this.refleshBut();
    }
    public virtual void Update()
    {
        if (this.notonmob)
        {
            this.touchpoint = Input.mousePosition;
            // Canceled here means no mouse event this frame, and such frames skip dealcontrol.
            this.touchphase = TouchPhase.Canceled;
            if (Input.GetMouseButton(0))
                if (this.touchpoint == this.lasttouchpoint)
                    this.touchphase = TouchPhase.Stationary;
                else
                    this.touchphase = TouchPhase.Moved;
            // These checks come after the held-button test, so on a press or release frame Began
            // or Ended replaces Stationary or Moved.
            if (Input.GetMouseButtonDown(0))
                this.touchphase = TouchPhase.Began;
            if (Input.GetMouseButtonUp(0))
                this.touchphase = TouchPhase.Ended;
            if (this.touchphase != TouchPhase.Canceled)
                this.dealcontrol();
            // This is stored every frame, pressed or not, so the Stationary test always compares
            // against the previous frame.
            this.lasttouchpoint = this.touchpoint;
        }
        else if (Input.touchCount > 0)
        {
            // Each touch goes in turn through the shared touchpoint and touchphase fields, so two
            // touches that begin on buttons in one frame both act.
            for (this.i = 0; this.i < Input.touches.Length; this.i++)
            {
                this.touchpoint = Input.touches[this.i].position;
                this.touchphase = Input.touches[this.i].phase;
                this.dealcontrol();
            }
        }
    }
    public virtual void OnDestroy()
    {
        // Flags are saved as 1 or 0, because PlayerPrefs has no bool setter.
        if (GlobalData.enableSound == true)
            PlayerPrefs.SetInt("enableSound", 1);
        else
            PlayerPrefs.SetInt("enableSound", 0);
        if (GlobalData.enableMusic == true)
            PlayerPrefs.SetInt("enableMusic", 1);
        else
            PlayerPrefs.SetInt("enableMusic", 0);
        PlayerPrefs.SetInt("langType", GlobalData.langType);
    }
    public virtual void dealcontrol()
    {
        this.touchphasetoint = 0;
        if (this.touchphase == TouchPhase.Began)
            this.touchphasetoint = 1;
        else
        {
            if (this.touchphase == TouchPhase.Moved || this.touchphase == TouchPhase.Stationary)
                this.touchphasetoint = 2;
            else if (this.touchphase == TouchPhase.Ended)
                this.touchphasetoint = 3;
        }
        // At most one button reacts to a touch. The checks run in the order sound, music,
        // language, exit.
        if (this.touchphasetoint == 1)
            if (this.isingui(this.butSound))
            {
                // Sound is flipped here directly, while music is changed through
                // GlobalData.EnableMusic.
                GlobalData.enableSound = !GlobalData.enableSound;
                this.refleshBut();
                GlobalData.Play2DSound(0);
            }
            else if (this.isingui(this.butMusic))
            {
                if (GlobalData.enableMusic == true)
                    GlobalData.EnableMusic(false);
                else
                    GlobalData.EnableMusic(true);
                this.refleshBut();
                GlobalData.Play2DSound(0);
            }
            else if (this.isingui(this.butLanguage))
            {
                // Any value other than 0 becomes 0, and 0 becomes 1.
                if (GlobalData.langType != 0)
                    GlobalData.langType = 0;
                else
                    GlobalData.langType = 1;
                // Reloads the current scene while GlobalData holds the new langType.
                Application.LoadLevel(Application.loadedLevel);
                GlobalData.Play2DSound(0);
            }
            else if (this.isingui(this.butexit))
            {
                Application.LoadLevel("menu");
                GlobalData.Play2DSound(0);
            }
    }
    /// <summary>
    /// Waits waitTime seconds of scaled game time, then logs Time.time.
    /// </summary>
    public virtual System.Collections.IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
    }
    public virtual void OnApplicationPause()
    {
        // Runs as a separate coroutine, so the state changes below happen before it logs.
        this.StartCoroutine(this.WaitAndPrint(1f));
        // While isChangeActivity is false, each call flips inGame from true to false or from false
        // to true; otherwise nothing changes.
        if (this.inGame == true && this.isChangeActivity == false)
        {
            Debug.Log("Pause" + "inGame" + this.inGame + "changeActivity" + this.isChangeActivity + "弹出游戏");
            this.inGame = false;
        }
        else if (this.inGame == false && this.isChangeActivity == false)
        {
            Debug.Log("Pause" + "inGame" + this.inGame + "changeActivity" + this.isChangeActivity + "回到游戏");
            this.inGame = true;
        }
    }
    public virtual void refleshBut()
    {
        // Both toggle buttons use the same enable and disable textures, chosen by language index.
        if (GlobalData.enableSound == true)
            this.butSound.texture = this.picEnable[GlobalData.langType];
        else
            this.butSound.texture = this.picDisable[GlobalData.langType];
        if (GlobalData.enableMusic == true)
            this.butMusic.texture = this.picEnable[GlobalData.langType];
        else
            this.butMusic.texture = this.picDisable[GlobalData.langType];
        this.butLanguage.texture = this.picLanguage[GlobalData.langType];
    }
    /// <summary>
    /// Tests the stored touchpoint against the element's screen rect, and leaves that rect in
    /// temprect.
    /// </summary>
    public virtual bool isingui(GUIElement guitransform)
    {
        this.temprect = guitransform.GetScreenRect();
        return this.temprect.Contains(this.touchpoint);
    }
    public virtual bool isinguirect(Rect guirect)
    {
        return guirect.Contains(this.touchpoint);
    }
    /// <summary>
    /// Returns the offset from the touch to the rect's centre, or zero outside it. For example, x
    /// 100, width 50 and touch x 110 give 100+25-110 = 15. A touch exactly at the centre also gives
    /// zero.
    /// </summary>
    public virtual Vector3 isinguiwithpos(GUIElement guitransform)
    {
        this.temprect = guitransform.GetScreenRect();
        if (!this.temprect.Contains(this.touchpoint))
            return Vector3.zero;
        else
            return new Vector3(this.temprect.x + this.temprect.width / 2 - this.touchpoint.x, this.temprect.y + this.temprect.height / 2 - this.touchpoint.y, 0);
    }
    /// <summary>
    /// Gives the same offset as isinguiwithpos, but for a given Rect.
    /// </summary>
    public virtual Vector3 isinguirectwithpos(Rect guirect)
    {
        if (!guirect.Contains(this.touchpoint))
            return Vector3.zero;
        else
            return new Vector3(guirect.x + guirect.width / 2 - this.touchpoint.x, guirect.y + guirect.height / 2 - this.touchpoint.y, 0);
    }
    /// <summary>
    /// Gives the same offset without the containment check, so touches outside the rect also get a
    /// value.
    /// </summary>
    public virtual Vector3 inguipos(Rect guirect)
    {
        return new Vector3(guirect.x + guirect.width / 2 - this.touchpoint.x, guirect.y + guirect.height / 2 - this.touchpoint.y, 0);
    }
}
