/*
 * Decides whether a difficulty button may be played, sends locked modes to purchase, and shows or
 * hides the lock art for the mode. OnClick checks PlayerPrefs unlock keys, which are global or
 * tied to the current truck, then plays an ad unless the "access" key exists and switches to
 * career through gotoSelectedDifficulty. checkBackgrounds is run on Start, after every selection
 * and after unlockMode. It can also reset the shared Levels difficulty and refill the levels
 * panel. The levels panel's LevelSelection children are indexed by their 1-based levelNumber.
 */
using System.Collections.Generic;
using UnityEngine;

public class DifficultySelection : CustomDifficultySelection
{
	/// <summary>
	/// Lock overlays, shown while the mode is locked and hidden once it is unlocked.
	/// </summary>
	public GameObject[] backgrounds;

	/// <summary>
	/// Content shown only when the mode is unlocked, the inverse of backgrounds.
	/// </summary>
	public GameObject[] visibleItems;

	public LevelsPanel levelsPanel;

	/// <summary>
	/// Optional label object; when set, it receives the "unlocked/8" text.
	/// </summary>
	public GameObject levelsCount;

	public virtual void OnClick()
	{
		// A locked mode starts a purchase and returns, so no ad is shown and no mode change
		// happens.
		if (base.difficulty == Levels.Difficulty.CRASH_SAFE && !PlayerPrefs.HasKey("crash_safe_mode_unlocked"))
		{
			CustomPaymentSystem.buyItem("crash_safe_mode_unlock", base.gameObject);
			return;
		}
		if (base.difficulty == Levels.Difficulty.KIDS && !PlayerPrefs.HasKey("kids_mode_unlocked"))
		{
			CustomPaymentSystem.buyItem("kids_mode_unlock", base.gameObject);
			return;
		}
		// Extreme counts as unlocked if the global key exists or the key for the current truck
		// exists. The per-truck key spellings differ (truck1_ versus truck_2_) and must match the
		// strings in checkBackgrounds.
		if (base.difficulty == Levels.Difficulty.EXTREME && !PlayerPrefs.HasKey("extreme_mode_unlocked") && (Levels.getTruck() != Levels.TruckTypes.TRUCK_1 || !PlayerPrefs.HasKey("truck1_extreme_unlocked")) && (Levels.getTruck() != Levels.TruckTypes.TRUCK_2 || !PlayerPrefs.HasKey("truck_2_extreme_unlocked")) && (Levels.getTruck() != Levels.TruckTypes.TRUCK_3 || !PlayerPrefs.HasKey("truck3_extreme_unlocked")))
		{
			CustomPaymentSystem.buyItem("extreme_mode_unlock", base.gameObject);
			return;
		}
		// Racing uses the same test as extreme with its own keys, including
		// "truck_3_racing_unlocked" for the third truck.
		if (base.difficulty == Levels.Difficulty.RACING && !PlayerPrefs.HasKey("racing_mode_unlocked") && (Levels.getTruck() != Levels.TruckTypes.TRUCK_1 || !PlayerPrefs.HasKey("truck1_racing_unlocked")) && (Levels.getTruck() != Levels.TruckTypes.TRUCK_2 || !PlayerPrefs.HasKey("truck_2_racing_unlocked")) && (Levels.getTruck() != Levels.TruckTypes.TRUCK_3 || !PlayerPrefs.HasKey("truck_3_racing_unlocked")))
		{
			CustomPaymentSystem.buyItem("racing_mode_unlock", base.gameObject);
			return;
		}
		if (!PlayerPrefs.HasKey("access"))
		{
			// The ad is skipped whenever the "access" key exists, whatever its value.
			MGAdsManager.getInstance().ShowAd("selectmode");
		}
		Levels.setMode(Levels.Mods.CAREER);
		this.gotoSelectedDifficulty();
	}

	public void Start()
	{
		this.checkBackgrounds();
	}

	public override void gotoSelectedDifficulty()
	{
		// checkBackgrounds may set the shared difficulty to RACING or NORMAL for a locked mode, so
		// setDifficulty must run after it to restore this button's difficulty.
		this.checkBackgrounds();
		Levels.setDifficulty(base.difficulty);
		if (Levels.getMode() == Levels.Mods.CAREER)
		{
			this.levelsPanel.UpdateLevels();
			// Levels are rebuilt for the current weather type and truck before being read back.
			// Each LevelSelection takes the entry at levelNumber - 1, so the list needs at least
			// as many entries as the highest levelNumber.
			Levels.init(Levels.getLevelType(), Levels.getTruck(), base.difficulty);
			List<Levels.Level> levels = Levels.getLevels();
			foreach (LevelSelection levelSelection in this.levelsPanel.GetComponentsInChildren<LevelSelection>())
			{
				levelSelection.setLevel(levels[levelSelection.levelNumber - 1]);
			}
		}
		else
		{
			// Any mode other than career skips the levels panel and loads the pre-game scene.
			Application.LoadLevel("preGame");
		}
	}

	public void checkBackgrounds()
	{
		// Counts the unlocked entries shown in the panel when a locked mode falls back to a lower
		// difficulty.
		int unlockedCount = 0;
		switch (base.difficulty)
		{
		// Crash-safe and kids only change visibility when they are unlocked; when locked, the
		// objects keep whatever state they already had.
		case Levels.Difficulty.CRASH_SAFE:
			if (PlayerPrefs.HasKey("crash_safe_mode_unlocked"))
			{
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, true);
				}
			}
			break;
		case Levels.Difficulty.KIDS:
			if (PlayerPrefs.HasKey("kids_mode_unlocked"))
			{
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, true);
				}
			}
			break;
		case Levels.Difficulty.EXTREME:
			if (PlayerPrefs.HasKey("extreme_mode_unlocked") || (Levels.getTruck() == Levels.TruckTypes.TRUCK_1 && PlayerPrefs.HasKey("truck1_extreme_unlocked")) || (Levels.getTruck() == Levels.TruckTypes.TRUCK_2 && PlayerPrefs.HasKey("truck_2_extreme_unlocked")) || (Levels.getTruck() == Levels.TruckTypes.TRUCK_3 && PlayerPrefs.HasKey("truck3_extreme_unlocked")))
			{
				Debug.Log("insideextreme" + Levels.getTruck());
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, true);
				}
			}
			else
			{
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, true);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, false);
				}
				// While extreme is locked, the panel is filled with RACING levels instead, and
				// that difficulty becomes the shared one.
				Levels.setDifficulty(Levels.Difficulty.RACING);
				this.levelsPanel.UpdateLevels();
				Levels.init(Levels.getLevelType(), Levels.getTruck(), Levels.Difficulty.RACING);
				List<Levels.Level> levels = Levels.getLevels();
				foreach (LevelSelection levelSelection in this.levelsPanel.GetComponentsInChildren<LevelSelection>())
				{
					levelSelection.setLevel(levels[levelSelection.levelNumber - 1]);
					if (levels[levelSelection.levelNumber - 1].Unlocked)
					{
						unlockedCount++;
					}
				}
				if (this.levelsCount != null)
				{
					// One is subtracted from the count. For example, with 5 of 8 levels unlocked
					// the label reads "4/8".
					this.levelsCount.GetComponent<UILabel>().text = unlockedCount - 1 + "/8";
				}
			}
			break;
		case Levels.Difficulty.RACING:
			if (PlayerPrefs.HasKey("racing_mode_unlocked") || (Levels.getTruck() == Levels.TruckTypes.TRUCK_1 && PlayerPrefs.HasKey("truck1_racing_unlocked")) || (Levels.getTruck() == Levels.TruckTypes.TRUCK_2 && PlayerPrefs.HasKey("truck_2_racing_unlocked")) || (Levels.getTruck() == Levels.TruckTypes.TRUCK_3 && PlayerPrefs.HasKey("truck_3_racing_unlocked")))
			{
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, true);
				}
			}
			else
			{
				foreach (GameObject background in this.backgrounds)
				{
					NGUITools.SetActive(background, true);
				}
				foreach (GameObject item in this.visibleItems)
				{
					NGUITools.SetActive(item, false);
				}
				// While racing is locked, the panel falls back to NORMAL levels in the same way
				// extreme falls back to racing.
				Levels.setDifficulty(Levels.Difficulty.NORMAL);
				this.levelsPanel.UpdateLevels();
				Levels.init(Levels.getLevelType(), Levels.getTruck(), Levels.Difficulty.NORMAL);
				List<Levels.Level> levels = Levels.getLevels();
				foreach (LevelSelection levelSelection in this.levelsPanel.GetComponentsInChildren<LevelSelection>())
				{
					levelSelection.setLevel(levels[levelSelection.levelNumber - 1]);
					if (levels[levelSelection.levelNumber - 1].Unlocked)
					{
						unlockedCount++;
					}
				}
				if (this.levelsCount != null)
				{
					this.levelsCount.GetComponent<UILabel>().text = unlockedCount - 1 + "/8";
				}
			}
			break;
		}
	}

	/// <summary>
	/// Writes only the global unlock key for this difficulty; the per-truck keys are left alone.
	/// Difficulties other than the four listed only trigger the refresh.
	/// </summary>
	public override void unlockMode()
	{
		switch (base.difficulty)
		{
		case Levels.Difficulty.CRASH_SAFE:
			PlayerPrefs.SetInt("crash_safe_mode_unlocked", 1);
			break;
		case Levels.Difficulty.KIDS:
			PlayerPrefs.SetInt("kids_mode_unlocked", 1);
			break;
		case Levels.Difficulty.EXTREME:
			PlayerPrefs.SetInt("extreme_mode_unlocked", 1);
			break;
		case Levels.Difficulty.RACING:
			PlayerPrefs.SetInt("racing_mode_unlocked", 1);
			break;
		}
		// Refreshing right away swaps the lock art without needing another click.
		this.checkBackgrounds();
	}
}
