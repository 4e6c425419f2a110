using UnityEngine;

[System.Serializable]
public class DontDelete : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Makes the object survive every later scene load.
        DontDestroyOnLoad( gameObject );
    }
}
