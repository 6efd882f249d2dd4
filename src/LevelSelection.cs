/*
 * Shows one level button from a Levels.Level: its number inside a group of 8, its three badges,
 * and a gold, normal or locked background. It also sets isLocked, and it forces the first level of
 * each group to be unlocked on the level object passed in.
 */
using UnityEngine;

public class LevelSelection : CustomLevelSelection
{
	public override void setLevel(Levels.Level level)
	{
		lvl = level;
		// Numbers wrap every 8, with multiples of 8 shown as 8. For example, level 9 gives 1,
		// level 16 gives 0, which becomes 8.
		int numberInGroup = level.Number % 8;
		if (numberInGroup == 0)
		{
			numberInGroup = 8;
		}
		label.text = "#" + numberInGroup.ToString();
		if (numberInGroup == 1)
		{
			// This writes into the shared Level object, so callers that count Unlocked after
			// calling setLevel also count the first level of each group.
			level.Unlocked = true;
		}
		if (level.Unlocked)
		{
			if (level.CleanBadge)
			{
				NGUITools.SetActive(cleanBadge, true);
			}
			else
			{
				NGUITools.SetActive(cleanBadge, false);
			}
			if (level.ParkingBadge)
			{
				NGUITools.SetActive(parkingBadge, true);
			}
			else
			{
				NGUITools.SetActive(parkingBadge, false);
			}
			if (level.SpeedBadge)
			{
				NGUITools.SetActive(speedBadge, true);
			}
			else
			{
				NGUITools.SetActive(speedBadge, false);
			}
			// Gold is shown only when all three badges are earned.
			if (level.CleanBadge && level.ParkingBadge && level.SpeedBadge)
			{
				NGUITools.SetActive(background, false);
				NGUITools.SetActive(backgroundGold, true);
				NGUITools.SetActive(backgroundLocked, false);
				NGUITools.SetActive(lockSprite, false);
				label.text = "#" + numberInGroup.ToString();
			}
			else
			{
				NGUITools.SetActive(background, true);
				NGUITools.SetActive(backgroundGold, false);
				NGUITools.SetActive(backgroundLocked, false);
				NGUITools.SetActive(lockSprite, false);
				label.text = "#" + numberInGroup.ToString();
			}
			base.isLocked = false;
		}
		else
		{
			NGUITools.SetActive(background, false);
			NGUITools.SetActive(backgroundGold, false);
			NGUITools.SetActive(backgroundLocked, true);
			NGUITools.SetActive(lockSprite, true);
			label.text = "#" + numberInGroup.ToString();
			// Locked levels never show badges, even when the level data has them.
			NGUITools.SetActive(cleanBadge, false);
			NGUITools.SetActive(parkingBadge, false);
			NGUITools.SetActive(speedBadge, false);
			base.isLocked = true;
		}
	}
}
