/*
 * Popup offering to skip a level either directly through buy, or by watching an ad through watch.
 * In the ad path, the skip happens in OnVideoFinished when the ad manager's OnAdDisplayed event
 * fires.
 */
using UnityEngine;

public class SkipPanel : MonoBehaviour
{
	public UILabel priceLabel;

	public void buy()
	{
		hidePopup();
		GameController.getInstance().skipLevel();
	}

	public void watch()
	{
		hidePopup();
		// Removing the handler before adding it keeps a single subscription even if watch runs
		// more than once.
		MGAdsManager.OnAdDisplayed -= OnVideoFinished;
		MGAdsManager.OnAdDisplayed += OnVideoFinished;
		priceLabel.text = CustomPaymentSystem.getItemPrice("skip_level");
		MGAdsManager.getInstance().ShowAd("skip");
	}

	public void showPopup()
	{
		NGUITools.SetActive(base.gameObject, true);
	}

	public void hidePopup()
	{
		NGUITools.SetActive(base.gameObject, false);
	}

	public void OnVideoFinished()
	{
		// Unsubscribing here means later ads shown elsewhere do not skip a level.
		MGAdsManager.OnAdDisplayed -= OnVideoFinished;
		GameController.getInstance().nextSkipedLevel();
	}
}
