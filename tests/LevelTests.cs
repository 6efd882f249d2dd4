/*
 * Checks gameplay and scoring of one level by feeding text commands to the host and reading back
 * controller fields, end-panel children and PlayerPrefs. Park is the shared way to finish a run
 * with a chosen time and checkpoint count. After each "load preGame" a test fetches GameController
 * again so game points at the reloaded scene's controller. Saved progress is checked by calling
 * Levels.init, which reads the stored keys back into the level list.
 */
using UnityEngine;
using Xunit;

// Level 1 of the NORMAL truck 1 grid, reached from the menu as a player reaches it.
public class LevelTests : Scene {

	/// <summary>
	/// Controller of the loaded level; Park writes its timer, and tests reassign it after every
	/// scene reload.
	/// </summary>
	GameController game;

	public LevelTests() {
		Run("click Truck1", "click Normal", "click WeatherNormal", "click T1_Level1");
		game = GameController.getInstance();
	}

	/// <summary>
	/// Finishes a run in a fixed order: the timer is written first, then Checkpoint1 to CheckpointN
	/// are entered in turn, then Parked is clicked. Park(30f, 6) enters six checkpoints, and the
	/// end panel shows 00:30.
	/// </summary>
	void Park(float seconds, int checkpoints) {
		game.timer = seconds;
		for (int i = 1; i <= checkpoints; i++) {
			Run("enter Checkpoint" + i);
		}
		Run("click Parked");
	}

	/// <summary>
	/// Reads activeSelf, the child's own flag, so it answers even while the end panel itself is
	/// hidden; a missing child throws.
	/// </summary>
	static bool Shown(string field) {
		return Part("EndPanel", field).activeSelf;
	}

	[Fact]
	public void ControlsDriveTheTruckAndSteeringRampsAndCentres() {
		MobileCarController car = Get<MobileCarController>("Truck");
		Run("press Throttle");
		Assert.True(car.throttle);
		// Steering ramps rather than jumps: one frame of Left gives a small negative value, and
		// about 120 more frames reach full lock.
		Run("release Throttle", "press Left", "frames 1");
		Assert.False(car.throttle);
		Assert.InRange(car.getSteerValue(), -0.02f, -0.001f);
		Run("frames 120");
		Assert.InRange(car.getSteerValue(), -1f, -0.99f);
		Run("release Left", "frames 65");
		Assert.Equal(0f, car.getSteerValue());
		Run("press Right", "frames 30");
		Assert.InRange(car.getSteerValue(), 0.1f, 0.9f);
		Run("press HandBrake");
		Assert.True(car.handBrake);
		Assert.True(Active("BrakeLight"));
		Run("release HandBrake");
		Assert.False(car.handBrake);
		Assert.False(Active("BrakeLight"));
		Run("release Right", "press Left", "frames 30", "press Right", "release Left", "frames 120");
		Assert.InRange(car.getSteerValue(), 0.99f, 1f);
	}

	[Fact]
	public void GearLeverSlidesAndTurnsTheDirection() {
		MobileCarController car = Get<MobileCarController>("Truck");
		Transform handle = Part("GearShift", "handle").transform;
		Assert.False(Get<Drivetrain>("Truck").autoReverse);
		// After six frames the handle is still mid-slide near y 0; ten further frames bring it to
		// -23, where the truck no longer drives forward.
		Run("press GearShift", "frames 6");
		Assert.InRange(handle.localPosition.y, -1f, 1f);
		Run("press GearShift", "frames 10");
		Assert.Equal(-23f, handle.localPosition.y);
		Assert.False(car.forward);
		Run("click GearReset");
		Assert.Equal(23f, handle.localPosition.y);
		Assert.True(car.forward);
		// Hiding the lever is expected to switch the drivetrain to automatic reversing.
		Obj("GearShift").SetActive(false);
		Assert.True(Get<Drivetrain>("Truck").autoReverse);
	}

	[Fact]
	public void CheckpointsCountTheObjectiveInsideThem() {
		// Entering two checkpoints and leaving one leaves one counted; the later exit of
		// Checkpoint3, never entered, must not push the count below zero.
		Run("enter Checkpoint1", "enter Checkpoint2", "exit Checkpoint1");
		Assert.Equal(1, game.checkpointsActive);
		Run("exit Checkpoint2", "exit Checkpoint3");
		Assert.Equal(0, game.checkpointsActive);
		// A collider on some object other than the objective must not be counted when it triggers
		// a checkpoint.
		Obj("Checkpoint1").SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<Collider>());
		Assert.Equal(0, game.checkpointsActive);
	}

	[Fact]
	public void LevelRunsTheTimerCountsHitsAndEnds() {
		// Sixty frames are expected to advance the timer by one second.
		Run("frames 60");
		Assert.Equal(1f, game.timer, 3);
		Run("hit");
		Assert.Equal(1, game.failPoints);
		Assert.Equal(5f, game.failTime);
		Assert.False(Active("EndPanel"));
		// Parking with no checkpoints entered loses, and the timer stays at 1 through 60 more
		// frames, so it stops once the run ends.
		Run("click Parked", "frames 60");
		Assert.False(game.won);
		Assert.True(Active("EndPanel"));
		Assert.Equal(1f, game.timer, 3);
	}

	[Fact]
	public void EndPanelScoresAWinWithAllBadgesAndSavesProgress() {
		Park(30f, 6);
		Assert.True(game.won);
		// The three partial scores add up to the sum: 3333 + 2000 + 1999 = 7332.
		Assert.Equal("00:30", Text("EndPanel", "timerLabel"));
		Assert.Equal("00:45", Text("EndPanel", "targetTimeLabel"));
		Assert.Equal("3333", Text("EndPanel", "timescoreLabel"));
		Assert.Equal("2000", Text("EndPanel", "cleanLabel"));
		Assert.Equal("1999", Text("EndPanel", "precisionLabel"));
		Assert.Equal("7332", Text("EndPanel", "sumLabel"));
		// 2/3 equals the 30-second time divided by the 45-second target.
		Assert.Equal(2f / 3f, Part("EndPanel", "speedSlider").transform.localScale.x, 3);
		Assert.True(Shown("cleanBadge") && Shown("parkingBadge") && Shown("speedBadge") && Shown("highscore"));
		Assert.True(Shown("gameWinPanel"));
		Assert.False(Shown("gameLostPanel"));
		// init rebuilds the level list from PlayerPrefs, so the checks below read what was saved;
		// index 0 is level 1, and the win opens only index 1.
		Levels.init(Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.NORMAL);
		Assert.Equal(7332, Levels.getLevels()[0].HighScore);
		Assert.True(Levels.getLevels()[0].SpeedBadge);
		Assert.True(Levels.getLevels()[1].Unlocked);
		Assert.False(Levels.getLevels()[2].Unlocked);
	}

	[Fact]
	public void EndPanelShowsALossAndAWinWithoutBadgeAsZero() {
		Park(20f, 0);
		Assert.False(game.won);
		Assert.Equal("0", Text("EndPanel", "sumLabel"));
		Assert.True(Shown("gameLostPanel"));
		Assert.False(Shown("speedBadge") || Levels.getLevel().SpeedBadge);
		// Seven hits and then a 100-second, one-checkpoint park give a run that game.won calls a
		// win but that scores 0, shows the lost panel and unlocks nothing.
		Run("load preGame", "hit", "hit", "hit", "hit", "hit", "hit", "hit");
		game = GameController.getInstance();
		Park(100f, 1);
		Assert.True(game.won);
		Assert.Equal("0", Text("EndPanel", "sumLabel"));
		Assert.True(Shown("gameLostPanel"));
		Assert.False(Shown("gameWinPanel") || Shown("cleanBadge") || Shown("parkingBadge") || Shown("speedBadge"));
		Assert.False(Levels.getLevels()[1].Unlocked);
		Assert.False(PlayerPrefs.HasKey("rate_wins"));
	}

	[Fact]
	public void PrecisionFallsWithTheAngleAndWithFewerCheckpoints() {
		// A 10-degree yaw drops precision to 771 and costs the parking badge, while an objective
		// turned 180 degrees scores like an aligned one.
		Run("rotate Truck 0 10 0");
		Park(30f, 6);
		Assert.Equal("771", Text("EndPanel", "precisionLabel"));
		Assert.False(Shown("parkingBadge"));
		Run("load preGame", "rotate Objective 0 180 0");
		game = GameController.getInstance();
		Park(30f, 6);
		Assert.Equal("1999", Text("EndPanel", "precisionLabel"));
		Run("load preGame");
		game = GameController.getInstance();
		Park(30f, 3);
		Assert.Equal("0", Text("EndPanel", "precisionLabel"));
	}

	[Fact]
	public void HighScoreShowsOnlyWhenBeaten() {
		Park(30f, 6);
		Run("load preGame");
		game = GameController.getInstance();
		// The slower 40-second run does not beat the stored 7332, so the highscore marker stays
		// hidden and 7332 is kept.
		Park(40f, 6);
		Assert.False(Shown("highscore"));
		Assert.Equal(7332, Levels.getLevel().HighScore);
	}

	[Fact]
	public void SaveCountsOnlyNewlyEarnedBadgesInTheStarTotals() {
		Levels.Level level = Levels.getLevel();
		level.CleanBadge = true;
		// The first save adds 1 to truck_1stars, the second adds 2 for the two new badges and the
		// repeated third adds nothing, giving 3; truck_3stars ends at 1.
		Assert.True(level.save());
		level.ParkingBadge = true;
		level.SpeedBadge = true;
		level.save();
		level.save();
		Assert.Equal(3f, PlayerPrefs.GetFloat("truck_1stars"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("truck_3stars"));
		Levels.init(Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.NORMAL);
		Assert.True(Levels.getLevel().CleanBadge && Levels.getLevel().ParkingBadge);
	}

	[Fact]
	public void ConstructionEndPanelScoresAWinAndALoss() {
		Run("load Construction");
		game = GameController.getInstance();
		Park(30f, 0);
		Assert.Equal("0", Text("EndPanel", "sumLabel"));
		Assert.True(Shown("gameLostPanel") && Shown("skipLevel") && Shown("adButton"));
		Assert.False(Shown("proBadge") || Shown("cleanBg") || Levels.getLevel().SpeedBadge);
		Run("load Construction");
		game = GameController.getInstance();
		Park(30f, 6);
		Assert.Equal("you have completed level 1", Text("EndPanel", "completedLevel"));
		Assert.Equal("7332", Text("EndPanel", "sumLabel"));
		Assert.True(Shown("proBadge") && Shown("cleanBg") && Shown("nextLevel") && Shown("gameWinPanel"));
		Assert.False(Shown("skipLevel"));
		Assert.Equal(0.91764706f, Part("EndPanel", "speedBadge").GetComponent<UI2DSprite>().color.g);
		Assert.True(Levels.getLevels()[1].Unlocked);
	}

	[Fact]
	public void SkipWatchesAnAdThenPlaysTheNextLevel() {
		Run("click Skip");
		Assert.True(Active("SkipPanel"));
		Run("click Watch");
		Assert.Contains("ad: skip", output.ToString());
		Assert.Equal(2, Levels.currentLevel);
		Assert.True(Levels.getLevel().Unlocked);
		Assert.Equal("preGame", Application.loadedLevelName);
		Assert.False(Active("SkipPanel"));
	}

	[Fact]
	public void SkipPurchaseIsUnpaidUntilATestPays() {
		// While CustomPaymentSystem.paid is false a purchase only logs itself as unpaid and closes
		// the panel; setting it true lets the same clicks advance to level 2.
		Run("click Skip", "click Buy");
		Assert.Contains("purchase: skip_level unpaid", output.ToString());
		Assert.False(Active("SkipPanel"));
		Assert.Equal(1, Levels.currentLevel);
		CustomPaymentSystem.paid = true;
		Run("click Skip", "click Buy");
		Assert.Equal(2, Levels.currentLevel);
	}

	[Fact]
	public void EveryThirdWinAsksForARatingUntilRated() {
		// Each pass reloads preGame and wins with a single checkpoint; the rating popup appears
		// only after the third win.
		for (int win = 1; win <= 3; win++) {
			Run("load preGame");
			game = GameController.getInstance();
			Park(30f, 1);
			Assert.Equal(win == 3, Active("RatePopup"));
		}
		// Declining closes the popup without storing "rated", so checkRate with rate_wins at 5
		// asks again; after accepting, rate_wins at 8 no longer shows it.
		Run("click ItunesRateLater");
		Assert.False(Active("RatePopup"));
		Assert.False(PlayerPrefs.HasKey("rated"));
		PlayerPrefs.SetInt("rate_wins", 5);
		Rate.getInstance().checkRate();
		Assert.True(Active("RatePopup"));
		Run("click ItunesRateOk");
		Assert.Contains("OpenURL itms-apps://store.example/rate", output.ToString());
		Assert.False(Active("RatePopup"));
		PlayerPrefs.SetInt("rate_wins", 8);
		Rate.getInstance().checkRate();
		Assert.False(Active("RatePopup"));
	}

	[Fact]
	public void FormPopupSendsOrAsksLater() {
		PlayerPrefs.SetInt("rate_wins", 2);
		Park(30f, 1);
		Run("click FormRateLater");
		Assert.False(Active("RatePopup"));
		Assert.False(PlayerPrefs.HasKey("rated"));
		PlayerPrefs.SetInt("rate_wins", 5);
		Rate.getInstance().checkRate();
		Run("click FormRateSend");
		Assert.Contains("OpenURL itms-apps://store.example/rate", output.ToString());
		Assert.False(Active("RatePopup"));
		Assert.True(PlayerPrefs.HasKey("rated"));
	}
}
