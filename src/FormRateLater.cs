/*
 * Forwards a click to the assigned FormPopup's Later method.
 */
using UnityEngine;

public class FormRateLater : MonoBehaviour {

	public FormPopup popup;
	
    void OnClick() {
        popup.Later();
    }

	
}
