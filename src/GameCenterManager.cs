using UnityEngine;

[System.Serializable]
public class GameCenterManager : MonoBehaviour {

    public static GameCenterManager fuckme;
    /// <summary>
    /// Start this instance.
    /// </summary>
    // Use this for initialization
    void Start() {
        fuckme = this;
    }

    public static void ShowLeaderBoard() {
    }

    public static void ShowAchievements() {
    }

    public static void ReportScore( int score, string id ) {
    }

    public static void ReportAchivement( string name, float rate ) {
    }
}
