// The scenes "Menu", "preGame" and "Construction", built in code as the engine would load them:
// the objects the scripts look for, their fields wired, and plain buttons wired to script
// methods as NGUI's event lists do. Art is a blank placeholder.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	// A plain button, as NGUI's event lists wire one to script methods.
	public class Button : MonoBehaviour {
		/// <summary>
		/// Any of the three may stay null, and the matching message then does nothing.
		/// </summary>
		public Action click, press, release;

		void OnClick() {
			if (click != null) {
				click();
			}
		}

		void OnPress(bool isPressed) {
			Action wired = isPressed ? press : release;
			if (wired != null) {
				wired();
			}
		}
	}

	/// <summary>
	/// Application.LoadLevel calls this with Engine.building set and the previous scene already
	/// cleared, so no component gets Awake or OnEnable until the whole scene stands; an unknown
	/// name throws and leaves the scene empty.
	/// </summary>
	public static void Build(string name) {
		Console.WriteLine("scene " + name);
		switch (name) {
		case "Menu":
			Menu();
			break;
		case "preGame":
			Level<EndPanel>();
			break;
		case "Construction":
			Level<ConstructionEndPanel>();
			break;
		default:
			throw new ArgumentException("no scene " + name);
		}
	}

	/// <summary>
	/// Each new object joins Engine.objects, so creation order decides which of two same-named
	/// objects GameObject.Find and Host.Any return; SetActive(false) during a build sends no
	/// OnDisable.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		go.SetActive(active);
		return go;
	}

	// Adds T, sets the fields the scene gives it, then gives each reference still empty a
	// placeholder child named after the field.
	static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new() {
		T c = go.AddComponent<T>();
		if (set != null) {
			set(c);
		}
		// GetFields without DeclaredOnly also returns the public fields T inherits, so those are
		// filled too.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Skips a field that set or an initializer has already filled, and any field whose
			// type is not GameObject, UILabel, UI2DSprite or Sprite, or an array of one of these.
			if (f.GetValue(c) != null || (t != typeof(GameObject) && t != typeof(UILabel) && t != typeof(UI2DSprite) && t != typeof(Sprite))) {
				continue;
			}
			// A Sprite field gets a bare Sprite named after the field, with no object of its own.
			object part = new Sprite { name = f.Name };
			if (t != typeof(Sprite)) {
				// Any other field gets a child named after the field that carries both a UILabel
				// and a UI2DSprite, and the field takes either the child or the component of its
				// own type; these are added directly, so they get no placeholders of their own.
				GameObject child = Obj(f.Name, go);
				UILabel label = child.AddComponent<UILabel>();
				UI2DSprite sprite = child.AddComponent<UI2DSprite>();
				part = t == typeof(GameObject) ? child : t == typeof(UILabel) ? label : sprite;
			}
			if (f.FieldType.IsArray) {
				// An array field gets one element: a null GameObject[] buttons, for example,
				// becomes an array holding the child "buttons".
				Array array = Array.CreateInstance(t, 1);
				array.SetValue(part, 0);
				part = array;
			}
			f.SetValue(c, part);
		}
		return c;
	}

	static Button Wire(string name, GameObject parent, Action click, Action press = null, Action release = null) {
		return Add<Button>(Obj(name, parent), b => { b.click = click; b.press = press; b.release = release; });
	}

	static void Menu() {
		GameObject trucks = Obj("Trucks");
		GameObject difficultyPanel = Obj("DifficultyPanel");
		GameObject weather = Obj("Weather");
		GameObject levels = Obj("LevelsPanel");
		GameObject settings = Obj("Settings");
		// The panels are set before MenuController's Awake runs, so Awake sees them, and the first
		// one, Trucks, is the panel shown at start.
		Add<MenuController>(Obj("MenuController"), m => m.panels = new[] { trucks, difficultyPanel, weather, levels, settings });

		// The level grids: one for each truck and difficulty, numbered on by difficulty.
		GameObject levelTop = Obj("LevelTop", levels);
		UILevelPaggination pages = Add<UILevelPaggination>(levelTop);
		LevelsPanel levelsPanel = Add<LevelsPanel>(levels, p => {
			string[] grids = { "Normal", "Racing", "Extreme", "Kids" };
			for (int truck = 1; truck <= 3; truck++) {
				for (int d = 0; d < grids.Length; d++) {
					// Twelve grids, three trucks by four difficulties, and only truck1Normal
					// starts active, so GameObject.Find sees only its cards; each grid name must
					// match a public field of LevelsPanel, which the next line sets by reflection.
					GameObject grid = Obj("truck" + truck + grids[d], levelTop, truck == 1 && d == 0);
					typeof(LevelsPanel).GetField(grid.name).SetValue(p, grid);
					// Each difficulty takes its own run of eight numbers: Normal 1 to 8, Racing 9
					// to 16, Extreme 17 to 24, Kids 25 to 32. For truck 2 Extreme, d is 2, so the
					// cards are T2_Level17 to T2_Level24.
					for (int n = d * 8 + 1; n <= d * 8 + 8; n++) {
						int number = n;
						GameObject card = Obj("T" + truck + "_Level" + n, grid);
						Add<LevelSelection>(card, c => c.levelNumber = number);
						// GameUnlocks comes through AddComponent, so its public references are
						// left unfilled.
						card.AddComponent<GameUnlocks>();
					}
				}
			}
		});
		GameObject page = Obj("Page", levels);
		for (int i = 1; i <= 4; i++) {
			Obj("Dot" + i, page).AddComponent<UI2DSprite>();
		}
		Add<GoBack>(Obj("LevelsBack", levels), g => g.springPanel = pages);

		// The truck choice.
		Difficulties difficulties = Add<Difficulties>(difficultyPanel);
		Add<TankTruckSelection>(Obj("Truck1", trucks), t => { t.truck = Levels.TruckTypes.TRUCK_1; t.panel = difficulties; });
		Add<TankTruckSelection>(Obj("Truck2", trucks), t => { t.truck = Levels.TruckTypes.TRUCK_2; t.panel = difficulties; });
		Add<TankTruckSelection>(Obj("Truck3", trucks), t => { t.truck = Levels.TruckTypes.TRUCK_3; t.panel = difficulties; });
		// The three numbered trucks set only truck, and these two set only mode; the other field
		// keeps whatever TankTruckSelection itself gives it.
		Add<TankTruckSelection>(Obj("QuestTruck", trucks), t => { t.mode = Levels.Mods.QUEST; t.panel = difficulties; });
		Add<TankTruckSelection>(Obj("FreeRideTruck", trucks), t => { t.mode = Levels.Mods.FREERIDE; t.panel = difficulties; });
		Add<TankBuy>(Obj("BuyTruck2", trucks), t => t.truckSelected = Levels.TruckTypes.TRUCK_2);
		Add<TankBuy>(Obj("BuyTruck3", trucks), t => t.truckSelected = Levels.TruckTypes.TRUCK_3);
		Add<TankPlay>(Obj("Play", trucks), t => t.panel = difficulties);
		InfoPanel info = Add<InfoPanel>(Obj("InfoPanel", trucks));
		// These setters run while the scene is still being built, before InfoPanel gets any Awake
		// or Start.
		info.setAcceleration(0.6f);
		info.setSpeed(0.7f);
		info.setWeight(0.8f);
		info.setHandling(0.5f);
		info.isAnimating = true;
		// BadgesInfo comes through AddComponent, without placeholders, and its type is set
		// afterwards; during the build this still comes before its Awake and OnEnable.
		Add<UILabel>(Obj("Truck2Stars", trucks)).gameObject.AddComponent<BadgesInfo>().type = BadgesInfo.BagdeType.TRUCK_2;
		Add<UILabel>(Obj("Truck3Stars", trucks)).gameObject.AddComponent<BadgesInfo>().type = BadgesInfo.BagdeType.TRUCK_3;
		Add<UILabel>(Obj("ProBadges", trucks)).gameObject.AddComponent<ProBadgesInfo>();
		Add<ItunesStoreLabel>(Obj("GoogleStoreLabel", trucks));
		Add<ItunesStoreLabel>(Obj("ItunesStoreLabel", trucks), s => s.type = ItunesStoreLabel.StoreType.ISTORE);
		GameObject modes = Obj("Modes", trucks);
		for (int i = 1; i <= 4; i++) {
			Obj("Mode" + i, modes);
		}
		Add<ModeSlide>(Obj("ModeLeft", trucks), m => { m.panel = modes; m.rightArrow = false; });
		Add<ModeSlide>(Obj("ModeRight", trucks), m => m.panel = modes);

		// The difficulty choice.
		string[] names = { "Normal", "Racing", "Extreme", "Kids", "CrashSafe" };
		for (int d = 0; d < names.Length; d++) {
			// The cast ties names[d] to the Difficulty value d: Normal 0, Racing 1, Extreme 2,
			// Kids 3, CrashSafe 4.
			Levels.Difficulty difficulty = (Levels.Difficulty)d;
			Add<DifficultySelection>(Obj(names[d], difficultyPanel), c => { c.difficulty = difficulty; c.levelsPanel = levelsPanel; });
		}
		Add<CustomDifficultySelection>(Obj("Quest", difficultyPanel));
		Add<FreeRide>(Obj("FreeRide", difficultyPanel), f => f.levelsPanel = levelsPanel);
		Add<GoBack>(Obj("DifficultyBack", difficultyPanel));

		// The weather choice: a row of WeatherSelection and a row of CustomWeatherSelection.
		string[] types = { "Normal", "Rain", "Snow" };
		foreach (string row in new[] { "Weather", "Custom" }) {
			// Each row makes its own three buttons and three backgrounds, so the two rows share no
			// objects.
			GameObject[] buttons = new GameObject[3];
			GameObject[] backgrounds = new GameObject[3];
			for (int w = 0; w < 3; w++) {
				buttons[w] = Obj(row + types[w], weather);
				backgrounds[w] = Obj(row + types[w] + "Bg", weather);
			}
			for (int w = 0; w < 3; w++) {
				Levels.LevelTypes type = (Levels.LevelTypes)w;
				// others holds the row's two other buttons; for the Rain button of the Weather
				// row, these are WeatherNormal and WeatherSnow.
				GameObject[] others = Array.FindAll(buttons, b => b != buttons[(int)type]);
				if (row == "Weather") {
					Add<WeatherSelection>(buttons[w], c => { c.type = type; c.buttons = others; });
				} else {
					// Every custom button gets all three backgrounds of its row, its own included.
					Add<CustomWeatherSelection>(buttons[w], c => { c.type = type; c.buttons = others; c.backgrounds = backgrounds; });
				}
			}
		}
		Add<UILabel>(Obj("RainStars", weather)).gameObject.AddComponent<BadgesInfo>().type = BadgesInfo.BagdeType.RAIN;
		Add<UILabel>(Obj("SnowStars", weather)).gameObject.AddComponent<BadgesInfo>().type = BadgesInfo.BagdeType.SNOW;
		Add<GoBack>(Obj("WeatherBack", weather));

		// The settings.
		string[] bars = { "Music", "Sound", "Sensitivity" };
		for (int s = 0; s < bars.Length; s++) {
			// Each bar gets the ScrollType value whose number is its place in bars: Music 0, Sound
			// 1, Sensitivity 2.
			CustomSettingsScroll.ScrollType type = (CustomSettingsScroll.ScrollType)s;
			GameObject bar = Obj(bars[s], settings);
			// Both the bar and its custom twin carry a UIScrollBar, which Host's drag command
			// needs on the object it names.
			Add<UIScrollBar>(bar);
			SettingsScroll scroll = Add<SettingsScroll>(bar, c => c.type = type);
			// The Up, Down and Save buttons are siblings under Settings, and each is bound through
			// a method group to this bar's SettingsScroll.
			Wire(bars[s] + "Up", settings, scroll.up);
			Wire(bars[s] + "Down", settings, scroll.down);
			Wire(bars[s] + "Save", settings, scroll.save);
			GameObject custom = Obj("Custom" + bars[s], settings);
			Add<UIScrollBar>(custom);
			Add<CustomSettingsScroll>(custom, c => c.type = type);
		}
		Add<ChangeGearShift>(Obj("GearShiftMode", settings));
		Add<ChangeGearShift>(Obj("ProOff", settings), c => c.changeType = ChangeGearShift.SwitchType.TWO_BUTTONS);
		Add<ChangeGearShift>(Obj("ProOn", settings), c => c.changeType = ChangeGearShift.SwitchType.TWO_BUTTONS);
		GameObject strip = Obj("ControlsStrip", settings);
		Add<ControlsPanel>(Obj("ControlsPrev", settings), c => { c.controlPanel = strip; c.slidingEnabled = true; });
		Add<ControlsPanel>(Obj("ControlsNext", settings), c => { c.buttonType = ControlsPanel.ButtonType.NEXT; c.controlPanel = strip; c.slidingEnabled = true; });
		GameObject popup = Obj("Popup", settings);
		Add<ClosePopup>(Obj("ClosePopup", popup), c => c.popup = popup);
	}

	// A driving level, scored by T on its end panel.
	static void Level<T>() where T : Component, new() {
		// The end panel starts inactive, so LoadLevel wakes none of its components; the
		// SetActive(true) in finishLevel later sends them Awake and OnEnable.
		GameObject endPanel = Obj("EndPanel", null, false);
		GameObject truck = Obj("Truck");
		GameController game = Add<GameController>(Obj("GameController"), g => { g.truck = truck; g.endPanel = endPanel; });
		MobileCarController car = Add<MobileCarController>(truck);
		Add<Drivetrain>(truck);
		GameObject brakeLight = Obj("BrakeLight", truck, false);
		// Truck comes through AddComponent, so trailer stays null, and its single brake light is
		// an inactive child.
		truck.AddComponent<Truck>().brakeLights = new[] { brakeLight };
		for (int i = 1; i <= 6; i++) {
			Add<Checkpoint>(Obj("Checkpoint" + i, truck));
		}
		GameObject objective = Obj("Objective");
		// Host's enter and exit commands hand over this object's Collider.
		objective.tag = "Objective";
		Add<Collider>(objective);

		Controllers controls = Add<Controllers>(Obj("Controlls"));
		// The driving buttons wire only press and release, so a click on them reaches no action.
		Wire("Throttle", controls.gameObject, null, controls.setThrottle, controls.unsetThrottle);
		Wire("Left", controls.gameObject, null, controls.setSteerLeft, controls.unsetSteerLeft);
		Wire("Right", controls.gameObject, null, controls.setSteerRight, controls.unsetSteerRight);
		Wire("HandBrake", controls.gameObject, null, controls.setHandBrake, controls.unsetHandBrake);
		GearShift gear = Add<GearShift>(Obj("GearShift"));
		// Both are root objects; "click Parked" ends the level through finishLevel.
		Wire("GearReset", null, gear.Reset);
		Wire("Parked", null, game.finishLevel);

		// SkipPanel starts inactive, so Watch and Buy inside it stay out of GameObject.Find until
		// it is shown.
		GameObject skipPanel = Obj("SkipPanel", null, false);
		SkipPanel skip = Add<SkipPanel>(skipPanel);
		Wire("Watch", skipPanel, skip.watch);
		Wire("Buy", skipPanel, skip.buy);
		Add<SkipButton>(Obj("Skip"), s => s.skipPanel = skipPanel);

		GameObject rate = Obj("Rate");
		GameObject ratePopup = Obj("RatePopup", rate, false);
		FormPopup form = Add<FormPopup>(ratePopup, p => p.url = "itms-apps://store.example/rate");
		Add<Rate>(rate, r => r.popup = ratePopup);
		// All four rating buttons share the FormPopup on RatePopup.
		Add<ItunesRateOk>(Obj("ItunesRateOk", ratePopup), b => b.popup = form);
		Add<ItunesRateLater>(Obj("ItunesRateLater", ratePopup), b => b.popup = form);
		Add<FormRateSend>(Obj("FormRateSend", ratePopup), b => b.popup = form);
		Add<FormRateLater>(Obj("FormRateLater", ratePopup), b => b.popup = form);

		// T's placeholder children go under the inactive end panel and wake with it.
		Add<T>(endPanel);
	}
}
