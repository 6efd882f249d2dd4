using UnityEngine;

/// <summary>
/// Runs one level: the timer, the hits and the checkpoints in the objective, and its end.
/// </summary>
public class GameController : MonoBehaviour {

	public GameObject truck;
	public GameObject endPanel;

	public float timer;
	public float failTime;
	public int failPoints;
	public bool won;
	public int checkpointsActive;

	private bool finished;

	private static GameController _instance;

	public static GameController getInstance() {
		if (_instance == null && GameObject.Find("GameController") != null) {
			_instance = GameObject.Find("GameController").GetComponent<GameController>();
		}

		return _instance;
	}

	void Update() {
		if (!finished) {
			timer += Time.deltaTime;
		}
	}

	/// <summary>
	/// The level is won when the truck stands in the objective; the end panel scores it.
	/// </summary>
	public void finishLevel() {
		won = checkpointsActive > 0;
		finished = true;
		NGUITools.SetActive(endPanel, true);
	}

	public void skipLevel() {
		CustomPaymentSystem.buyItem("skip_level", gameObject);
	}

	public void nextSkipedLevel() {
		Levels.getInstance().unlockLevel();
		Levels.setLevel(Levels.currentLevel + 1);
		Application.LoadLevel("preGame");
	}
}
