using UnityEngine;

/// <summary>
/// The level pages' panel, with the sprites of the page dots.
/// </summary>
public class UILevelPaggination : MonoBehaviour {

	public Sprite active;
	public Sprite inactive;
}
