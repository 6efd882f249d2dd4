using UnityEngine;

public class WeatherSelection : CustomWeatherSelection
{
	/// <summary>
	/// RAIN and SNOW show as locked until their key is stored. Other weather types are left
	/// unchanged.
	/// </summary>
	public override void Start()
	{
		switch (type)
		{
		case Levels.LevelTypes.RAIN:
			if (PlayerPrefs.HasKey("rain_unlocked"))
			{
				GameObject[] array = backgrounds;
				foreach (GameObject gameObject in array)
				{
					NGUITools.SetActive(gameObject, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			else
			{
				GameObject[] array2 = backgrounds;
				foreach (GameObject gameObject2 in array2)
				{
					NGUITools.SetActive(gameObject2, true);
				}
				NGUITools.SetActive(inactiveState, true);
				NGUITools.SetActive(activeState, false);
			}
			break;
		case Levels.LevelTypes.SNOW:
			if (PlayerPrefs.HasKey("snow_unlocked"))
			{
				GameObject[] array3 = backgrounds;
				foreach (GameObject gameObject3 in array3)
				{
					NGUITools.SetActive(gameObject3, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			else
			{
				GameObject[] array4 = backgrounds;
				foreach (GameObject gameObject4 in array4)
				{
					NGUITools.SetActive(gameObject4, true);
				}
				NGUITools.SetActive(inactiveState, true);
				NGUITools.SetActive(activeState, false);
			}
			break;
		}
	}

	/// <summary>
	/// This is called from gotoSelectedLevels every time, so opening a weather's levels stores its
	/// unlock key for good.
	/// </summary>
	public void unlockLevels()
	{
		switch (type)
		{
		case Levels.LevelTypes.RAIN:
			PlayerPrefs.SetInt("rain_unlocked", 1);
			{
				GameObject[] array4 = backgrounds;
				foreach (GameObject gameObject3 in array4)
				{
					NGUITools.SetActive(gameObject3, false);
				}
				NGUITools.SetActive(inactiveState, false);
				NGUITools.SetActive(activeState, true);
			}
			break;
		case Levels.LevelTypes.SNOW:
			PlayerPrefs.SetInt("snow_unlocked", 1);
			{
				GameObject[] array2 = backgrounds;
				foreach (GameObject gameObject2 in array2)
				{
					NGUITools.SetActive(gameObject2, false);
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
		// Stored so that later getLevelType calls, such as the ones in DifficultySelection, use
		// this weather.
		Levels.setLevelType(type);
		Levels.init(type, Levels.getTruck(), Levels.getDifficulty());
		System.Collections.Generic.List<Levels.Level> levels = Levels.getLevels();
		// GameObject.Find only finds active objects, so this needs an active object named
		// "LevelsPanel".
		LevelSelection[] componentsInChildren = GameObject.Find("LevelsPanel").GetComponentsInChildren<LevelSelection>();
		int num = 0;
		LevelSelection[] array = componentsInChildren;
		foreach (LevelSelection levelSelection in array)
		{
			// Cards are filled in child order, not by levelNumber. More cards than levels throws.
			levelSelection.setLevel(levels[num]);
			num++;
		}
		MenuController.getInstance().Show("LevelsPanel");
	}
}
