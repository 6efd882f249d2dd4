/*
 * Scores a finished level and fills in the end-of-level panel once, each time the panel's object
 * is enabled. It reads the elapsed time, fail counters, checkpoint count and win flag from the
 * shared GameController instance, and the target time and badge flags from the current level
 * returned by Levels.getLevel. The final pose of the truck's trailer, or of the truck against the
 * "Objective" object, gives a precision score. Clean, precision and speed scores then decide which
 * badges light up, whether the result is saved and the next level is unlocked, and whether the win
 * panel or the lost panel is shown.
 */
using UnityEngine;

public class ConstructionEndPanel : MonoBehaviour
{
		public float maxTime = 30;
		public GameObject gameWinPanel;
		public GameObject gameLostPanel;
		public UILabel targetTimeLabel;
		public UILabel timerLabel;
		public UILabel timescoreScore;
		public UILabel cleanScore;
		public UILabel precisionScore;
		public UILabel sumLabel;
		public GameObject proBadge;
		public GameObject cleanBadge;
		public GameObject speedBadge;
		public GameObject parkingBadge;
		public GameObject cleanBg;
		public GameObject speedBg;
		public GameObject parkingBg;
		public GameObject cleanLabel;
		public GameObject speedLabel;
		public GameObject parkingLabel;
		public GameObject highscore;
		public GameObject completedLevel;
		public GameObject nextLevel;
		public GameObject skipLevel;
		public GameObject share;
		public GameObject achievementButton;
		public GameObject adButton;

	/// <summary>
	/// All work happens here rather than in Start, so the panel recomputes the result every time it
	/// is re-enabled after a run.
	/// </summary>
	void OnEnable ()
		{
				// Elapsed time includes the fail-time penalty and is rounded up to whole seconds
				// before display, e.g. 124.3 s becomes 125, shown as "02:05".
				int timer = (int)Mathf.Ceil (GameController.getInstance ().timer + GameController.getInstance ().failTime);
				int seconds = timer % 60;
				int minutes = (timer - seconds) / 60;
				timerLabel.text = minutes.ToString ().PadLeft (2, '0') + ":" + seconds.ToString ().PadLeft (2, '0'); 

				// TimeNeed is already whole seconds, so the target is split into minutes and
				// seconds without rounding.
				int targetTime = Levels.getLevel ().TimeNeed;
				int targetSeconds = targetTime % 60;
				int targetMinutes = (targetTime - targetSeconds) / 60;
				targetTimeLabel.text = targetMinutes.ToString ().PadLeft (2, '0') + ":" + targetSeconds.ToString ().PadLeft (2, '0'); 
		
				int sum = 0;

				// Calculate rotation difference
				GameObject truck = GameController.getInstance ().truck;
		
				// The truck's world rotation is the reference that the trailer or the objective is
				// measured against.
				Vector3 startingRot = truck.transform.rotation.eulerAngles;
				float diffRot = 0;
				if (truck.GetComponent<Truck>().trailer != null) {
						Vector3 trailerRot = truck.GetComponent<Truck>().trailer.transform.localRotation.eulerAngles;
						// With a trailer, the misalignment is the sum of the signed x and y
						// differences (each in -180..180) between the truck's world rotation and
						// the trailer's local rotation.
						diffRot = Mathf.DeltaAngle (startingRot.x, trailerRot.x) + Mathf.DeltaAngle (startingRot.y, trailerRot.y);
				} else {
						GameObject objective = GameObject.Find ("Objective");
						if (objective != null) {
								// Rounding and mapping 180 to 0 lets the objective count the same
								// whichever way round it faces, e.g. truck y 178 against objective
								// y 0 gives DeltaAngle -178, which the next step folds to 2.
								int objX = (int)Mathf.Round (objective.transform.rotation.eulerAngles.x);
								int objY = (int)Mathf.Round (objective.transform.rotation.eulerAngles.y);
								if (objX == 180) {
										objX = 0;
								}
								if (objY == 180) {
										objY = 0;
								}
				
								Debug.Log (startingRot.x + " " + startingRot.y);
								Debug.Log (objY);
								Debug.Log (objX + " " + objY);
				
								diffRot = Mathf.DeltaAngle (startingRot.x, objX) + Mathf.DeltaAngle (startingRot.y, objY);
				
								// Folds the difference into -90..90, so parking facing the
								// opposite way is scored like parking straight.
								if (diffRot > 90) {
										diffRot -= 180;
								}
				
								if (diffRot < -90) {
										diffRot += 180;
								}
								Debug.Log (diffRot);
						}
				}

				// 6 divided by the number of occupied checkpoints: 6 active gives 1 and adds
				// nothing to the precision penalty, 3 active gives 2 and drives precision to 0,
				// and 0 active leaves it at 0.
				float checkpointsDiff = 0;
				if (GameController.getInstance ().checkpointsActive > 0)
						checkpointsDiff = 6f / GameController.getInstance ().checkpointsActive;

				if (diffRot < 0) {
						diffRot *= -1;
				}
				if (diffRot > 360) {
						diffRot /= 360;
				}

				// The first 1.4 degrees of misalignment cost nothing, and the result stays between
				// 0.0001 and 90.
				diffRot = Mathf.Clamp (diffRot - 1.4f, 0.0001f, 90);
		
				Debug.Log (diffRot);
				Debug.Log (checkpointsDiff);
				Debug.Log (diffRot / 14 + (checkpointsDiff - 1));
		
				// Calculate Points
				int cleanPoints = Mathf.Clamp (2000 - (GameController.getInstance ().failPoints * 300), 0, 2000);
				// Mathf.Lerp clamps its factor to 0..1; with 6 active checkpoints a 2.8 degree
				// error becomes 1.4, factor 0.1, giving 1800 points, and 15.4 degrees or more
				// gives 0. Clean points above lose 300 per fail, so 3 fails leave 1100 and 7 or
				// more leave 0.
				int precisionPoints = (int)Mathf.Lerp (2000, 0, diffRot / 14 + (checkpointsDiff - 1));
		
				// The factor is elapsed time over twice the target, e.g. 30 s against a 60 s
				// target gives 0.25 and 3750 points; 120 s or more gives 0.
				int timePoints = (int)Mathf.Lerp (5000, 0, ((GameController.getInstance ().timer + GameController.getInstance ().failTime) / ((Levels.getLevel ().TimeNeed) * 2)));
		
				// The sum is taken before a loss zeroes clean and precision, but the lost branch
				// below overwrites the sum label with "0" anyway.
				sum += cleanPoints;
				sum += precisionPoints;
				sum += timePoints;
		
				if (!GameController.getInstance ().won) {
						cleanPoints = 0;
						precisionPoints = 0;
				}
		
				timescoreScore.text = timePoints.ToString ();
				cleanScore.text = cleanPoints.ToString ();
				precisionScore.text = precisionPoints.ToString ();
				sumLabel.text = sum.ToString (); 
		
				int numberOfBadges = 0;

				// Each earned badge is highlighted and its flag on the level is set; flags are
				// only ever set to true here, never cleared.
				if (cleanPoints == 2000) {
						cleanBadge.GetComponent<UI2DSprite> ().color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
						cleanScore.color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
						cleanLabel.GetComponent<UILabel> ().color = new Color (0.8784314f, 0.8666667f, 0.7529412f);
						NGUITools.SetActive (cleanBg, true);
						Levels.getLevel ().CleanBadge = true;
						numberOfBadges++;
				} else {
						cleanBadge.GetComponent<UI2DSprite> ().color = new Color (0 / 255f, 10 / 255f, 0 / 255f, 88 / 255f);
						cleanScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						cleanLabel.GetComponent<UILabel> ().color = new Color (0, 0, 0);
						NGUITools.SetActive (cleanBg, false);
				}
		
				// Over 1600 points means a Lerp factor below 0.2, e.g. under 4.2 degrees of error
				// when 6 checkpoints are active.
				if (precisionPoints > 1600) {
					parkingBadge.GetComponent<UI2DSprite> ().color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
						precisionScore.color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
					parkingLabel.GetComponent<UILabel> ().color = new Color (0.8784314f, 0.8666667f, 0.7529412f);
						NGUITools.SetActive (parkingBg, true);
						Levels.getLevel ().ParkingBadge = true;
						numberOfBadges++;
				} else {
						parkingBadge.GetComponent<UI2DSprite> ().color = new Color (0 / 255f, 10 / 255f, 0 / 255f, 88 / 255f);
						precisionScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						parkingLabel.GetComponent<UILabel> ().color = new Color (0, 0, 0);
						NGUITools.SetActive (parkingBg, false);
				}
		
				// A won run compares the rounded-up time with the target, so a 60.2 s run misses a
				// 60 s target.
				if (GameController.getInstance ().won && timer <= targetTime) {
						speedBadge.GetComponent<UI2DSprite> ().color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
						timescoreScore.color = new Color (0.99607843f, 0.91764706f, 0.078431375f);
						speedLabel.GetComponent<UILabel> ().color = new Color (0.8784314f, 0.8666667f, 0.7529412f);
						NGUITools.SetActive (speedBg, true);
						Levels.getLevel ().SpeedBadge = true;
						numberOfBadges++;
				} else {
						speedBadge.GetComponent<UI2DSprite> ().color = new Color (0 / 255f, 10 / 255f, 0 / 255f, 88 / 255f);
				timescoreScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						speedLabel.GetComponent<UILabel> ().color = new Color (0, 0, 0);
						NGUITools.SetActive (speedBg, false);
				}

				// Hidden on every enable so a pro badge from an earlier run never lingers; it
				// returns only when all three badges are earned.
				NGUITools.SetActive (proBadge, false);

				// A won run with no badge falls to the else branch and is shown as lost, without
				// saving.
				if (GameController.getInstance ().won && numberOfBadges > 0) {
					if (numberOfBadges == 3) {
						NGUITools.SetActive (proBadge, true);
					}

						completedLevel.GetComponent<UILabel> ().text = "you have completed level " + Levels.currentLevel;
						NGUITools.SetActive (adButton, false);
						NGUITools.SetActive (skipLevel, false);
						NGUITools.SetActive (share, true);
						NGUITools.SetActive (achievementButton, true);
						NGUITools.SetActive (nextLevel, true);
						// Score is assigned before the comparison, so the highscore marker depends
						// on how the level compares the new Score with HighScore.
						Levels.getLevel ().Score = sum;
						if (Levels.getLevel ().Score > Levels.getLevel ().HighScore) {
								NGUITools.SetActive (highscore, true);
						} else {
								NGUITools.SetActive (highscore, false);
						}
			
						// Level 32 is treated as the last here, so it offers no next-level button.
						if (Levels.getLevel ().Number == 32) {
								NGUITools.SetActive (nextLevel, false);
						}
			
						// Save Progress
						if (Levels.getLevel ().save ()) {
								// Unlocking happens only after save reports success, and never
								// past level 32.
								if (Levels.getLevel ().Number < 32) {
										Levels.getInstance ().unlockLevel ();
								}
						}
			
						NGUITools.SetActive (gameWinPanel, true);
						NGUITools.SetActive (gameLostPanel, false);
				} else {
						// Restores the lost layout: retry-style buttons on, win-only buttons off,
						// all badges and labels dimmed.
						NGUITools.SetActive (adButton, true);
						NGUITools.SetActive (skipLevel, true);
						NGUITools.SetActive (share, false);
						NGUITools.SetActive (achievementButton, false);
						NGUITools.SetActive (nextLevel, false);
						NGUITools.SetActive (highscore, false);
						
						NGUITools.SetActive (cleanBg, false);
						NGUITools.SetActive (speedBg, false);
						NGUITools.SetActive (parkingBg, false);

						cleanBadge.GetComponent<UI2DSprite> ().color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						parkingBadge.GetComponent<UI2DSprite> ().color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						speedBadge.GetComponent<UI2DSprite> ().color = new Color (135 / 255f, 133 / 255f, 119 / 255f);

						cleanScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						cleanLabel.GetComponent<UILabel> ().color = new Color (0f, 0f, 0f);
						precisionScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						parkingLabel.GetComponent<UILabel> ().color = new Color (0, 0, 0);
						timescoreScore.color = new Color (135 / 255f, 133 / 255f, 119 / 255f);
						speedLabel.GetComponent<UILabel> ().color = new Color (0, 0, 0);
				
						// The scores computed above are discarded for display.
						timescoreScore.text = "0";
						cleanScore.text = "0";
						precisionScore.text = "0";
						sumLabel.text = "0";

						NGUITools.SetActive (gameLostPanel, true);
						NGUITools.SetActive (gameWinPanel, false);
				}
		}

		void Update ()
		{
		}
}
