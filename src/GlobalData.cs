/*
 * Holds process-wide static game state and settings that other scripts read and write, including
 * the current level, language, control type and the shared SoundManager. Awake loads language and
 * control settings from PlayerPrefs and seeds defaults for gun slot 4 without overwriting saved
 * values. Sound helpers route through sound2D, which SoundManager assigns in its own Awake.
 */
using UnityEngine;

[System.Serializable]
public class GlobalData : MonoBehaviour {
    public static bool enableSound;
    public static bool enableMusic;
    public static BGMManager bgmManager;

    public static int controlType;

    //player Data
    public static bool playerFacingLeft;

    //game Data
    public static bool isRandomLevel;
    public static int randomEnemyArrayIndex;
    public static float enemyHPModifer;
    public static float enemyAttackModifer;
    public static float enemySpeedModifer;
    public static bool randomGround;

    //------------------------Other static reference----------------------

    public static int langType;
    public static int localLangType;
    public static int DefaultLang;

    public static int curLevel;
    public static int curMode;
    public static int levelTextureType;

    public static SoundManager sound2D;

    public static bool alreadyAskForReview;
    public static bool fbfucked;
    public static int textureType;

    public static bool adwallOn;
    public static GUITexture adwallBut;
    public static float foo;

    void Awake() {
        ResetData();
        ResetGunData();
    }

    public static void ResetGunData() {
        if ( !PlayerPrefs.HasKey( "gunHave4" ) )
            PlayerPrefs.SetInt( "gunHave4", 1 );
        if ( !PlayerPrefs.HasKey( "gunAmmo4" ) )
            PlayerPrefs.SetInt( "gunAmmo4", -1 );
    }

    public static void ResetData() {
        langType = PlayerPrefs.GetInt( "langType", 1 );
        controlType = PlayerPrefs.GetInt( "controlType", 0 );
        // On iPhone the local language is forced to 1 whatever langType was saved; elsewhere it
        // mirrors langType.
        if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
            localLangType = 1;
        } else {
            localLangType = langType;
        }
    }

    public static void EnableMusic( bool isenable ) {
        if ( isenable ) {
            enableMusic = true;
            // Track 5 is the same one SoundManager starts in Awake; enableMusic is set before
            // PlayMusic because PlayMusic checks it.
            sound2D.PlayMusic( 5 );
        } else {
            enableMusic = false;
            sound2D.StopMusic();
        }
    }

    public static void Play2DSound( int index ) {
        // Skips silently when no SoundManager has registered yet.
        if ( sound2D != null )
            sound2D.Play( index );
    }

    // Indexes into SoundManager.mySounds, after 0 (click), 2 (explosions) and 3 (pickup).
    public class SoundEffect {
        public const int UPGRADE = 4;
        public const int UNAVAILABLE = 5;
    }
}
