using UnityEngine;

/// <summary>
/// The truck: its trailer, its brake lights, and the penalty for each hit.
/// </summary>
public class Truck : MonoBehaviour {

	public GameObject trailer;
	public GameObject[] brakeLights;
	public float hitPenalty = 5f;

	public void turnOnLights() {
		foreach (GameObject brakeLight in brakeLights) {
			NGUITools.SetActive(brakeLight, true);
		}
	}

	public void turnOffLights() {
		foreach (GameObject brakeLight in brakeLights) {
			NGUITools.SetActive(brakeLight, false);
		}
	}

	void OnCollisionEnter(Collision collision) {
		GameController.getInstance().failPoints++;
		GameController.getInstance().failTime += hitPenalty;
	}
}
