/*
 * Raises a GUI texture's alpha by fadeOutSpeed per second until it reaches 0.5; FadeOut activates
 * the object and resets alpha to zero so the rise starts over.
 */
using UnityEngine;

[System.Serializable]
public class GUITextureFadeOut : MonoBehaviour {

    public GUITexture myTexture;

    public float fadeOutSpeed;

    public GUITextureFadeOut() {
        fadeOutSpeed = 1;
    }

    // Update is called once per frame
    void Update() {
        if ( myTexture.color.a >= 0.5 ) {
        } else {
            Color myColor = myTexture.color;
            myColor.a += Time.deltaTime * fadeOutSpeed;
            myTexture.color = myColor;
        }
    }

    public void FadeOut() {
        gameObject.active = true;
        Color myColor = myTexture.color;
        myColor.a = 0;
        myTexture.color = myColor;
    }
}
