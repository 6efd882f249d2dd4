/*
 * Selects the weather (level type) for the level list. RAIN and SNOW need their unlock flag, and
 * without it a purchase is started; other cases go to gotoSelectedLevels. That method marks the
 * type unlocked and resets every peer button through hideButton. It then shows this button's
 * active state and matching background, rebuilds Levels and reassigns levels to the LevelsPanel
 * buttons.
 */
using UnityEngine;

public class CustomWeatherSelection : MonoBehaviour {

    public Levels.LevelTypes type;

    public GameObject[] buttons;
    public GameObject[] backgrounds;

    public GameObject activeState;
    public GameObject inactiveState;

    public virtual void Start()
    {

    }

	void Update () {

	}
    private void OnClick() {

        if(type == Levels.LevelTypes.RAIN && !PlayerPrefs.HasKey("rain_unlocked"))
        {
            CustomPaymentSystem.buyItem("unlock_rain_levels", gameObject);
        }
        else if (type == Levels.LevelTypes.SNOW && !PlayerPrefs.HasKey("snow_unlocked"))
        {
            CustomPaymentSystem.buyItem("unlock_snow_levels", gameObject);
        }
        else
        {
            gotoSelectedLevels();
        }
    }

    public virtual void gotoSelectedLevels()
    {
        switch (type)
        {
            case Levels.LevelTypes.RAIN:
                PlayerPrefs.SetInt("rain_unlocked", 1);
                break;
            case Levels.LevelTypes.SNOW:
                PlayerPrefs.SetInt("snow_unlocked", 1);
                break;
        }

        foreach (GameObject button in buttons)
        {
            // SendMessage calls hideButton on each listed peer, which may include this object. The
            // active state is set afterwards, so this button ends up highlighted.
            button.SendMessage("hideButton");

        }

        NGUITools.SetActive(activeState, true);
        NGUITools.SetActive(inactiveState, false);

        foreach (GameObject background in backgrounds)
        {
            NGUITools.SetActive(background, false);
        }

        GameObject activeBg = null;

        // backgrounds must be ordered NORMAL, RAIN, SNOW. A type outside these three leaves
        // activeBg null.
        switch (type)
        {
            case Levels.LevelTypes.NORMAL:
                activeBg = backgrounds[0];
                break;
            case Levels.LevelTypes.RAIN:
                activeBg = backgrounds[1];
                break;
            case Levels.LevelTypes.SNOW:
                activeBg = backgrounds[2];
                break;
        }

        NGUITools.SetActive(activeBg, true);
        Levels.setLevelType(type);

        // Levels is rebuilt for the new type with the current truck and difficulty before the list
        // is read, so the buttons receive levels of the chosen weather.
        Levels.init(type, Levels.getTruck(), Levels.getDifficulty());



        System.Collections.Generic.List<Levels.Level> levels = Levels.getLevels();
        LevelSelection[] levelButtons = GameObject.Find("LevelsPanel").GetComponentsInChildren<LevelSelection>();
        int counter = 0;
        foreach (LevelSelection button in levelButtons)
        {
            button.setLevel(levels[counter]);
            counter++;
        }

    }

    public void hideButton()
    {
        NGUITools.SetActive(activeState, false);
        NGUITools.SetActive(inactiveState, true);
    }
}
