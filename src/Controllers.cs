/*
 * Routes on-screen driving input to the truck's MobileCarController and keeps the player's control
 * settings in PlayerPrefs. Start caches the controller, truck and optional trailer from
 * GameController, so the button handlers work only after Start has run. Steering buttons start and
 * stop named coroutines that ramp the steer value toward -1, 1 or back to 0, and the held-side
 * flags decide which ramp runs. Static accessors read or write sensitivity, gear shift and the
 * chosen controller scheme, creating missing PlayerPrefs keys with defaults on first read.
 */
using UnityEngine;
using System.Collections;

public class Controllers : MonoBehaviour
{
		/// <summary>
		/// Default used only until a value is stored; getSensitivity writes it to PlayerPrefs on
		/// first call.
		/// </summary>
		private static float _sensitivity = 0.5f; 
		private static bool _gearshift;

		/// <summary>
		/// Cached by getInstance; stays null until an object named "Controlls" with this component
		/// exists.
		/// </summary>
		private static Controllers _instance;

		private MobileCarController mobileCtrl;
		private Truck truck;
		private Trailer trailer;
		
		/// <summary>
		/// Track which steering button is held, so pressing one side cancels the other and release
		/// only recentres when neither is held.
		/// </summary>
		private bool isSteeringLeft;
		private bool isSteeringRight;
		
		private float steeringLeftTime;
		private float steeringRightTime;
		private float steeringIdleTime;

		public enum controllerTypes
		{
				LEFT,
				RIGHT,
				TILE,
				WHEEL
		};

		public static controllerTypes activeController;

		void Start ()
		{
				// Assumes GameController already has a truck carrying both components; the trailer
				// is optional and stays null without one.
				mobileCtrl = GameController.getInstance ().truck.GetComponent<MobileCarController> ();
				truck = GameController.getInstance ().truck.GetComponent<Truck> ();
				if (truck.trailer != null) {
						trailer = truck.trailer.GetComponent<Trailer> ();
				}
		}

		void Update ()
		{
		
		}

		/// <summary>
		/// Looks the object up by name only while nothing is cached, so it returns null when the
		/// scene has no "Controlls" object.
		/// </summary>
		public static Controllers getInstance ()
		{
				if (_instance == null && GameObject.Find ("Controlls") != null) {
						_instance = GameObject.Find ("Controlls").GetComponent<Controllers> ();
				}
		
				return _instance;
		}

		/// <summary>
		/// The first call stores the default, later calls reload the stored value, so a value saved
		/// by setSensitivity survives restarts.
		/// </summary>
		public static float getSensitivity ()
		{
				if (!PlayerPrefs.HasKey ("Controlls_Sensitivity")) {
						PlayerPrefs.SetFloat ("Controlls_Sensitivity", _sensitivity);
				} else {
						_sensitivity = PlayerPrefs.GetFloat ("Controlls_Sensitivity");
				}
		
				return _sensitivity;
		}

		public static void setSensitivity (float sens)
		{
				PlayerPrefs.SetFloat ("Controlls_Sensitivity", sens);
				_sensitivity = sens;
		}

		public static void setGearShift (bool hasGearShift)
		{
				if (hasGearShift) {
						PlayerPrefs.SetInt ("Controlls_GearShift", 1);
				} else {
						PlayerPrefs.SetInt ("Controlls_GearShift", 0);
				}
				_gearshift = hasGearShift;
		}
		
		/// <summary>
		/// Stored as an int because PlayerPrefs has no bool; any non-zero value reads as true, and
		/// a missing key is created as 0.
		/// </summary>
		public static bool getGearShift ()
		{
				if (!PlayerPrefs.HasKey ("Controlls_GearShift")) {
						PlayerPrefs.SetInt ("Controlls_GearShift", 0);
						_gearshift = false;
				} else {
						if (PlayerPrefs.GetInt ("Controlls_GearShift") == 0) {
								_gearshift = false;
						} else {
								_gearshift = true;
						}
				}
		
				return _gearshift;
		}

		public void setThrottle ()
		{
				mobileCtrl.setThrottle ();
		}

		public void unsetThrottle ()
		{
				mobileCtrl.unsetThrottle ();
		}

		public void setSteerLeft ()
		{
				// Repeated press events while the button is held are ignored, so the ramp is not
				// restarted from its current time.
				if (!isSteeringLeft) {
						isSteeringLeft = true;
						isSteeringRight = false;
						// Coroutines started by name can only be stopped by the same name, so
						// these strings must match the method names.
						StopCoroutine ("SteerRight");
						StopCoroutine ("SteerIdle");
						StartCoroutine ("SteerLeft");
				}
		}

		public void unsetSteerLeft ()
		{
				isSteeringLeft = false;
				StopCoroutine ("SteerLeft");
				// Centres only when the other side is not held, so the two ramps don't fight.
				if (!isSteeringRight) {
						StartCoroutine ("SteerIdle");
				}
				steeringLeftTime = 0;
		}

		public void setSteerRight ()
		{
				if (!isSteeringRight) {
						isSteeringRight = true;
						isSteeringLeft = false;
						StopCoroutine ("SteerIdle");
						StopCoroutine ("SteerLeft");
						StartCoroutine ("SteerRight");
				}
		}

		public void unsetSteerRight ()
		{
				isSteeringRight = false;
				StopCoroutine ("SteerRight");
				if (!isSteeringLeft) {
						StartCoroutine ("SteerIdle");
				}
				steeringRightTime = 0;
		}

		public void setHandBrake ()
		{
				mobileCtrl.setHandBrake ();
				truck.turnOnLights ();
		}

		public void unsetHandBrake ()
		{
				mobileCtrl.unsetHandBrake ();
				truck.turnOffLights ();
		}

		/// <summary>
		/// Starts its time at 1 minus the absolute steer value, e.g. 0.6 gives 0.4, and adds frame
		/// time, so the wheel snaps to exactly 0 when the time reaches 1, here after 0.6 s; a
		/// centred wheel skips the loop.
		/// </summary>
		IEnumerator SteerIdle ()
		{
				
				if (mobileCtrl.getSteerValue () > 0f) {
						steeringIdleTime = 1f - mobileCtrl.getSteerValue ();
				} else {
						steeringIdleTime = 1f + mobileCtrl.getSteerValue ();
				}
				while (mobileCtrl.getSteerValue () != 0f) {
						steeringIdleTime += Time.deltaTime;
						mobileCtrl.setSteerValue (Mathf.Lerp (mobileCtrl.getSteerValue (), 0f, steeringIdleTime));
						yield return new WaitForEndOfFrame ();
				}
		}

		IEnumerator SteerLeft ()
		{
				// The time starts at 0 and only grows, so this loop keeps running until
				// StopCoroutine ends it on release or when steering right.
				while (steeringLeftTime > -1) {
						steeringLeftTime += Time.deltaTime / 5f;
						mobileCtrl.setSteerValue (Mathf.Lerp (mobileCtrl.getSteerValue (), -1f, steeringLeftTime));
						yield return new WaitForEndOfFrame ();
				}
		}

		IEnumerator SteerRight ()
		{
				// Each frame moves a growing fraction of the way to full right; the fraction
				// reaches 1 after 5 s of held input, which sets the steer value to exactly 1 and
				// ends the loop.
				while (steeringRightTime < 1) {
						steeringRightTime += Time.deltaTime / 5f;
						mobileCtrl.setSteerValue (Mathf.Lerp (mobileCtrl.getSteerValue (), 1f, steeringRightTime));
						yield return new WaitForEndOfFrame ();
				}
		}

		/// <summary>
		/// Keys are checked in the order left, right, tile, wheel, so if several are 1 the last one
		/// wins; with none set, LEFT is stored and returned.
		/// </summary>
		public static controllerTypes getActiveController ()
		{
				bool alreadySet = false;
				if (!PlayerPrefs.HasKey ("controller_left")) {
						PlayerPrefs.SetInt ("controller_left", 0);
				} else if (PlayerPrefs.GetInt ("controller_left") == 1) {
						alreadySet = true;
						activeController = controllerTypes.LEFT;
				}
		
				if (!PlayerPrefs.HasKey ("controller_right")) {
						PlayerPrefs.SetInt ("controller_right", 0);
				} else if (PlayerPrefs.GetInt ("controller_right") == 1) {
						alreadySet = true;
						activeController = controllerTypes.RIGHT;
				}
		
				if (!PlayerPrefs.HasKey ("controller_tile")) {
						PlayerPrefs.SetInt ("controller_tile", 0);
				} else if (PlayerPrefs.GetInt ("controller_tile") == 1) {
						alreadySet = true;
						activeController = controllerTypes.TILE;
				}
		
				if (!PlayerPrefs.HasKey ("controller_wheel")) {
						PlayerPrefs.SetInt ("controller_wheel", 0);
				} else if (PlayerPrefs.GetInt ("controller_wheel") == 1) {
						alreadySet = true;
						activeController = controllerTypes.WHEEL;
				}
		
				if (!alreadySet) {
						PlayerPrefs.SetInt ("controller_left", 1);
						activeController = controllerTypes.LEFT;
				}
		
				return activeController;
		}

		public static void setController (controllerTypes controller)
		{
				PlayerPrefs.SetInt ("controller_left", 0);
				PlayerPrefs.SetInt ("controller_right", 0);
				PlayerPrefs.SetInt ("controller_tile", 0);
				PlayerPrefs.SetInt ("controller_wheel", 0);
		
				// Releases throttle, steering and handbrake on the live instance, if one exists,
				// so no held input carries over to the new scheme.
				Controllers instance = getInstance ();
		
				if (instance != null) {
						instance.unsetThrottle ();
						instance.unsetSteerLeft ();
						instance.unsetSteerRight ();
						instance.unsetHandBrake ();
				}
		
				switch (controller) {
				case controllerTypes.LEFT:
						PlayerPrefs.SetInt ("controller_left", 1);
						activeController = controllerTypes.LEFT;
						break;
				case controllerTypes.RIGHT:
						PlayerPrefs.SetInt ("controller_right", 1);
						activeController = controllerTypes.RIGHT;
						break;
				case controllerTypes.TILE:
						PlayerPrefs.SetInt ("controller_tile", 1);
						activeController = controllerTypes.TILE;
						break;
				case controllerTypes.WHEEL:
						PlayerPrefs.SetInt ("controller_wheel", 1);
						activeController = controllerTypes.WHEEL;
						break;
				}
		}

	/// <summary>
	/// Because q and -q are the same rotation, this equals negating x and y while keeping z and w.
	/// </summary>
	public static Quaternion ConvertRotation(Quaternion q)
	{
		return new Quaternion (q.x, q.y, -q.z, -q.w);	
	}
	
	/// <summary>
	/// Gives a rotation about z matching the current screen orientation; any orientation not listed
	/// gets identity.
	/// </summary>
	public static Quaternion GetRotFix()
	{
		if (Screen.orientation == ScreenOrientation.Portrait)
			return Quaternion.identity;
		
		if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			return Quaternion.Euler(0, 0, -90);
		
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
			return Quaternion.Euler(0, 0, 90);

		if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
			return Quaternion.Euler(0, 0, 180);
		
		else return Quaternion.identity;
	}
}
