/*
 * Binds an NGUI scroll bar to one setting: music volume, sound volume or control sensitivity.
 * Start loads the current value into the bar and subscribes OnChange. OnChange writes the bar's
 * value back to SoundManager or Controllers when a drag ends.
 */
using UnityEngine;

public class CustomSettingsScroll : MonoBehaviour {

	public UI2DSprite foreground;

	protected UIScrollBar scroll;

    public enum ScrollType {
        MUSIC,
        SOUND,
		SENSIVITY
    }

    public ScrollType type;

    public virtual void Start()
    {
        scroll = gameObject.GetComponent<UIScrollBar>();
        // Only the end of a drag saves the value, so positions passed through while dragging are
        // not written.
        scroll.onDragFinished += OnChange;
        switch (type)
        {
            case ScrollType.MUSIC:
                scroll.value = SoundManager.getInstance().GetMusicValue();
                break;
            case ScrollType.SOUND:
                scroll.value = SoundManager.getInstance().GetSoundValue();
                break;
			case ScrollType.SENSIVITY:
                scroll.value = Controllers.getSensitivity();
                break;
        }
    }

	void Update () {
	}

    public virtual void OnChange()
    {
        // Logs the call and the new value before storing it.
        Debug.Log("OnChange");
        Debug.Log(scroll.value);
        switch(type) {
            case ScrollType.MUSIC:
                SoundManager.getInstance().SetMusicValue(scroll.value);
                break;
            case ScrollType.SOUND:
                SoundManager.getInstance().SetSoundValue(scroll.value);
                break;
			case ScrollType.SENSIVITY:
                Controllers.setSensitivity(scroll.value);
                break;
        }
    }

}
