/*
 * On each enable, sets the UILabel to the stored "truck_3stars" value, or "0" when that key has
 * never been saved.
 */
using UnityEngine;

public class ProBadgesInfo : MonoBehaviour {
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("truck_3stars"))
        { 
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetFloat("truck_3stars").ToString();
        }
        else
        {
            gameObject.GetComponent<UILabel>().text = "0";
        }
    }
}
