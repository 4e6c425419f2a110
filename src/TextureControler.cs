/*
 * Swaps a GUI texture between normal and pressed images per language, holding the pressed image
 * for a countdown of frames. Start picks the language index from GlobalData.langType or
 * DefaultLang, and hides objects named Share or Service.
 */
using UnityEngine;

[System.Serializable]
public class TextureControler : MonoBehaviour {

    public GUITexture myTexture;

    //<< new mutil-lang structure
    public bool haveMutilLang;
    public int langIndex;
    public Texture[] unPushedTexture;
    public Texture[] pushedTexture;

    public int bePushedInfo;

    // Use this for initialization
    void Start() {
        myTexture = guiTexture;
        if ( haveMutilLang ) {
            langIndex = GlobalData.langType;
        } else {
            langIndex = GlobalData.DefaultLang;
            // When the per-language arrays are too short, both are rebuilt holding the current
            // texture at langIndex, so pressing shows no change; DefaultLang 1 with empty arrays
            // gives length 2.
            if ( unPushedTexture.Length <= langIndex ) {
                unPushedTexture = new Texture[langIndex + 1];
                pushedTexture = new Texture[langIndex + 1];
                unPushedTexture[langIndex] = myTexture.texture;
                pushedTexture[langIndex] = myTexture.texture;
            }
        }

        myTexture.texture = unPushedTexture[langIndex];

        if ( name.Equals( "Share" ) || name.Equals( "Service" ) ) {
            gameObject.SetActive( false );
        }
    }

    // Update is called once per frame
    void Update() {
        if ( bePushedInfo > 0 ) {
            bePushedInfo--;
            if ( bePushedInfo <= 0 ) { //end time
                myTexture.texture = unPushedTexture[langIndex];
            }
        }
    }

    public void BePushed() {
        if ( bePushedInfo <= 0 ) {
            myTexture.texture = pushedTexture[langIndex];
        }
        // Counts Update frames, so the pressed look lasts about two frames after the last call;
        // repeated calls extend it.
        bePushedInfo = 2;
    }

    public void BePushed( int lightTime ) {
        if ( bePushedInfo <= 0 ) { //start time
            myTexture.texture = pushedTexture[langIndex];
        }
        bePushedInfo = lightTime;
    }
}
