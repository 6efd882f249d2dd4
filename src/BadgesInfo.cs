/*
 * Fills the UILabel on the same GameObject with a stored star count, once, when the object wakes.
 * The badge type chooses which PlayerPrefs float to read and which fixed total to append.
 * showFullInfo decides whether that total is shown. The text is not refreshed afterwards, so a
 * value saved after Awake only appears once the object is created again.
 */
using UnityEngine;

public class BadgesInfo : MonoBehaviour {

    public enum BagdeType {
        TRUCK_2,
        TRUCK_3,
        RAIN,
        SNOW
    }

    public BagdeType type;

    public bool showFullInfo = true;

    void Awake() {
        switch(type) {
            case BadgesInfo.BagdeType.TRUCK_2:
            if(showFullInfo) {
                // With a stored value of 7 the label reads "7 / 20". A key that was never saved
                // reads as 0, giving "0 / 20".
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_3stars") + " / 20";
            } else {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_3stars").ToString();
            }
            break;
            
            case BadgesInfo.BagdeType.TRUCK_3:
            if(showFullInfo) {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_3stars") + " / 40";
            } else {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_3stars").ToString();
            }
            break;
            
            // RAIN and SNOW both read the same key, and they differ only in the total appended.
            case BadgesInfo.BagdeType.RAIN:
            if(showFullInfo) {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_1stars") + " / 90";
            } else {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_1stars").ToString();
            }
            break;
            
            case BadgesInfo.BagdeType.SNOW:
            if(showFullInfo) {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_1stars") + " / 120";
            } else {
                gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_1stars").ToString();
            }
            break;
            
        }


    }

  
	void Update () {



	}
}
