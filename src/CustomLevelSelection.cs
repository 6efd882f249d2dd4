/*
 * A level-selection button. Clicking an unlocked one shows an ad when PlayerPrefs has no "access"
 * key, passes its level number to Levels.setLevel and loads the "preGame" scene. Clicking a locked
 * one starts a purchase of "unlock_all_levels". setLevel fills the button from a Levels.Level
 * (label, weather icon, badge tints, background) and sets the isLocked flag that OnClick reads.
 * unlockAllLevels writes unlock keys to PlayerPrefs, then refreshes the LevelSelection buttons
 * under "LevelTop".
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomLevelSelection : MonoBehaviour
{
	/// <summary>
	/// Only setLevel assigns this, so a button that setLevel has never configured behaves as
	/// unlocked when clicked.
	/// </summary>
	protected bool isLocked;
	
	public UILabel label;
	
	public GameObject cleanBadge;
	public GameObject parkingBadge;
	public GameObject speedBadge;
	
	public GameObject background;
	public GameObject backgroundGold;
	public GameObject backgroundLocked;
	
	public GameObject rainIcon;
	public GameObject snowIcon;
	
	public GameObject proBadge;
	public GameObject lockSprite;
	
	public GameObject badges;
	
	public string takenSprite;
	
	public string nottakenSprite;
	
	public int levelNumber = 1;

	public Levels.Level lvl = null;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnClick()
	{
		if (!this.isLocked)
		{
			if (!PlayerPrefs.HasKey("access"))
			{
				MGAdsManager.getInstance().ShowAd("selectlevel");
			}
			
			Levels.setLevel(levelNumber);
			
			Application.LoadLevel("preGame");
		}
		else
		{
			// The button's own GameObject is passed to the payment call along with the item id.
			CustomPaymentSystem.buyItem("unlock_all_levels",this.gameObject);
		}
	}
	
	/// <summary>
	/// Key format is difficulty_levelType_truckType_Unlock_i with value 1, written for levels 1 to
	/// 32 of every combination; for example, i = 5 gives a key ending in "_Unlock_5".
	/// </summary>
	public void unlockAllLevels()
	{
		//iterate for each difficulty
		foreach (string diff in Levels.getDifficulties())
		{
			//iterate for each level type
			foreach (string levelType in Levels.getLevelsTypes())
			{
				//iterate for each truck type
				foreach (string truckType in Levels.getTrucksTypes())
				{
					//iterate for each level 1..32(max)
					for (int i = 1; i <= 32; i++)
					{
						//unlock level with key name
						PlayerPrefs.SetInt(diff.ToString()+"_"+levelType.ToString()+"_"+truckType.ToString()+"_Unlock_"+i,1);
					}
				}
			}
		}
		
	    Debug.Log("unlockAllLevels event");
		
		List<Levels.Level> lvls = Levels.getLevels(); 
		Debug.Log(lvls.Count);

		LevelSelection[] levelsButtons = GameObject.Find("LevelTop").GetComponentsInChildren<LevelSelection>();
		Debug.Log(levelsButtons.Length);

		// The n-th button found under "LevelTop" gets the n-th entry of getLevels, so both lists
		// must be in the same order.
		int counter = 0;
		foreach (LevelSelection button in levelsButtons)
		{
			button.setLevel(lvls[counter]);
			counter++;
		}
		
	}
	
	public virtual void setLevel(Levels.Level level)
	{
		this.lvl = level;
		this.levelNumber = level.Number;
		this.label.text = this.levelNumber.ToString();

		if (level.Unlocked)
		{
			// Types other than these three cases leave both icons in their previous state.
			switch (lvl.type)
			{
			case Levels.LevelTypes.NORMAL:
				NGUITools.SetActive(this.rainIcon, false);
				NGUITools.SetActive(this.snowIcon, false);
				break;
				
			case Levels.LevelTypes.RAIN:
				NGUITools.SetActive(this.rainIcon, true);
				NGUITools.SetActive(this.snowIcon, false);
				break;
			case Levels.LevelTypes.SNOW:
				NGUITools.SetActive(this.rainIcon, false);
				NGUITools.SetActive(this.snowIcon, true);
				break;
			}
			
			// Earned badges are tinted yellow and missing ones grey; the same two colours are used
			// for all three badges.
			if (level.CleanBadge)
			{
				this.cleanBadge.GetComponent<UI2DSprite>().color = new Color(0.99f, 0.914f, 0.078f, 1f);
			}
			else
			{
				this.cleanBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			}
			
			if (level.ParkingBadge)
			{
				this.parkingBadge.GetComponent<UI2DSprite>().color = new Color(0.99f, 0.914f, 0.078f, 1f);
			}
			else
			{
				this.parkingBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			}
			
			if (level.SpeedBadge)
			{
				this.speedBadge.GetComponent<UI2DSprite>().color = new Color(0.99f, 0.914f, 0.078f, 1f);
			}
			else
			{
				this.speedBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			}

			// The gold background appears only when all three badges are earned.
			if (level.CleanBadge && level.ParkingBadge && level.SpeedBadge)
			{
				NGUITools.SetActive(this.background, false);
				NGUITools.SetActive(this.backgroundGold, true);
				NGUITools.SetActive(this.backgroundLocked, false);
				
				NGUITools.SetActive(this.lockSprite, false);
				this.label.text = this.levelNumber.ToString();
			}
			else
			{
				NGUITools.SetActive(this.background, true);
				NGUITools.SetActive(this.backgroundGold, false);
				NGUITools.SetActive(this.backgroundLocked, false);
				
				NGUITools.SetActive(this.lockSprite, false);
				this.label.text = this.levelNumber.ToString();
			}

			this.isLocked = false;
		}
		else
		{
			NGUITools.SetActive(this.background, false);
			NGUITools.SetActive(this.backgroundGold, false);
			NGUITools.SetActive(this.backgroundLocked, true);
			
			NGUITools.SetActive(this.lockSprite, true);
			// The number is cleared so a locked button shows only the lock sprite.
			this.label.text = string.Empty;

			this.cleanBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			this.parkingBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			this.speedBadge.GetComponent<UI2DSprite>().color = new Color(0.496f, 0.492f, 0.429f, 1f);
			
			this.isLocked = true;
		}
	}
}
