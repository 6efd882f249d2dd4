using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current truck, mode, difficulty, weather and level, and the levels of one weather, truck and
/// difficulty with their progress kept in PlayerPrefs.
/// </summary>
public class Levels {

	public enum Difficulty {
		NORMAL,
		RACING,
		EXTREME,
		KIDS,
		CRASH_SAFE
	}

	public enum TruckTypes {
		TRUCK_1,
		TRUCK_2,
		TRUCK_3
	}

	public enum Mods {
		CAREER,
		FREERIDE,
		QUEST
	}

	public enum LevelTypes {
		NORMAL,
		RAIN,
		SNOW
	}

	public static int currentLevel = 1;

	private static TruckTypes truck;
	private static Mods mode;
	private static Difficulty difficulty;
	private static LevelTypes levelType;

	private static List<Level> levels;
	private static Levels _instance;

	// Target seconds for each level number; the levels of each difficulty come in runs of eight.
	private static int[] timeNeed = {
		45, 50, 55, 60, 65, 70, 75, 80,
		40, 45, 50, 55, 60, 65, 70, 75,
		60, 65, 70, 75, 80, 85, 90, 95,
		60, 65, 70, 75, 80, 85, 90, 95
	};

	public static Levels getInstance() {
		if (_instance == null) {
			_instance = new Levels();
		}
		return _instance;
	}

	public static TruckTypes getTruck() {
		return truck;
	}

	public static void setTruck(TruckTypes value) {
		truck = value;
	}

	public static Mods getMode() {
		return mode;
	}

	public static void setMode(Mods value) {
		mode = value;
	}

	public static Difficulty getDifficulty() {
		return difficulty;
	}

	public static void setDifficulty(Difficulty value) {
		difficulty = value;
	}

	public static LevelTypes getLevelType() {
		return levelType;
	}

	public static void setLevelType(LevelTypes value) {
		levelType = value;
	}

	public static void setLevel(int number) {
		currentLevel = number;
	}

	public static string[] getDifficulties() {
		return System.Enum.GetNames(typeof(Difficulty));
	}

	public static string[] getLevelsTypes() {
		return System.Enum.GetNames(typeof(LevelTypes));
	}

	public static string[] getTrucksTypes() {
		return System.Enum.GetNames(typeof(TruckTypes));
	}

	/// <summary>
	/// Reads the levels under the keys unlockAllLevels writes: DIFFICULTY_TYPE_TRUCK_Unlock_n.
	/// </summary>
	public static void init(LevelTypes type, TruckTypes truckType, Difficulty levelDifficulty) {
		levels = new List<Level>();
		for (int i = 1; i <= timeNeed.Length; i++) {
			levels.Add(new Level(i, type, levelDifficulty + "_" + type + "_" + truckType + "_"));
		}
	}

	public static List<Level> getLevels() {
		if (levels == null) {
			init(levelType, truck, difficulty);
		}
		return levels;
	}

	public static Level getLevel() {
		return getLevels()[currentLevel - 1];
	}

	public void unlockLevel() {
		if (currentLevel < getLevels().Count) {
			getLevels()[currentLevel].Unlocked = true;
		}
	}

	public class Level {
		public int Number;
		public LevelTypes type;
		public int TimeNeed;
		public bool CleanBadge;
		public bool ParkingBadge;
		public bool SpeedBadge;
		public int Score;
		public int HighScore;

		private string key;

		public Level(int number, LevelTypes levelType, string prefix) {
			Number = number;
			type = levelType;
			TimeNeed = timeNeed[number - 1];
			key = prefix;
			CleanBadge = stored("Clean");
			ParkingBadge = stored("Parking");
			SpeedBadge = stored("Speed");
			HighScore = PlayerPrefs.GetInt(key + "HighScore_" + Number);
		}

		/// <summary>
		/// Read from PlayerPrefs each time, so a level opened since init shows as open.
		/// </summary>
		public bool Unlocked {
			get { return Number == 1 || stored("Unlock"); }
			set { PlayerPrefs.SetInt(key + "Unlock_" + Number, value ? 1 : 0); }
		}

		private bool stored(string name) {
			return PlayerPrefs.GetInt(key + name + "_" + Number) == 1;
		}

		/// <summary>
		/// Returns how many badges this level newly earned, storing each.
		/// </summary>
		private int keep(string name, bool earned) {
			if (earned && !stored(name)) {
				PlayerPrefs.SetInt(key + name + "_" + Number, 1);
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Stores the badges and the best score, and counts newly earned badges in "truck_1stars"
		/// and levels that newly hold all three in "truck_3stars".
		/// </summary>
		public bool save() {
			bool hadAll = stored("Clean") && stored("Parking") && stored("Speed");
			int earned = keep("Clean", CleanBadge) + keep("Parking", ParkingBadge) + keep("Speed", SpeedBadge);
			PlayerPrefs.SetFloat("truck_1stars", PlayerPrefs.GetFloat("truck_1stars") + earned);
			if (!hadAll && stored("Clean") && stored("Parking") && stored("Speed")) {
				PlayerPrefs.SetFloat("truck_3stars", PlayerPrefs.GetFloat("truck_3stars") + 1);
			}
			if (Score > HighScore) {
				HighScore = Score;
			}
			PlayerPrefs.SetInt(key + "HighScore_" + Number, HighScore);
			return true;
		}
	}
}
