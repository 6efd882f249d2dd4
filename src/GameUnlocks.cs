/*
 * Holds static points thresholds for rain and snow. It also offers a method that marks levels 1 to
 * 32 unlocked in PlayerPrefs for every combination of difficulty, level type and truck.
 */
using UnityEngine;

public class GameUnlocks : MonoBehaviour {

    public static int rainUnlockPointsLevel = 57;
    public static int snowUnlockPointsLevel = 80;

    private int proBadges;

    public GameObject truck2Unlock;
    public GameObject truck3Unlock;

    public WeatherSelection rainLevelType;
    public WeatherSelection snowLevelType;

	
	void Awake () {



	}

    public void unlockAllLevels()
    {
        foreach (string diff in Levels.getDifficulties())
        {
            foreach (string type in Levels.getLevelsTypes())
            {
                foreach (string truck in Levels.getTrucksTypes())
                {
                    for (int i = 1; i <= 32; i++)
                    {
                        // The key joins difficulty, type and truck with underscores, then adds
                        // "_Unlock_" and the level number.
                        PlayerPrefs.SetInt(diff.ToString() + "_" + type.ToString() + "_" + truck.ToString() + "_Unlock_" + i, 1);
                    }
                }
            }
        }
    }
    
}
