/*
 * Runs a two-position gear lever for the truck: each press toggles forward and reverse, and Update
 * slides the handle between y = 23 and y = -23 over about 0.2 s while sending that direction to
 * MobileCarController. While the lever is enabled, the Drivetrain's autoReverse is off.
 */
using UnityEngine;

public class GearShift : MonoBehaviour {
	public GameObject handle;
	
	bool isAnimating = false;
	float animationTime = 0f;

	Drivetrain truckScript;
	MobileCarController ctrl;

	bool isForward = true;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable() {
		this.handle.transform.localPosition = new Vector3(this.handle.transform.localPosition.x, 23f, this.handle.transform.localPosition.z);

		this.truckScript = GameController.getInstance().truck.GetComponent<Drivetrain>();
		this.ctrl = GameController.getInstance().truck.GetComponent<MobileCarController>();

		// The lever chooses the direction itself, so autoReverse stays off until OnDisable
		// restores it.
		this.truckScript.autoReverse = false;
		this.isForward = true;
		this.ctrl.setDirection(true);
	}

	void OnDisable() {
		this.truckScript.autoReverse = true;
		this.ctrl.setDirection(true);
	}
	
	// Update is called once per frame
	void Update () {
		if (isAnimating) {
			animationTime += Time.deltaTime;
			if (isForward) {
				// Lerp clamps t to 1, so the handle stops exactly at the end; at 0.1 s, t = 0.5
				// and y = 0.
				this.handle.transform.localPosition = new Vector3(this.handle.transform.localPosition.x,
                                            			Mathf.Lerp(-23f, 23f, animationTime * 5f),
                                            			this.handle.transform.localPosition.z);
				this.ctrl.setDirection(true);
			} else {
				this.handle.transform.localPosition = new Vector3(this.handle.transform.localPosition.x,
                                            			Mathf.Lerp(23f, -23f, animationTime * 5f),
                                            			this.handle.transform.localPosition.z);
				this.ctrl.setDirection(false);
			}
			// 0.2 s matches the speed factor of 5, which makes 0.2 × 5 = 1.
			if (animationTime > .2f) {
				this.isAnimating = false;
				this.animationTime = 0f;
			}
 		}
	}
	 
	public void Reset() {
		
		this.isForward = true;
		this.isAnimating = false;
		// ctrl is cached in OnEnable.
		this.ctrl.setDirection(true);
		this.handle.transform.localPosition = new Vector3(handle.transform.localPosition.x, 
		                                                  23f, 
		                                                  handle.transform.localPosition.z);

	}

	void OnPress (bool isPressed) {
		// Presses during the slide are ignored, so the lever cannot flip mid-animation.
		if (isPressed && !this.isAnimating) {
			this.isForward = !this.isForward;
			this.isAnimating = true;
		}
	}
}
