/*
 * On click, plays an ad unless the "access" key exists, then refreshes the difficulty panel's
 * backgrounds.
 */
using UnityEngine;

public class TankPlay : MonoBehaviour
{
	public Difficulties panel;

	private void OnClick()
	{
		if (!PlayerPrefs.HasKey("access"))
		{
			MGAdsManager.getInstance().ShowAd("selectvehicle");
		}
		panel.updateBackgrounds();
	}
}
