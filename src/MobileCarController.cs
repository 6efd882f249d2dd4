using UnityEngine;

/// <summary>
/// The truck's driving input, as the on-screen controls and the gear lever set it.
/// </summary>
public class MobileCarController : MonoBehaviour {

	public bool throttle;
	public bool handBrake;
	public bool forward = true;
	public float steer;

	public void setThrottle() {
		throttle = true;
	}

	public void unsetThrottle() {
		throttle = false;
	}

	public void setHandBrake() {
		handBrake = true;
	}

	public void unsetHandBrake() {
		handBrake = false;
	}

	public float getSteerValue() {
		return steer;
	}

	public void setSteerValue(float value) {
		steer = Mathf.Clamp(value, -1f, 1f);
	}

	public void setDirection(bool isForward) {
		forward = isForward;
	}
}
