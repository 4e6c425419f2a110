// A plain stand-in for the sign-in service (Game Center) behind UnityEngine.Social: no user is signed in, so every call answers false and is only logged.
namespace UnityEngine {
	public static class Social {
		public static void ShowLeaderboardUI() {
			Debug.Log("Social.ShowLeaderboardUI: no user signed in");
		}

		public static void ShowAchievementsUI() {
			Debug.Log("Social.ShowAchievementsUI: no user signed in");
		}

		public static void ReportScore(long score, string board, System.Action<bool> callback) {
			Debug.Log("Social.ReportScore " + board + " " + score + ": no user signed in");
			if (callback != null) callback(false);
		}

		public static void ReportProgress(string id, double progress, System.Action<bool> callback) {
			Debug.Log("Social.ReportProgress " + id + " " + progress + ": no user signed in");
			if (callback != null) callback(false);
		}
	}
}
