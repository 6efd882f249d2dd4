using UnityEngine;

/// <summary>
/// Music and sound volumes, kept in PlayerPrefs; both are 1 until set.
/// </summary>
public class SoundManager {

	private static SoundManager _instance;

	public static SoundManager getInstance() {
		if (_instance == null) {
			_instance = new SoundManager();
		}
		return _instance;
	}

	public float GetMusicValue() {
		return PlayerPrefs.GetFloat("Sound_Music", 1f);
	}

	public void SetMusicValue(float value) {
		PlayerPrefs.SetFloat("Sound_Music", value);
	}

	public float GetSoundValue() {
		return PlayerPrefs.GetFloat("Sound_Sound", 1f);
	}

	public void SetSoundValue(float value) {
		PlayerPrefs.SetFloat("Sound_Sound", value);
	}
}
