/*
 * Thin static wrappers over Unity's Social API that show leaderboard and achievement screens and
 * report scores and achievement progress, with no completion callbacks; Start stores the live
 * instance in a static field.
 */
using UnityEngine;

[System.Serializable]
public class GameCenterManager : MonoBehaviour {

    public static GameCenterManager instance;
    /// <summary>
    /// Start this instance.
    /// </summary>
    // Use this for initialization
    void Start() {
        instance = this;
    }

    public static void ShowLeaderBoard() {
        Social.ShowLeaderboardUI();
    }

    public static void ShowAchievements() {
        Social.ShowAchievementsUI();
    }

    public static void ReportScore( int score, string id ) {
        Social.ReportScore( score, id, null );
    }

    public static void ReportAchivement( string name, float rate ) {
        Social.ReportProgress( name, rate, null );
    }
}
