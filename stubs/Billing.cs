// A plain billing stand-in for the store the game buys through: it answers unpaid, on the next frame as a
// store answers later, by sending the buyer "FailCallback". Only a test's own call to AnswerPaid(true) makes
// it answer paid, by sending "<product>Callback" with an empty string.
using UnityEngine;

public static class Billing {
	static bool paid;

	public static void AnswerPaid(bool answer) {
		paid = answer;
	}

	public static void Buy(GameObject buyer, string product) {
		bool answer = paid;
		Engine.NextFrame(() => {
			if (answer) {
				buyer.SendMessage(product + "Callback", "");
			} else {
				// FailCallback takes no parameter, so no value is sent with it.
				buyer.SendMessage("FailCallback", null);
			}
		});
	}
}
