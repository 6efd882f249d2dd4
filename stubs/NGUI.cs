// Stand-in for the NGUI interface kit: only the calls the scripts make. Nothing is drawn, and
// UIPlayTween has no tweeners to play.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1f, 1f, 1f);
}

public class UI2DSprite : MonoBehaviour {
	public Color color = new Color(1f, 1f, 1f);
	public Sprite sprite2D;
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go != null) {
			go.SetActive(state);
		}
	}
}

public class UIProgressBar : MonoBehaviour {
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	private float mValue;

	public float value {
		get { return mValue; }
		// Setting value here only clamps it; NGUI's UIProgressBar also updates its drawing and
		// runs its onChange handlers.
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UIScrollBar : UIProgressBar {
	private float mSize;

	public float barSize {
		get { return mSize; }
		set { mSize = Mathf.Clamp(value, 0f, 1f); }
	}
}

// Moves its object's localPosition to the target over the next frames and stops there.
public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength;
	public bool moving;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) {
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.moving = true;
		return sp;
	}

	void Update() {
		if (!moving) {
			return;
		}
		float t = 1f - (float)Math.Exp(-strength * Time.deltaTime);
		Vector3 p = transform.localPosition;
		p = new Vector3(Mathf.Lerp(p.x, target.x, t), Mathf.Lerp(p.y, target.y, t), Mathf.Lerp(p.z, target.z, t));
		if (Math.Abs(p.x - target.x) + Math.Abs(p.y - target.y) + Math.Abs(p.z - target.z) < 0.5f) {
			p = target;
			moving = false;
		}
		transform.localPosition = p;
	}
}

public class UIPlayTween : MonoBehaviour {
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;
	public bool resetOnPlay;

	public void Play(bool forward) {
	}
}
