/*
 * Keeps its game object alive across scene loads and holds key strings set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ADManager : MonoBehaviour {

    public string trsKey;
    public string[] thisLevelADKey;

    void Awake() {
        DontDestroyOnLoad( transform.gameObject );
    }

    public void OnLevelWasLoaded( int level ) {

    }
}
