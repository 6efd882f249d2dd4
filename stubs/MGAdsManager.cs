// Stand-in for the ad service: every placement counts as loaded, and an ad that is shown has run
// at once, as OnAdDisplayed tells.
using System;
using UnityEngine;

public class MGAdsManager {
	public static event Action OnAdDisplayed;

	private static MGAdsManager _instance;

	public static MGAdsManager getInstance() {
		if (_instance == null) {
			_instance = new MGAdsManager();
		}
		return _instance;
	}

	public bool isCached(string placement) {
		return true;
	}

	public void ShowAd(string placement) {
		Debug.Log("ad: " + placement);
		if (OnAdDisplayed != null) {
			OnAdDisplayed();
		}
	}
}
