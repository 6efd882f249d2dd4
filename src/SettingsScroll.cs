/*
 * Links a scrollbar to the music volume, the sound volume or the control sensitivity, using
 * barSize as the value. Start loads the stored value into the bar and hooks drag end to OnChange.
 * Dragging, the step buttons and save all write barSize back through updateValues.
 */
using UnityEngine;

public class SettingsScroll : CustomSettingsScroll
{
	/// <summary>
	/// Amount added or removed per up or down press, on the same scale as barSize.
	/// </summary>
	public float stepValue = 0.01f;

	public override void Start()
	{
		scroll = base.gameObject.GetComponent<UIScrollBar>();
		// Values are saved only when a drag finishes, not while the bar moves.
		scroll.onDragFinished += OnChange;
		switch (type)
		{
		case ScrollType.MUSIC:
			scroll.barSize = SoundManager.getInstance().GetMusicValue();
			break;
		case ScrollType.SOUND:
			scroll.barSize = SoundManager.getInstance().GetSoundValue();
			break;
		case ScrollType.SENSIVITY:
			scroll.barSize = Controllers.getSensitivity();
			break;
		}
	}

	public override void OnChange()
	{
		updateValues();
	}

	public void up()
	{
		// The bound is checked before adding, so the step is skipped only once the bar has reached
		// 1.
		if (scroll.barSize < 1f)
		{
			scroll.barSize += stepValue;
			OnChange();
		}
	}

	public void down()
	{
		if (scroll.barSize > 0f)
		{
			scroll.barSize -= stepValue;
			OnChange();
		}
	}

	public void save()
	{
		updateValues();
	}

	/// <summary>
	/// The scroll type picks the single setting that receives the current barSize.
	/// </summary>
	private void updateValues()

	{

		switch (this.type)

		{

		case CustomSettingsScroll.ScrollType.MUSIC:

			SoundManager.getInstance().SetMusicValue(this.scroll.barSize);

			break;

		case CustomSettingsScroll.ScrollType.SOUND:

			SoundManager.getInstance().SetSoundValue(this.scroll.barSize);

			break;

		case CustomSettingsScroll.ScrollType.SENSIVITY:

			Controllers.setSensitivity(this.scroll.barSize);

			break;

		}

	}
}
