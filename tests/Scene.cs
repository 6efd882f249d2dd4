/*
 * Base class for both test classes: xUnit builds one instance per test, so the constructor resets
 * shared static state, redirects the console into output and starts the host, and Dispose undoes
 * this. Parallel runs are disabled for the assembly because that state is process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game at "Menu" as the host does, and leaves no state behind.
public abstract class Scene : IDisposable {
	/// <summary>
	/// Captured once when the type initialises, before any test redirects the console, so Dispose
	/// can restore it.
	/// </summary>
	static readonly TextWriter stdout = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected Scene() {
		// Reset runs before Host.Start so the game starts from default preferences and the truck 1
		// normal selection.
		Reset();
		Console.SetOut(output);
		Host.Start();
	}

	public void Dispose() {
		Console.SetOut(stdout);
		Reset();
	}

	static void Reset() {
		Controllers.setSensitivity(0.5f);
		PlayerPrefs.DeleteAll();
		CustomPaymentSystem.paid = false;
		Screen.orientation = ScreenOrientation.Portrait;
		Levels.setTruck(Levels.TruckTypes.TRUCK_1);
		Levels.setMode(Levels.Mods.CAREER);
		Levels.setDifficulty(Levels.Difficulty.NORMAL);
		Levels.setLevelType(Levels.LevelTypes.NORMAL);
		Levels.setLevel(1);
		Levels.init(Levels.LevelTypes.NORMAL, Levels.TruckTypes.TRUCK_1, Levels.Difficulty.NORMAL);
	}

	protected static void Run(params string[] lines) {
		foreach (string line in lines) {
			Host.Run(line);
		}
	}

	protected static GameObject Obj(string name) {
		return Host.Any(name);
	}

	protected static T Get<T>(string name) where T : Component {
		return Obj(name).GetComponent<T>();
	}

	protected static bool Active(string name) {
		return Obj(name).activeInHierarchy;
	}

	// The placeholder child that a component's field points at, as the scene wires it.
	protected static GameObject Part(string parent, string field) {
		// Searches direct children only; a name that is deeper down or absent returns null.
		Transform t = Obj(parent).transform;
		for (int i = 0; i < t.childCount; i++) {
			if (t.GetChild(i).gameObject.name == field) {
				return t.GetChild(i).gameObject;
			}
		}
		return null;
	}

	protected static string Text(string parent, string field) {
		return Part(parent, field).GetComponent<UILabel>().text;
	}

	protected static float X(string name) {
		return Obj(name).transform.localPosition.x;
	}
}
