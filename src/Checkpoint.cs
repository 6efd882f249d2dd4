using UnityEngine;

/// <summary>
/// Counts how many trigger volumes tagged "Objective" currently overlap this checkpoint, kept in
/// the shared GameController counter.
/// </summary>
public class Checkpoint : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Objective") {
			GameController.getInstance().checkpointsActive++;
		}
	}

	void OnTriggerExit (Collider col) {
		// The counter never goes below zero, so an exit without a matching enter is ignored.
		if (col.gameObject.tag == "Objective" && GameController.getInstance().checkpointsActive > 0) {
			GameController.getInstance().checkpointsActive--;
		}
	}
}
