/*
 * Opens the skip panel when a "skip" ad is cached; otherwise it skips the level at once.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour
{
	public GameObject skipPanel;

	private void OnClick()
	{
		if (MGAdsManager.getInstance().isCached("skip"))
		{
			NGUITools.SetActive(skipPanel, true);
		}
		else
		{
			GameController.getInstance().skipLevel();
		}
	}
}
