/*
 * Forwards a click to the assigned ItunesRatePopup's Later method.
 */
using UnityEngine;

public class ItunesRateLater : MonoBehaviour {

	public ItunesRatePopup popup;
	
    void OnClick() {
        popup.Later();
    }

}
