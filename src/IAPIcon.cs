/*
 * Scrubs a paused IapIconScroll animation by IAPManager.iconpos relative to this icon's index: an
 * offset of -2.5 to 2.5 maps to 0 to 1 of the clip, clamped to 0.01–0.99; iconpos 1 with myindex 0
 * gives 0.7.
 */
using UnityEngine;

[System.Serializable]
public class IAPIcon : MonoBehaviour {

    public AnimationState myAnimState;

    public int myindex;

    public static float foo;
    // Use this for initialization
    void Start () {
        myAnimState = this.animation[ "IapIconScroll" ];
        myAnimState.speed = 0;
    }

    // Update is called once per frame
    void Update () {
        foo = IAPManager.iconpos - myindex;
        foo /= 5;
        foo += 0.5f;
        if ( foo < 0.01f ) {
            foo = 0.01f;
        } else if ( foo > 0.99f ) {
            foo = 0.99f;
        }
        myAnimState.time = myAnimState.length * foo;
    }
}
