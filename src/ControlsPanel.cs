/*
 * Lets the player cycle through four control schemes with previous and next buttons while a panel
 * moves to show the current one. The counter is static, so every ControlsPanel instance, such as a
 * PREV button and a NEXT button, shares one position. OnEnable syncs it from Controllers. OnClick
 * moves it with wrap-around, repositions the panel and saves the new scheme.
 */
using UnityEngine;

public class ControlsPanel : MonoBehaviour {

    public enum ButtonType {
        PREV,
        NEXT
    }

    public ButtonType buttonType;

    public GameObject controlPanel;

    /// <summary>
    /// Its length of four sets the wrap-around range used in OnClick.
    /// </summary>
    private float[] controllsPositions = new float[4];

    public bool isCareousel;

    public bool slidingEnabled;
    
    static int controllerCounter = 0;

    void OnEnable() {
        // Positions are indexed by counter: 0 LEFT, 1 RIGHT, 2 TILE, 3 WHEEL, one step of 300 apart.
        controllsPositions[0] = 0;
        controllsPositions[1] = -300;
        controllsPositions[2] = -600;
        controllsPositions[3] = -900;

        Controllers.controllerTypes activeController = Controllers.getActiveController();
        Debug.Log(activeController);
        // If the active controller matches no case, the counter keeps whatever value it last had.
        switch(activeController) {
            case Controllers.controllerTypes.LEFT: 
              controllerCounter = 0;
            break;
            case Controllers.controllerTypes.RIGHT: 
              controllerCounter = 1;
            break;
            case Controllers.controllerTypes.TILE: 
              controllerCounter = 2;
            break;
            case Controllers.controllerTypes.WHEEL: 
              controllerCounter = 3;
            break;
         }

         controlPanel.transform.localPosition = new Vector3(controllsPositions[controllerCounter], 0, 0);

    }

    void OnClick() {
        switch(buttonType) {
            case ButtonType.PREV:
                // Wraps both ways: PREV from 0 goes to 3, and NEXT from 3 goes to 0.
                if(controllerCounter - 1 >= 0) {
                     controllerCounter--;
                } else {
                    controllerCounter = controllsPositions.Length - 1;
                }
            break;
            case ButtonType.NEXT:
                if(controllerCounter + 1 < controllsPositions.Length) {
                    controllerCounter++;
                } else {
                    controllerCounter = 0;
                }
            break;
        }

        if(slidingEnabled) {
            // SpringPanel animates toward the target x and keeps the current y. The non-sliding
            // path snaps instead and sets y to 0.
            SpringPanel.Begin(controlPanel, new Vector3(controllsPositions[controllerCounter], controlPanel.transform.localPosition.y, 0), 10.5f);
        } else {
            controlPanel.transform.localPosition = new Vector3(controllsPositions[controllerCounter], 0, 0);
        }

        updateController();

    }

    /// <summary>
    /// Maps the counter back to a scheme in the same order OnEnable uses, so the two switches must
    /// stay in step.
    /// </summary>
    void updateController() {
        switch(controllerCounter) {
            case 0: 
              Controllers.setController(Controllers.controllerTypes.LEFT);
            break;
            case 1: 
              Controllers.setController(Controllers.controllerTypes.RIGHT);
            break;
            case 2: 
              Controllers.setController(Controllers.controllerTypes.TILE);
            break;
            case 3: 
              Controllers.setController(Controllers.controllerTypes.WHEEL);
            break;
         }

    }


}
