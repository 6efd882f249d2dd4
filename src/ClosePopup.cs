/*
 * Hides the assigned popup GameObject through NGUI on click.
 */
using UnityEngine;

public class ClosePopup : MonoBehaviour {

	public GameObject popup;

    void OnClick() {
        NGUITools.SetActive(popup, false);
    }

}
