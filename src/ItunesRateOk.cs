/*
 * Forwards a click to the assigned ItunesRatePopup's GoToRate method.
 */
using UnityEngine;

public class ItunesRateOk : MonoBehaviour {

	public ItunesRatePopup popup;
	
    void OnClick() {

       popup.GoToRate();

    }

}
