// The start: plays the engine's part for the scripts. It builds the scenes (Scenes.cs), reads
// commands from standard input, one a line, and prints what the scripts print.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host {

	/// <summary>
	/// Reads commands until standard input ends; a command that throws is reported as one "error:"
	/// line and the loop goes on with the next line.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The build hook has to be set before the first LoadLevel, because LoadLevel calls it to make
	/// the "Menu" scene.
	/// </summary>
	public static void Start() {
		Engine.buildScene = Scenes.Build;
		Application.LoadLevel("Menu");
	}

	public static void Run(string line) {
		// Runs of spaces are dropped and a line starting with # is skipped; a missing argument
		// throws IndexOutOfRangeException, which Main reports.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return;
		}
		switch (w[0]) {
		case "click":
			Active(w[1]).SendMessage("OnClick");
			break;
		case "press":
		case "release":
			// press sends OnPress(true) and release sends OnPress(false); Scenes.Button turns
			// these into its press and release actions.
			Active(w[1]).SendMessage("OnPress", w[0] == "press");
			break;
		case "drag":
			UIScrollBar bar = Active(w[1]).GetComponent<UIScrollBar>();
			// The scroll bar clamps the value into 0..1, so "drag Music 1.5" stores 1; then the
			// handler a script put in onDragFinished runs, as at the end of a real drag.
			bar.value = Number(w[2]);
			bar.onDragFinished();
			break;
		case "enter":
		case "exit":
			Active(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Active("Objective").GetComponent<Collider>());
			break;
		case "hit":
			Active("Truck").SendMessage("OnCollisionEnter", new Collision());
			break;
		case "rotate":
			// The three numbers are degrees about x, y and z, combined in Quaternion.Euler's
			// order.
			Any(w[1]).transform.localRotation = Quaternion.Euler(Number(w[2]), Number(w[3]), Number(w[4]));
			break;
		case "frames":
			for (int i = int.Parse(w[1]); i > 0; i--) {
				Engine.Frame();
			}
			break;
		case "load":
			Application.LoadLevel(w[1]);
			break;
		case "show":
			Show(Any(w[1]).transform, "");
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.All()) {
				Console.WriteLine(pref.Key + " = " + pref.Value);
			}
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	/// <summary>
	/// Invariant culture, so a dot is the decimal sign whatever the machine's locale.
	/// </summary>
	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Active(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			throw new ArgumentException("no active object " + name);
		}
		return go;
	}

	/// <summary>
	/// Returns the first object of that name in creation order, active or not, whereas Active goes
	/// through GameObject.Find and needs the object active in the hierarchy.
	/// </summary>
	public static GameObject Any(string name) {
		foreach (GameObject go in Engine.objects) {
			if (go.name == name) {
				return go;
			}
		}
		throw new ArgumentException("no object " + name);
	}

	// The object and its children, each with its components' fields of plain type.
	static void Show(Transform t, string indent) {
		Console.WriteLine(indent + t.gameObject.name + (t.gameObject.activeSelf ? " (active)" : " (inactive)"));
		foreach (Component c in t.gameObject.GetComponents<Component>()) {
			string fields = "";
			// Walks from the concrete class up to, but not including, Component; DeclaredOnly
			// lists each field only under the class that declares it, so none prints twice, and
			// the fields of Component and Object are left out.
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft == typeof(Vector3) || ft == typeof(Color) || ft == typeof(Quaternion)) {
						fields += " " + f.Name + "=" + f.GetValue(c);
					}
				}
			}
			Console.WriteLine(indent + "  " + c.GetType().Name + ":" + fields);
		}
		for (int i = 0; i < t.childCount; i++) {
			Show(t.GetChild(i), indent + "    ");
		}
	}
}
