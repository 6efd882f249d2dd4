/*
 * Moves a horizontally paged panel one page left or right with a spring animation. There are four
 * pages, at local x 0, -1300, -2600 and -3900, and y stays at 80.
 */
using UnityEngine;

public class ModeSlide : MonoBehaviour
{
	public GameObject panel;

	public bool rightArrow = true;

	private void OnClick()
	{
		if (this.rightArrow)
		{
			// The thresholds are 10 units short of each page, so a panel still settling near a
			// page counts as being on it. For example, a right click at x = -1300 is not above -10
			// but is above -2590, so the panel goes to -2600.
			if (panel.transform.localPosition.x > -10f)
			{
				SpringPanel.Begin(this.panel, new Vector3(-1300f, 80f, 0f), 10f);
			}
			else if (panel.transform.localPosition.x > -2590f)
			{
				SpringPanel.Begin(this.panel, new Vector3(-2600f, 80f, 0f), 10f);
			}
			else
			{
				// At the last page a right click targets -3900 again, so the panel stays put;
				// likewise a left click at x = 0 targets 0.
				SpringPanel.Begin(this.panel, new Vector3(-3900f, 80f, 0f), 10f);
			}
		}
		else if (panel.transform.localPosition.x < -3890f)
		{
			SpringPanel.Begin(this.panel, new Vector3(-2600f, 80f, 0f), 10f);
		}
		else if (panel.transform.localPosition.x < -2590f)
		{
			SpringPanel.Begin(this.panel, new Vector3(-1300f, 80f, 0f), 10f);
		}
		else
		{
			SpringPanel.Begin(this.panel, new Vector3(0f, 80f, 0f), 10f);
		}
	}
}
