/*
 * Scene-surviving audio hub: Awake registers itself as SoundManager.instance and
 * GlobalData.sound2D, reads the enableSound and enableMusic preferences, which default to on, and
 * starts music track 5 if music is enabled. Play and PlayMusic respect those flags.
 */
using UnityEngine;

[System.Serializable]
public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    public AudioSource[] mySounds; // bulletsound, enemyAttack,playerAttack
    public AudioSource[] exploSounds;
    public AudioSource[] musics;

    public int curMusic;

    public void Awake() {
        instance = this;

        GlobalData.sound2D = this;
        DontDestroyOnLoad( gameObject );
        if ( PlayerPrefs.GetInt( "enableSound", 1 ) != 0 ) GlobalData.enableSound = true;
        else GlobalData.enableSound = false;

        if ( PlayerPrefs.GetInt( "enableMusic", 1 ) != 0 ) {
            GlobalData.enableMusic = true;
            PlayMusic( 5 );
        } else GlobalData.enableMusic = false;
    }

    public void Play( int index ) {
        if ( GlobalData.enableSound ) {
            // Index 2 plays a random explosion clip instead of mySounds[2].
            if ( index == 2 ) {
                exploSounds[Random.Range( 0,exploSounds.Length )].Play();
            } else {
                mySounds[index].Play();
            }
        }
    }

    public void PlayMusic( int index ) {
        if ( GlobalData.enableMusic ) {
            // A curMusic of -1 means no track is playing; requesting the track already in curMusic
            // does nothing.
            if ( index != curMusic ) {
                if ( curMusic != -1 ) musics[curMusic].Stop();
                musics[index].Play();
                curMusic = index;
            }
        }
    }

    public void StopMusic() {
        if ( curMusic != -1 )
            musics[curMusic].Stop();
        curMusic = -1;
    }
}
