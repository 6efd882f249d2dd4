using UnityEngine;

/// <summary>
/// The difficulty panel; refreshes the locks of its cards and of free ride for the chosen truck.
/// </summary>
public class Difficulties : MonoBehaviour {

	public void updateBackgrounds() {
		foreach (DifficultySelection card in GetComponentsInChildren<DifficultySelection>()) {
			card.checkBackgrounds();
		}
		foreach (FreeRide freeRide in GetComponentsInChildren<FreeRide>()) {
			freeRide.checkBackgrounds();
		}
	}
}
