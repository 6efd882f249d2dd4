/*
 * Drives the free-ride button. Free ride counts as unlocked when the global flag is set or the
 * current truck has its own per-truck flag; otherwise a click starts a purchase. checkBackgrounds
 * shows either the unlocked items or the locked backgrounds. In the locked state it also switches
 * Levels to EXTREME, refreshes the linked LevelsPanel and counts the unlocked levels there.
 * unlockMode and gotoSelectedDifficulty both set the global flag and redraw.
 */
using UnityEngine;

public class FreeRide : MonoBehaviour {

    public GameObject[] backgrounds;
    public GameObject[] visibleItems;
    public GameObject levelsCount;
    public LevelsPanel levelsPanel;

    public void Start()
    {
        checkBackgrounds();
    }

    void OnClick()
    {
        // Since && binds tighter than ||, the inner test reads as (truck 1 and its flag) or (truck
        // 2 and its flag) or (truck 3 and its flag). It is the negation of the per-truck part of
        // checkBackgrounds' condition.
        if (!PlayerPrefs.HasKey("freeride_mode_unlocked") && !(Levels.getTruck() == Levels.TruckTypes.TRUCK_1 && PlayerPrefs.HasKey("truck1_freeride_unlocked") || Levels.getTruck() == Levels.TruckTypes.TRUCK_2 && PlayerPrefs.HasKey("truck2_freeride_unlocked") || Levels.getTruck() == Levels.TruckTypes.TRUCK_3 && PlayerPrefs.HasKey("truck3_freeride_unlocked")))
        {
            CustomPaymentSystem.buyItem("freeride_mode_unlock", gameObject);
        }
        else
        {
            Levels.setMode(Levels.Mods.FREERIDE);
            Application.LoadLevel("preGame");
        }
    }

    public void unlockMode()
    {
        PlayerPrefs.SetInt("freeride_mode_unlocked", 1);
        checkBackgrounds();
    }

    public void checkBackgrounds()
    {
        int unlockedLevel = 0;
        if (PlayerPrefs.HasKey("freeride_mode_unlocked") || (Levels.getTruck() == Levels.TruckTypes.TRUCK_1 && PlayerPrefs.HasKey("truck1_freeride_unlocked") || Levels.getTruck() == Levels.TruckTypes.TRUCK_2 && PlayerPrefs.HasKey("truck2_freeride_unlocked") || Levels.getTruck() == Levels.TruckTypes.TRUCK_3 && PlayerPrefs.HasKey("truck3_freeride_unlocked")))
        {
            foreach (GameObject background in backgrounds)
            {
                NGUITools.SetActive(background, false);
            }

            foreach (GameObject visibleItem in visibleItems)
            {
                NGUITools.SetActive(visibleItem, true);
            }
        }
        else
        {
            foreach (GameObject background in backgrounds)
            {
                NGUITools.SetActive(background, true);
            }

            foreach (GameObject visibleItem in visibleItems)
            {
                NGUITools.SetActive(visibleItem, false);
            }

            if (levelsPanel != null)
            {
                // The difficulty is set before UpdateLevels, so the panel activated is the one for
                // the current truck's extreme levels.
                Levels.setDifficulty(Levels.Difficulty.EXTREME);
                levelsPanel.UpdateLevels();

                Levels.init(Levels.getLevelType(), Levels.getTruck(), Levels.Difficulty.EXTREME);

                System.Collections.Generic.List<Levels.Level> levels = Levels.getLevels();
                LevelSelection[] buttons = levelsPanel.GetComponentsInChildren<LevelSelection>();
                foreach (LevelSelection button in buttons)
                {
                    // levelNumber is 1-based, hence the minus one.
                    button.setLevel(levels[button.levelNumber - 1]);
                    if (levels[button.levelNumber - 1].Unlocked)
                    {
                        unlockedLevel++;
                    }
                }
                if (levelsCount != null)
                {
                    // One is subtracted from the count, so with 5 unlocked levels the label reads
                    // "4/8".
                    levelsCount.GetComponent<UILabel>().text = (unlockedLevel - 1) + "/8";
                }
            }

        }
    }

    public void gotoSelectedDifficulty()
    {
        PlayerPrefs.SetInt("freeride_mode_unlocked", 1);
        checkBackgrounds();
    }
}
