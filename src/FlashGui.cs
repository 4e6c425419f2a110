/*
 * Blinks a GUI texture by bouncing its alpha between 0 and 0.5 with the time since the level
 * loaded.
 */
using UnityEngine;

[System.Serializable]
public class FlashGui : MonoBehaviour {

    public GUITexture myGUI;

    void Update() {
        float alpha = Mathf.PingPong( Time.timeSinceLevelLoad, 0.5f );
        Color tempColor = myGUI.color;
        tempColor.a = alpha;
        myGUI.color = tempColor;
    }
}
