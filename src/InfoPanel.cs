/*
 * Animates four stat bars by growing their x scale from zero to target values given beforehand
 * through the setters. Setting isAnimating starts a run that lasts about one second of frame time
 * in Update. After that the flag and the timer reset.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour {

	public GameObject acceleration;
	public GameObject speed;
	public GameObject weight;
	public GameObject handling;

	public GameObject truck1Image;
	public GameObject truck2Image;
	public GameObject truck3Image;

    public bool isAnimating;

	private float accFloat;
	private float speedFloat;
	private float weightFloat;
	private float handlingFloat;

	private float animationTime;

	// Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
        if(isAnimating) {
			// Partway through, an animationTime of 0.5 and a target of 0.8 give a scale of 0.4.
			// Mathf.Lerp clamps t, so the frame that passes 1 sets each bar to its full target.
			if(animationTime < 1) {
	            animationTime += Time.deltaTime;
	            acceleration.transform.localScale = new Vector3(Mathf.Lerp(0,accFloat,animationTime), 1, 1);
	            speed.transform.localScale = new Vector3(Mathf.Lerp(0,speedFloat,animationTime), 1, 1);
	            weight.transform.localScale = new Vector3(Mathf.Lerp(0,weightFloat,animationTime), 1, 1);
	            handling.transform.localScale = new Vector3(Mathf.Lerp(0,handlingFloat,animationTime), 1, 1);
	        } else {
				isAnimating = false;
				animationTime = 0;
			}
        }
    }

	public void setAcceleration(float val) {
		accFloat = val;
	}

	public void setSpeed(float val) {
		speedFloat = val;
	}

	public void setWeight(float val) {
		weightFloat = val;
	}

	public void setHandling(float val) {
		handlingFloat = val;
	}
}
