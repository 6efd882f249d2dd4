using UnityEngine;

/// <summary>
/// Asks for a rating at every third win until the player has rated.
/// </summary>
public class Rate : MonoBehaviour {

	public GameObject popup;

	private static Rate _instance;

	public static Rate getInstance() {
		if (_instance == null && GameObject.Find("Rate") != null) {
			_instance = GameObject.Find("Rate").GetComponent<Rate>();
		}

		return _instance;
	}

	public void checkRate() {
		if (PlayerPrefs.HasKey("rated")) {
			return;
		}
		int wins = PlayerPrefs.GetInt("rate_wins") + 1;
		PlayerPrefs.SetInt("rate_wins", wins);
		if (wins % 3 == 0) {
			NGUITools.SetActive(popup, true);
		}
	}
}
