/*
 * Drives the main menu through the host's text commands and checks which panels, cards and
 * settings each click leaves behind. Panel moves are read as local x positions, with 0 for the
 * panel in view; locks as the activeSelf of a child such as backgrounds or lockSprite; and ads,
 * purchases and scene loads as lines in the captured console output.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Scene {

	/// <summary>
	/// Counts occurrences by splitting the captured output: splitting "ad: x ad: x" on "ad: x"
	/// yields three pieces, so the count is 2.
	/// </summary>
	int Count(string text) {
		return output.ToString().Split(text).Length - 1;
	}

	/// <summary>
	/// GetComponentsInChildren skips inactive objects by default, so only cards of the grid now
	/// shown are returned.
	/// </summary>
	static LevelSelection[] VisibleCards() {
		return GameObject.Find("LevelsPanel").GetComponentsInChildren<LevelSelection>();
	}

	[Fact]
	public void TruckChoiceSetsTruckAndModeAndRefreshesTheCards() {
		// The key is set before the click so the card refresh that choosing Truck2 triggers finds
		// extreme open and hides its backgrounds child; the truck list then moves out to 2000.
		PlayerPrefs.SetInt("truck_2_extreme_unlocked", 1);
		Assert.True(Part("Extreme", "backgrounds").activeSelf);
		Run("click Truck2");
		Assert.Equal(Levels.TruckTypes.TRUCK_2, Levels.getTruck());
		Assert.Equal(Levels.Mods.CAREER, Levels.getMode());
		Assert.False(Part("Extreme", "backgrounds").activeSelf);
		Assert.Equal(0f, X("DifficultyPanel"));
		Assert.Equal(2000f, X("Trucks"));
		Run("click FreeRideTruck");
		Assert.Equal(Levels.Mods.FREERIDE, Levels.getMode());
		Assert.Equal("preGame", Application.loadedLevelName);
	}

	[Fact]
	public void PlayShowsAnAdUntilAccessIsStoredAndRefreshesTheCards() {
		Run("click Play");
		// Only the first Play shows the selectvehicle ad, since the second runs with access
		// stored; that second click also refreshes the cards and picks up the extreme key.
		PlayerPrefs.SetInt("access", 1);
		PlayerPrefs.SetInt("extreme_mode_unlocked", 1);
		Run("click Play");
		Assert.Equal(1, Count("ad: selectvehicle"));
		Assert.False(Part("Extreme", "backgrounds").activeSelf);
	}

	[Fact]
	public void TruckPurchaseIsUnpaidAndReloadsTheMenuOnlyOncePaid() {
		GameObject trucks = Obj("Trucks");
		Run("click BuyTruck2");
		Assert.Contains("purchase: truck_2_unlock unpaid", output.ToString());
		// Unity's bool conversion of a GameObject turns false once it is destroyed, so this shows
		// the unpaid purchase did not reload the menu; the two "scene Menu" lines below are
		// start-up plus the paid reload.
		Assert.True(trucks);
		CustomPaymentSystem.paid = true;
		Run("click BuyTruck3");
		Assert.False(trucks);
		Assert.Equal(2, Count("scene Menu"));
	}

	[Fact]
	public void LockedDifficultyStaysLockedUntilPaid() {
		Run("click Kids", "click CrashSafe");
		Assert.Contains("purchase: kids_mode_unlock unpaid", output.ToString());
		Assert.Contains("purchase: crash_safe_mode_unlock unpaid", output.ToString());
		Assert.False(PlayerPrefs.HasKey("kids_mode_unlocked"));
		Assert.True(Part("Kids", "backgrounds").activeSelf);
		// A locked difficulty shows no selectmode ad; only a paid click stores kids_mode_unlocked
		// and hides the lock background.
		Assert.Equal(0, Count("ad: selectmode"));
		CustomPaymentSystem.paid = true;
		Run("click Kids");
		Assert.True(PlayerPrefs.HasKey("kids_mode_unlocked"));
		Assert.False(Part("Kids", "backgrounds").activeSelf);
	}

	[Fact]
	public void OpenDifficultyShowsItsGridWithTheCardsFilled() {
		// Unlock keys read levelType_difficulty_truck_Unlock_n, so this opens level 2 of the
		// normal truck 1 grid while level 3 keeps its lock.
		PlayerPrefs.SetInt("NORMAL_NORMAL_TRUCK_1_Unlock_2", 1);
		Run("click Normal");
		Assert.Equal(1, Count("ad: selectmode"));
		Assert.Equal(Levels.Mods.CAREER, Levels.getMode());
		Assert.Equal(Levels.Difficulty.NORMAL, Levels.getDifficulty());
		Assert.True(Active("truck1Normal"));
		Assert.False(Active("truck1Extreme"));
		Assert.False(Part("T1_Level2", "lockSprite").activeSelf);
		Assert.True(Part("T1_Level3", "lockSprite").activeSelf);
		Assert.Equal("#3", Text("T1_Level3", "label"));
	}

	[Fact]
	public void LockedExtremePreviewsTheRacingGridAndCountsItsOpenLevels() {
		// The Extreme card counts these two RACING keys as 2/8 while the Racing card shows 0/8;
		// the FreeRide test likewise counts an EXTREME key.
		PlayerPrefs.SetInt("RACING_NORMAL_TRUCK_1_Unlock_10", 1);
		PlayerPrefs.SetInt("RACING_NORMAL_TRUCK_1_Unlock_11", 1);
		Run("click Truck1");
		Assert.Equal("2/8", Text("Extreme", "levelsCount"));
		Assert.Equal("0/8", Text("Racing", "levelsCount"));
		Run("click Extreme");
		Assert.Contains("purchase: extreme_mode_unlock unpaid", output.ToString());
	}

	[Fact]
	public void QuestDifficultyShowsWeatherWithTheCardsFilledAndCareerLoadsTheLevel() {
		// QuestTruck leads through the weather panel and every shown card belongs to the current
		// level list; from Truck1 the same Quest click loads preGame directly.
		Run("click QuestTruck", "click Quest");
		Assert.Equal(0f, X("Weather"));
		Assert.Equal(Levels.Difficulty.NORMAL, Levels.getDifficulty());
		Assert.NotEmpty(VisibleCards());
		Assert.All(VisibleCards(), card => Assert.Contains(card.lvl, Levels.getLevels()));
		Run("click Truck1", "click Quest");
		Assert.Equal("preGame", Application.loadedLevelName);
	}

	[Fact]
	public void FreeRideIsBoughtWhileLockedAndStartsOnceOpen() {
		PlayerPrefs.SetInt("EXTREME_NORMAL_TRUCK_1_Unlock_18", 1);
		Run("click Truck1", "click FreeRide");
		Assert.Equal("1/8", Text("FreeRide", "levelsCount"));
		Assert.Contains("purchase: freeride_mode_unlock unpaid", output.ToString());
		PlayerPrefs.SetInt("truck1_freeride_unlocked", 1);
		Run("click FreeRide");
		Assert.Equal(Levels.Mods.FREERIDE, Levels.getMode());
		Assert.Equal("preGame", Application.loadedLevelName);
	}

	[Fact]
	public void WeatherSelectionOpensTheLevelsOfAnOpenWeather() {
		Run("click WeatherRain");
		// A locked weather only starts its purchase: no key is written and LevelsPanel stays at
		// 2000 until rain_unlocked is set.
		Assert.Contains("purchase: unlock_rain_levels unpaid", output.ToString());
		Assert.False(PlayerPrefs.HasKey("rain_unlocked"));
		Assert.Equal(2000f, X("LevelsPanel"));
		PlayerPrefs.SetInt("rain_unlocked", 1);
		Run("click WeatherRain");
		Assert.Equal(Levels.LevelTypes.RAIN, Levels.getLevelType());
		Assert.Equal(0f, X("LevelsPanel"));
		Assert.All(VisibleCards(), card => Assert.Equal(Levels.LevelTypes.RAIN, card.lvl.type));
	}

	[Fact]
	public void CustomWeatherIsPaidForThenMarksItselfAndItsBackground() {
		// The unpaid click writes nothing; once paid, the same click stores snow_unlocked, selects
		// SNOW, marks only CustomSnow active and shows only its background.
		Run("click CustomSnow");
		Assert.False(PlayerPrefs.HasKey("snow_unlocked"));
		CustomPaymentSystem.paid = true;
		Run("click CustomSnow");
		Assert.True(PlayerPrefs.HasKey("snow_unlocked"));
		Assert.Equal(Levels.LevelTypes.SNOW, Levels.getLevelType());
		Assert.True(Part("CustomSnow", "activeState").activeSelf);
		Assert.False(Part("CustomNormal", "activeState").activeSelf);
		Assert.True(Part("CustomRain", "inactiveState").activeSelf);
		Assert.True(Active("CustomSnowBg"));
		Assert.False(Active("CustomNormalBg"));
		Assert.All(VisibleCards(), card => Assert.Equal(Levels.LevelTypes.SNOW, card.lvl.type));
	}

	[Fact]
	public void OpenLevelLoadsItAndLockedOneStartsTheUnlockAllPurchase() {
		PlayerPrefs.SetInt("NORMAL_NORMAL_TRUCK_1_Unlock_2", 1);
		// A locked card starts unlock_all_levels and the menu stays loaded; an open card shows the
		// selectlevel ad, sets currentLevel and loads preGame.
		Run("click Normal", "click T1_Level3");
		Assert.Contains("purchase: unlock_all_levels unpaid", output.ToString());
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("click T1_Level2");
		Assert.Contains("ad: selectlevel", output.ToString());
		Assert.Equal(2, Levels.currentLevel);
		Assert.Equal("preGame", Application.loadedLevelName);
	}

	[Fact]
	public void PaidUnlockAllOpensEveryLevelAndRefreshesTheCards() {
		Run("click Normal");
		CustomPaymentSystem.paid = true;
		Run("click T1_Level3");
		// The paid unlock writes keys across level types, difficulties and trucks, checked here at
		// level 32 of the crash-safe snow truck 3 grid, and refreshes the shown cards.
		Assert.Equal(1, PlayerPrefs.GetInt("CRASH_SAFE_SNOW_TRUCK_3_Unlock_32"));
		Assert.False(Part("T1_Level3", "lockSprite").activeSelf);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllWritesTheKeysThatInitReads() {
		// Before unlocking only level 1 of this grid is open; after unlockAllLevels a fresh init
		// finds every level of it unlocked.
		Levels.init(Levels.LevelTypes.SNOW, Levels.TruckTypes.TRUCK_3, Levels.Difficulty.KIDS);
		Assert.True(Levels.getLevels()[0].Unlocked);
		Assert.False(Levels.getLevels()[1].Unlocked);
		Get<GameUnlocks>("T1_Level1").unlockAllLevels();
		Levels.init(Levels.LevelTypes.SNOW, Levels.TruckTypes.TRUCK_3, Levels.Difficulty.KIDS);
		Assert.All(Levels.getLevels(), level => Assert.True(level.Unlocked));
	}

	[Fact]
	public void LevelsPanelShowsOnlyTheGridOfTruckAndDifficulty() {
		Transform grids = Obj("LevelTop").transform;
		// Joins the names of active child grids, so "truck2Racing" means exactly that grid is
		// shown and an empty string means none is.
		Func<string> shown = () => {
			string names = "";
			for (int i = 0; i < grids.childCount; i++) {
				names += grids.GetChild(i).gameObject.activeSelf ? grids.GetChild(i).gameObject.name : "";
			}
			return names;
		};
		Levels.setTruck(Levels.TruckTypes.TRUCK_2);
		Levels.setDifficulty(Levels.Difficulty.RACING);
		Get<LevelsPanel>("LevelsPanel").UpdateLevels();
		Assert.Equal("truck2Racing", shown());
		Levels.setDifficulty(Levels.Difficulty.CRASH_SAFE);
		Get<LevelsPanel>("LevelsPanel").UpdateLevels();
		Assert.Empty(shown());
	}

	[Fact]
	public void SettingsLoadTheirValuesAndSaveThem() {
		// Values are stored before Menu reloads so the scroll bars read them at start; Sound keeps
		// its default of 1.
		SoundManager.getInstance().SetMusicValue(0.3f);
		Controllers.setSensitivity(0.8f);
		Run("load Menu");
		Assert.Equal(0.3f, Get<UIScrollBar>("Music").barSize);
		Assert.Equal(1f, Get<UIScrollBar>("Sound").barSize);
		Assert.Equal(0.8f, Get<UIScrollBar>("CustomSensitivity").value);
		// Each step button moves a value by 0.01: music 0.3 to 0.31, sound 1 to 0.99. The
		// sensitivity bar only counts once SensitivitySave is clicked.
		Run("click MusicUp", "click SoundDown");
		Assert.Equal(0.31f, SoundManager.getInstance().GetMusicValue(), 4);
		Assert.Equal(0.99f, SoundManager.getInstance().GetSoundValue(), 4);
		Get<UIScrollBar>("Sensitivity").barSize = 0.6f;
		Run("click SensitivitySave");
		Assert.Equal(0.6f, Controllers.getSensitivity());
		Run("drag CustomMusic 0.4");
		Assert.Equal(0.4f, SoundManager.getInstance().GetMusicValue());
	}

	[Fact]
	public void ControlsCarouselTurnsRoundAndStoresTheScheme() {
		// Schemes that ControlsNext steps through from the LEFT default; each step moves the strip
		// by -300, and the fourth wraps from -900 back to 0 at LEFT, so Prev then wraps to WHEEL
		// at -900.
		Controllers.controllerTypes[] order = { Controllers.controllerTypes.RIGHT, Controllers.controllerTypes.TILE,
			Controllers.controllerTypes.WHEEL, Controllers.controllerTypes.LEFT };
		for (int step = 0; step < 4; step++) {
			Run("click ControlsNext", "frames 120");
			Assert.Equal(order[step], Controllers.getActiveController());
			Assert.Equal(-300f * ((step + 1) % 4), X("ControlsStrip"));
		}
		Run("click ControlsPrev", "frames 120");
		Assert.Equal(Controllers.controllerTypes.WHEEL, Controllers.getActiveController());
		Assert.Equal(-900f, X("ControlsStrip"));
	}

	[Fact]
	public void ActiveControllerDefaultsToLeftAndTheLastFlagWins() {
		PlayerPrefs.DeleteAll();
		// With no keys stored the getter returns LEFT and writes controller_left; with left, right
		// and wheel flags all set, WHEEL is returned.
		Assert.Equal(Controllers.controllerTypes.LEFT, Controllers.getActiveController());
		Assert.Equal(1, PlayerPrefs.GetInt("controller_left"));
		PlayerPrefs.SetInt("controller_right", 1);
		PlayerPrefs.SetInt("controller_wheel", 1);
		Assert.Equal(Controllers.controllerTypes.WHEEL, Controllers.getActiveController());
	}

	[Fact]
	public void GearShiftModeIsStoredAndShown() {
		Run("click GearShiftMode");
		Assert.True(Controllers.getGearShift());
		Assert.True(Part("GearShiftMode", "pro").activeSelf);
		Assert.False(Part("GearShiftMode", "easy").activeSelf);
		Run("click ProOn");
		Assert.False(Controllers.getGearShift());
		Assert.True(Part("ProOn", "easy").activeSelf);
		Run("click ProOff");
		Assert.True(Controllers.getGearShift());
	}

	[Fact]
	public void NavigationGoesBackSlidesTheModesAndClosesThePopup() {
		Run("click Truck1", "click WeatherNormal");
		Assert.Equal(0f, X("LevelsPanel"));
		Obj("LevelTop").transform.localPosition = new Vector3(-500f, 0f, 0f);
		// LevelTop is moved off 0 first so the back button can be seen to reset it to 0 and the
		// page dots to the first page.
		Run("click LevelsBack", "frames 200");
		Assert.Equal(0f, X("DifficultyPanel"));
		Assert.Equal(0f, X("LevelTop"));
		UILevelPaggination pages = Get<UILevelPaggination>("LevelTop");
		Assert.Same(pages.active, Get<UI2DSprite>("Dot1").sprite2D);
		Assert.Same(pages.inactive, Get<UI2DSprite>("Dot2").sprite2D);
		Run("click DifficultyBack");
		Assert.Equal(0f, X("Trucks"));
		// Each mode step slides the strip by 1300: two right steps reach -2600 and one left step
		// returns to -1300.
		Run("click ModeRight", "frames 120", "click ModeRight", "frames 120");
		Assert.Equal(-2600f, X("Modes"));
		Run("click ModeLeft", "frames 120");
		Assert.Equal(-1300f, X("Modes"));
		Run("click ClosePopup");
		Assert.False(Active("Popup"));
	}

	[Fact]
	public void ProgressLabelsShowTheStoredStarsAndInfoBarsGrow() {
		PlayerPrefs.SetFloat("truck_1stars", 5);
		PlayerPrefs.SetFloat("truck_3stars", 2);
		// Star totals are stored before the menu loads; the truck labels then show 2 and the
		// weather labels 5, and 70 frames let the info bars finish growing to 0.6 and 0.5.
		Run("load Menu", "frames 70");
		Assert.Equal("2 / 20", Get<UILabel>("Truck2Stars").text);
		Assert.Equal("2 / 40", Get<UILabel>("Truck3Stars").text);
		Assert.Equal("5 / 90", Get<UILabel>("RainStars").text);
		Assert.Equal("5 / 120", Get<UILabel>("SnowStars").text);
		Assert.Equal("2", Get<UILabel>("ProBadges").text);
		Assert.False(Active("ItunesStoreLabel"));
		Assert.True(Active("GoogleStoreLabel"));
		Assert.Equal(0.6f, Part("InfoPanel", "acceleration").transform.localScale.x, 3);
		Assert.Equal(0.5f, Part("InfoPanel", "handling").transform.localScale.x, 3);
		Assert.False(Get<InfoPanel>("InfoPanel").isAnimating);
	}

	[Fact]
	public void RotationHelpersFollowTheScreen() {
		// ConvertRotation negates z and w: (1, 2, 3, 4) becomes (1, 2, -3, -4). GetRotFix is the
		// identity in portrait and turns 270, 90 or 180 degrees about z for the other
		// orientations.
		Quaternion q = Controllers.ConvertRotation(new Quaternion(1, 2, 3, 4));
		Assert.Equal(new[] { 1f, 2f, -3f, -4f }, new[] { q.x, q.y, q.z, q.w });
		Assert.Equal(1f, Controllers.GetRotFix().w);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Assert.Equal(270f, Controllers.GetRotFix().eulerAngles.z, 3);
		Screen.orientation = ScreenOrientation.LandscapeRight;
		Assert.Equal(90f, Controllers.GetRotFix().eulerAngles.z, 3);
		Screen.orientation = ScreenOrientation.PortraitUpsideDown;
		Assert.Equal(180f, Controllers.GetRotFix().eulerAngles.z, 3);
	}
}
