/*
 * Styles a GUIText at Start for the current language: when haveMutilLang is set it picks font,
 * material and 0.6-scaled size by GlobalData.langType, and optionally the text too; the chosen
 * color is always applied.
 */
using UnityEngine;

[System.Serializable]
public class TextControler : MonoBehaviour {

    public Transform myTF;
    public GUIText myText;

    public Color color;
    public bool haveMutilLang;

    public bool useSingleText;
    public bool justChangeTheStupidText;

    //----------multilang data------------
    public Font[] fonts;
    public Material[] fontsMat;
    public Vector3[] fontsSize;
    public string[] fontsText;

    // Use this for initialization
    void Start() {
        if ( haveMutilLang ) {
            myText.font = fonts[GlobalData.langType];

            myText.material = fontsMat[GlobalData.langType];
            myTF.localScale = fontsSize[GlobalData.langType] * 0.6f;
            if ( useSingleText ) {
                myText.text = fontsText[GlobalData.langType];
            }
        }
        myText.material.color = color;

        // Sets the language's text even when haveMutilLang is off.
        if ( justChangeTheStupidText ) {
            myText.text = fontsText[GlobalData.langType];
        }
    }
}
