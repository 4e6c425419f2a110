/*
 * Keeps two-entry arrays of review title and text, and on start sets
 * GlobalData.alreadyAskForReview to true if it is not already set.
 */
using UnityEngine;

[System.Serializable]
public class AskForReview : MonoBehaviour {
	public string[] reviewTitle = new string[]{"Do you like this game?", "你喜欢这个游戏吗？"};
	public string[] reviewText = new string[]{"Please review the game if you do!", "如果喜欢，请为我们5星评价，这是对我们最大的支持！"};
	
	public virtual void Start(){
		if(!GlobalData.alreadyAskForReview){
			GlobalData.alreadyAskForReview = true;
		}
	}
}
