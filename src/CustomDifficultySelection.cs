/*
 * Handles a click on a difficulty button. CRASH_SAFE, KIDS and EXTREME without their PlayerPrefs
 * flag start a purchase through CustomPaymentSystem, passing this GameObject. Any other case goes
 * to gotoSelectedDifficulty, which records the flag and sets the difficulty in Levels. In quest
 * mode it then shows the Weather menu and reloads the level buttons; otherwise it loads the
 * preGame scene.
 */
using UnityEngine;

public class CustomDifficultySelection : MonoBehaviour {

	public Levels.Difficulty difficulty;


    public virtual void OnClick()
    {
        if(difficulty == Levels.Difficulty.CRASH_SAFE && !PlayerPrefs.HasKey("crash_safe_mode_unlocked"))
        {
            CustomPaymentSystem.buyItem("crash_safe_mode_unlock", gameObject);
        }
        else if(difficulty == Levels.Difficulty.KIDS && !PlayerPrefs.HasKey("kids_mode_unlocked"))
        {
            CustomPaymentSystem.buyItem("kids_mode_unlock", gameObject);
        }
        else if (difficulty == Levels.Difficulty.EXTREME && !PlayerPrefs.HasKey("extreme_mode_unlocked"))
        {
            CustomPaymentSystem.buyItem("extreme_mode_unlock", gameObject);
        }
        else
        {
            gotoSelectedDifficulty();
        }
    }

    public virtual void gotoSelectedDifficulty()
    {

        switch (difficulty)
        {
            case Levels.Difficulty.CRASH_SAFE:
                // Because the flag is written here, reaching this method once by any path unlocks
                // the mode for later clicks.
                PlayerPrefs.SetInt("crash_safe_mode_unlocked", 1);
                break;
            case Levels.Difficulty.KIDS:
                PlayerPrefs.SetInt("kids_mode_unlocked", 1);
                break;
            case Levels.Difficulty.EXTREME:
                PlayerPrefs.SetInt("extreme_mode_unlocked", 1);
                break;
        }

        Levels.setDifficulty(difficulty);
        if (Levels.getMode() == Levels.Mods.QUEST)
        {
            MenuController.getInstance().Show("Weather");

            Levels.init(Levels.getLevelType(), Levels.getTruck(), difficulty);

            System.Collections.Generic.List<Levels.Level> levels = Levels.getLevels();
            // Buttons are paired with levels by their order among LevelsPanel's children. The
            // level list must hold at least as many entries as there are buttons.
            LevelSelection[] buttons = GameObject.Find("LevelsPanel").GetComponentsInChildren<LevelSelection>();
            int counter = 0;
            foreach (LevelSelection button in buttons)
            {
                button.setLevel(levels[counter]);
                counter++;
            }
        }
        else
        {
            Application.LoadLevel("preGame");
        }
    }

    public virtual void unlockMode()
    {

    }


}
