/*
 * Shows a weather type's button as locked or unlocked based on its PlayerPrefs key. The same
 * overlays are set when the type is unlocked, and gotoSelectedLevels fills the levels panel for
 * that weather and opens it. Only RAIN and SNOW have unlock keys; other types leave their objects
 * as they are.
 */
using UnityEngine;

public class WeatherSelection : CustomWeatherSelection
{
	public override void Start()
	{
		switch (type)
		{
		// Unlocked hides all backgrounds and shows activeState; locked does the reverse.
		case Levels.LevelTypes.RAIN:
			if (PlayerPrefs.HasKey("rain_unlocked"))
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			else
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, true);
				}
				NGUITools.SetActive(inactiveState, true);
				NGUITools.SetActive(activeState, false);
			}
			break;
		case Levels.LevelTypes.SNOW:
			if (PlayerPrefs.HasKey("snow_unlocked"))
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			else
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, true);
				}
				NGUITools.SetActive(inactiveState, true);
				NGUITools.SetActive(activeState, false);
			}
			break;
		}
	}

	/// <summary>
	/// Writes the unlock key and sets the visuals in place, matching the unlocked branch of Start,
	/// so the button looks right without a restart.
	/// </summary>
	public void unlockLevels()
	{
		switch (type)
		{
		case Levels.LevelTypes.RAIN:
			PlayerPrefs.SetInt("rain_unlocked", 1);
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			break;
		case Levels.LevelTypes.SNOW:
			PlayerPrefs.SetInt("snow_unlocked", 1);
			{
				foreach (GameObject background in backgrounds)
				{
					NGUITools.SetActive(background, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			break;
		}
	}

	public override void gotoSelectedLevels()
	{
		unlockLevels();
		// The type is stored before Levels.init so that later code reading getLevelType sees this
		// weather.
		Levels.setLevelType(type);
		Levels.init(type, Levels.getTruck(), Levels.getDifficulty());
		System.Collections.Generic.List<Levels.Level> levels = Levels.getLevels();
		int counter = 0;
		// Unlike DifficultySelection, entries are assigned in child order rather than by
		// levelNumber. The list therefore needs at least as many entries as the panel has
		// LevelSelection children, and a "LevelsPanel" object must exist.
		foreach (LevelSelection levelSelection in GameObject.Find("LevelsPanel").GetComponentsInChildren<LevelSelection>())
		{
			levelSelection.setLevel(levels[counter]);
			counter++;
		}
		MenuController.getInstance().Show("LevelsPanel");
	}
}
