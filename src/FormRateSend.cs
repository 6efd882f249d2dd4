/*
 * Forwards a click to the assigned FormPopup's Send method.
 */
using UnityEngine;

public class FormRateSend : MonoBehaviour {

	public FormPopup popup;
	
    void OnClick() {

       popup.Send();

    }

	
}
