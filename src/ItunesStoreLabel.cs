/*
 * On wake, deactivates its own GameObject when set to ISTORE and leaves it shown when set to
 * GOOGLE.
 */
using UnityEngine;

public class ItunesStoreLabel : MonoBehaviour {

	public enum StoreType {
		GOOGLE,
		ISTORE
	}

	public StoreType type;

	void Awake () {

		switch (type) {
			case StoreType.GOOGLE:
			break;
			case StoreType.ISTORE:
			NGUITools.SetActive(gameObject, false);
			break;
		}
	
	}

}
