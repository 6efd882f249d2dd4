// Stand-in for the billing service: there is no store here, so every purchase answers unpaid and
// nothing is unlocked. Only a test's own call may set paid; then the item's reward message goes
// to the buyer's object.
using UnityEngine;

public class CustomPaymentSystem {
	internal static bool paid;

	public static void buyItem(string item, GameObject target) {
		Debug.Log("purchase: " + item + (paid ? " paid" : " unpaid"));
		if (paid && target != null) {
			target.SendMessage(reward(item));
		}
	}

	static string reward(string item) {
		switch (item) {
		case "unlock_rain_levels":
		case "unlock_snow_levels":
			return "gotoSelectedLevels";
		case "unlock_all_levels":
			return "unlockAllLevels";
		case "truck_2_unlock":
		case "truck_3_unlock":
			return "unlockTruck";
		case "skip_level":
			return "nextSkipedLevel";
		default:
			return "unlockMode";
		}
	}

	public static string getItemPrice(string item) {
		return "";
	}
}
