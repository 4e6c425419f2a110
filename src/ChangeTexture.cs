/*
 * Picks one of three textures by the global level texture type; if that slot is flagged available,
 * the texture is applied and the component removes itself, otherwise the whole object is
 * deactivated.
 */
using UnityEngine;

[System.Serializable]
public class ChangeTexture : MonoBehaviour {
    public Renderer myRenderer;
    public Texture[] myTexture;
    public bool[] have;

    public ChangeTexture() {
        myTexture = new Texture[3];
        have = new bool[]{true,true,true};
    }

    // Use this for initialization
    void Start () {
        if ( have[GlobalData.levelTextureType] ) {
            myRenderer.material.mainTexture = myTexture[GlobalData.levelTextureType];
            DestroyObject( this );
        } else {
            gameObject.SetActiveRecursively( false );
        }
    }
}
