/*
 * Menu toggle that shows which gear-shift setting Controllers holds, by activating one of two
 * GameObjects. Start reads the setting. Each click changes it, writes it back and refreshes the
 * display.
 */
using UnityEngine;

public class ChangeGearShift : MonoBehaviour {

	public enum SwitchType {
		CLICK,
		TWO_BUTTONS
	};

	public GameObject easy;
	public GameObject pro;
    
    public SwitchType changeType;

    private bool hasProGear;
    
	// Use this for initialization
    void Start()
    {
        hasProGear = Controllers.getGearShift();
		updateStatus();
    }
    
    void OnClick()
    {
        switch (changeType) {
            case SwitchType.CLICK:
            hasProGear = !hasProGear;
            break;
            case SwitchType.TWO_BUTTONS:
            // In two-button mode only the GameObject's name matters: "ProOff" turns the pro
            // setting on, and any other name turns it off.
            if(gameObject.name == "ProOff") {
                hasProGear = true;
            } else {
                hasProGear = false;
            }
            break;
        }
        
        Controllers.setGearShift(hasProGear);
        updateStatus();
    }
    
    void updateStatus()
    {
        if (hasProGear)
        {
            NGUITools.SetActive(easy, false);
            NGUITools.SetActive(pro, true);
        }
        else
        {
           NGUITools.SetActive(easy, true);
            NGUITools.SetActive(pro, false);       
        }
    }
    
    
}
