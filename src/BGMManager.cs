/*
 * Survives scene loads and starts or stops one assigned background audio source when asked.
 */
using UnityEngine;

[System.Serializable]
public class BGMManager : MonoBehaviour {

    public AudioSource myBGM;

    // Use this for initialization
    void Start () {
        DontDestroyOnLoad( gameObject );
    }

    public void EnableMusic( bool isenable ) {
        if ( isenable ) {
            myBGM.Play();
        } else {
            myBGM.Stop();
        }
    }
}
