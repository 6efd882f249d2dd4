using UnityEngine;

/// <summary>
/// The rating popup: opens the store page, or hides to ask later.
/// </summary>
public class ItunesRatePopup : MonoBehaviour {

	public string url;

	public void GoToRate() {
		Application.OpenURL(url);
		PlayerPrefs.SetInt("rated", 1);
		Later();
	}

	public void Later() {
		NGUITools.SetActive(gameObject, false);
	}
}
