using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings one menu panel into view and remembers the ones before it. All panels stay active, so
/// GameObject.Find still finds them; the shown one sits at x 0 and the others are moved aside.
/// </summary>
public class MenuController : MonoBehaviour {

	public GameObject[] panels;

	private static MenuController _instance;

	private GameObject current;
	private Stack<GameObject> previous = new Stack<GameObject>();

	void Awake() {
		current = panels[0];
		place();
	}

	public static MenuController getInstance() {
		if (_instance == null && GameObject.Find("MenuController") != null) {
			_instance = GameObject.Find("MenuController").GetComponent<MenuController>();
		}

		return _instance;
	}

	public void Show(string name) {
		foreach (GameObject panel in panels) {
			if (panel.name == name && panel != current) {
				previous.Push(current);
				current = panel;
			}
		}
		place();
	}

	public void goBack() {
		if (previous.Count > 0) {
			current = previous.Pop();
		}
		place();
	}

	private void place() {
		foreach (GameObject panel in panels) {
			panel.transform.localPosition = new Vector3(panel == current ? 0f : 2000f, 0f, 0f);
		}
	}
}
