/*
 * Scores a finished level and fills the end panel each time it is enabled, writing the same values
 * to every label, slider and badge in its arrays. Time, fail and checkpoint data come from
 * GameController, the target time from the current level. The rotation error against the trailer
 * or the "Objective" object gives the precision score. Clean, precision and speed scores set
 * slider widths and badges. A win with at least one badge prompts for a rating, saves the score
 * and may unlock the next level. A tween on the panel's children is then played for either
 * outcome.
 */
using UnityEngine;

public class EndPanel : MonoBehaviour
{
		public float maxTime = 30;
		public GameObject gameWinPanel;
		public GameObject gameLostPanel;
		/// <summary>
		/// Arrays let several copies of each readout, e.g. on the win and lost panels, be filled
		/// with the same value.
		/// </summary>
		public UILabel[] targetTimeLabel;
		public UILabel[] timerLabel;
		public UILabel[] timescoreLabel;
		public UILabel[] cleanLabel;
		public UILabel[] precisionLabel;
		public UILabel[] sumLabel;
		public GameObject[] cleanBadge;
		public GameObject[] speedBadge;
		public GameObject[] parkingBadge;
		public GameObject[] cleanSlider;
		public GameObject[] speedSlider;
		public GameObject[] parkingSlider;
		public GameObject highscore;
		public GameObject nextLevel;
		
		private UIPlayTween play;

		void Awake ()
		{
		}

		void OnEnable ()
		{
				// Elapsed time with fail penalty, rounded up to whole seconds, e.g. 61.2 s shows
				// as "01:02".
				int timer = (int)Mathf.Ceil (GameController.getInstance ().timer + GameController.getInstance ().failTime);
				int seconds = timer % 60;
				int minutes = (timer - seconds) / 60;
				foreach (UILabel label in timerLabel) {
						label.text = minutes.ToString ().PadLeft (2, '0') + ":" + seconds.ToString ().PadLeft (2, '0'); 
				}

				int targetTime = Levels.getLevel ().TimeNeed;
				int targetSeconds = targetTime % 60;
				int targetMinutes = (targetTime - targetSeconds) / 60;
				foreach (UILabel label in targetTimeLabel) {
						label.text = targetMinutes.ToString ().PadLeft (2, '0') + ":" + targetSeconds.ToString ().PadLeft (2, '0'); 
				}
		
				int sum = 0;

				// Calculate rotation difference
				GameObject truck = GameController.getInstance ().truck;
		
				Vector3 startingRot = truck.transform.rotation.eulerAngles;
				float diffRot = 0;
				if (truck.GetComponent<Truck>().trailer != null) {
						Vector3 trailerRot = truck.GetComponent<Truck>().trailer.transform.localRotation.eulerAngles;
						diffRot = Mathf.DeltaAngle (startingRot.x, trailerRot.x) + Mathf.DeltaAngle (startingRot.y, trailerRot.y);
				} else {
						GameObject objective = GameObject.Find ("Objective");
						if (objective != null) {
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
				
								if (diffRot > 90) {
										diffRot -= 180;
								}
				
								if (diffRot < -90) {
										diffRot += 180;
								}
								Debug.Log (diffRot);
						}
				}

				float checkpointsDiff = 0;
				// Occupied checkpoints scale the precision penalty: 6 gives 1 and adds nothing, 3
				// gives 2 and drives precision to 0.
				checkpointsDiff = 6f / GameController.getInstance ().checkpointsActive;

				if (diffRot < 0) {
						diffRot *= -1;
				}
				if (diffRot > 360) {
						diffRot /= 360;
				}

				diffRot = Mathf.Clamp (diffRot - 1.4f, 0.0001f, 90);
		
				Debug.Log (diffRot);
				Debug.Log (checkpointsDiff);
				Debug.Log (diffRot / 14 + (checkpointsDiff - 1));
		
				// Calculate Points
				int cleanPoints = Mathf.Clamp (2000 - (GameController.getInstance ().failPoints * 300), 0, 2000);
				// Factor 0.1 (1.4 degrees past the allowance, 6 checkpoints) gives 1800; Lerp
				// clamps the factor, so the result stays within 0..2000.
				int precisionPoints = (int)Mathf.Lerp (2000, 0, diffRot / 14 + (checkpointsDiff - 1));
		
				int timePoints = (int)Mathf.Lerp (5000, 0, ((GameController.getInstance ().timer + GameController.getInstance ().failTime) / ((Levels.getLevel ().TimeNeed) * 2)));
		
				sum += cleanPoints;
				sum += precisionPoints;
				sum += timePoints;
		
				if (!GameController.getInstance ().won) {
						cleanPoints = 0;
						precisionPoints = 0;
				}
		
				foreach (UILabel label in timescoreLabel) {
						label.text = timePoints.ToString ();
				}
				foreach (UILabel label in cleanLabel) {
						label.text = cleanPoints.ToString ();
				}
				foreach (UILabel label in precisionLabel) {
						label.text = precisionPoints.ToString ();
				}
				foreach (UILabel label in sumLabel) {
						label.text = sum.ToString ();
				}

				// Slider width is the fraction of the maximum score, and widths under 0.005 snap
				// to exactly 0, e.g. 8 of 2000 points gives 0.004, drawn as 0.
				foreach (GameObject obj in cleanSlider) {
						obj.transform.localScale = new Vector3 (cleanPoints / 2000f, 1f, 1f);
						if (obj.transform.localScale.x < 0.005) {
								obj.transform.localScale = new Vector3 (0f, 1f, 1f);
						}
				}
				foreach (GameObject obj in speedSlider) {
						obj.transform.localScale = new Vector3 (timePoints / 5000f, 1f, 1f);
						if (obj.transform.localScale.x < 0.005) {
								obj.transform.localScale = new Vector3 (0f, 1f, 1f);
						}
				}
				foreach (GameObject obj in parkingSlider) {
								obj.transform.localScale = new Vector3 (precisionPoints / 2000f, 1f, 1f);
						if (obj.transform.localScale.x < 0.005) {
								obj.transform.localScale = new Vector3 (0f, 1f, 1f);
						}
				}

				int numberOfBadges = 0;

				// On a loss clean and precision are already zeroed and speed needs a win, so every
				// badge ends up hidden.
				if (cleanPoints == 2000) {
						foreach (GameObject obj in cleanBadge) {
								NGUITools.SetActive (obj, true);
						}
						Levels.getLevel ().CleanBadge = true;
						numberOfBadges++;
				} else {
						foreach (GameObject obj in cleanBadge) {
								NGUITools.SetActive (obj, false);
						}
				}
		
				if (precisionPoints > 1600) {
						foreach (GameObject obj in parkingBadge) {
								NGUITools.SetActive (obj, true);
						}
						Levels.getLevel ().ParkingBadge = true;
						numberOfBadges++;
				} else {
						foreach (GameObject obj in parkingBadge) {
								NGUITools.SetActive (obj, false);
						}
				}
		
				if (GameController.getInstance ().won && timer <= targetTime) {
						foreach (GameObject obj in speedBadge) {
								NGUITools.SetActive (obj, true);
						}
						Levels.getLevel ().SpeedBadge = true;
						numberOfBadges++;
				} else {
						foreach (GameObject obj in speedBadge) {
								NGUITools.SetActive (obj, false);
						}
				}

				// Only a won run with at least one badge counts as a completed level; otherwise
				// the lost panel is shown and nothing is saved.
				if (GameController.getInstance ().won && numberOfBadges > 0) {
						// Ask to rate the app
						Rate.getInstance ().checkRate ();
			
						// Ask for Ad
						if (!PlayerPrefs.HasKey ("access")) {
							Debug.Log("game_win adwert");
						}
			
						Levels.getLevel ().Score = sum;
						if (Levels.getLevel ().Score > Levels.getLevel ().HighScore) {
								NGUITools.SetActive (highscore, true);
						} else {
								NGUITools.SetActive (highscore, false);
						}
			
						// Every eighth level up to 72 hides the next-level button on the win
						// panel.
						if (Levels.getLevel ().Number == 8 || Levels.getLevel ().Number == 16 || Levels.getLevel ().Number == 24 || Levels.getLevel ().Number == 32 || Levels.getLevel ().Number == 40 || Levels.getLevel ().Number == 48 || Levels.getLevel ().Number == 56 || Levels.getLevel ().Number == 64 || Levels.getLevel ().Number == 72) {
								NGUITools.SetActive (nextLevel, false);
						}
			
						// Save Progress
						if (Levels.getLevel ().save ()) {
								Debug.Log("LevelNumber" + Levels.getLevel().Number);
								// Unlocking happens only after save reports success, and only for
								// levels numbered below 73.
								if (Levels.getLevel ().Number < 73) {
										Levels.getInstance ().unlockLevel ();
								}
						}
			
						NGUITools.SetActive (gameWinPanel, true);
						NGUITools.SetActive (gameLostPanel, false);
				} else {
						// Score labels are reset to "0", while the sliders keep the widths set
						// above.
						NGUITools.SetActive (highscore, false);
				
						foreach (UILabel label in timescoreLabel) {
								label.text = "0";
						}
						foreach (UILabel label in cleanLabel) {
								label.text = "0";
						}
						foreach (UILabel label in precisionLabel) {
								label.text = "0";
						}
						foreach (UILabel label in sumLabel) {
								label.text = "0";
						}

						NGUITools.SetActive (gameLostPanel, true);
						NGUITools.SetActive (gameWinPanel, false);
				}

				// Raise the numbers
				play = new UIPlayTween ();
				// resetOnPlay restarts the tweens from their start, so the numbers animate again
				// on every enable, win or loss.
				play.tweenTarget = gameObject;
				play.tweenGroup = 1;
				play.includeChildren = true;
				play.resetOnPlay = true;
				play.Play (true);
		}

		void Update ()
		{
		}
}
