/*
 * Shows the one level group that matches the current truck and difficulty. UpdateLevels first
 * hides all twelve linked groups, skipping any that are unassigned. It then builds a key such as
 * "truck2_racing" from the truck and difficulty currently held by Levels. Finally it activates the
 * matching group. The selection is read at call time, so callers such as FreeRide set the
 * difficulty in Levels before calling it.
 */
using UnityEngine;

public class LevelsPanel : MonoBehaviour {

    public GameObject truck1Normal;
    public GameObject truck1Racing;
    public GameObject truck1Kids;
    public GameObject truck1Extreme;

    public GameObject truck2Normal;
    public GameObject truck2Racing;
    public GameObject truck2Kids;
    public GameObject truck2Extreme;

    public GameObject truck3Normal;
    public GameObject truck3Racing;
    public GameObject truck3Kids;
    public GameObject truck3Extreme;


    public void UpdateLevels() {

        if(truck1Normal != null) NGUITools.SetActive(truck1Normal, false);
        if(truck1Racing != null) NGUITools.SetActive(truck1Racing, false);
        if(truck1Kids != null) NGUITools.SetActive(truck1Kids, false);
        if(truck1Extreme != null) NGUITools.SetActive(truck1Extreme, false);

        if(truck2Normal != null) NGUITools.SetActive(truck2Normal, false);
        if(truck2Racing != null) NGUITools.SetActive(truck2Racing, false);
        if(truck2Kids != null) NGUITools.SetActive(truck2Kids, false);
        if(truck2Extreme != null) NGUITools.SetActive(truck2Extreme, false);

        if(truck3Normal != null) NGUITools.SetActive(truck3Normal, false);
        if(truck3Racing != null) NGUITools.SetActive(truck3Racing, false);
        if(truck3Kids != null) NGUITools.SetActive(truck3Kids, false);
        if(truck3Extreme != null) NGUITools.SetActive(truck3Extreme, false);

        // Both strings start empty, so an unmatched truck or difficulty gives a key like "truck1_"
        // that matches no case and leaves every group hidden.
        string diffString = string.Empty;
        string truckString = string.Empty;


        switch(Levels.getDifficulty()) {
            case Levels.Difficulty.KIDS:
            diffString = "kids";
            break;
            case Levels.Difficulty.RACING: 
            diffString = "racing";
            break;
            case Levels.Difficulty.CRASH_SAFE: 
            // No case below uses "crashsafe", so for this difficulty every group stays hidden.
            diffString = "crashsafe";
            break;
            case Levels.Difficulty.NORMAL: 
            // NORMAL difficulty is spelled "parkdrive" in the key.
            diffString = "parkdrive";
            break;
            case Levels.Difficulty.EXTREME: 
            diffString = "extreme";
            break;
        }

        switch(Levels.getTruck()) {
            case Levels.TruckTypes.TRUCK_1: 
            truckString = "truck1";
            break;
            case Levels.TruckTypes.TRUCK_2: 
            truckString = "truck2";
            break;
            case Levels.TruckTypes.TRUCK_3: 
            truckString = "truck3";
            break;
        }


        Debug.Log(truckString + "_" + diffString);

        // For example, TRUCK_3 with EXTREME gives "truck3_extreme", which activates truck3Extreme.
        // Only the hiding step checks for unassigned groups; this step calls SetActive directly.
        switch(truckString + "_" + diffString)  {
            case "truck1_parkdrive": 
            NGUITools.SetActive(truck1Normal, true);
            break;
            case "truck1_extreme": 
            NGUITools.SetActive(truck1Extreme, true);
            break;
            case "truck1_racing": 
            NGUITools.SetActive(truck1Racing, true);
            break;
            case "truck1_kids": 
            NGUITools.SetActive(truck1Kids, true);
            break;
            case "truck2_parkdrive": 
            NGUITools.SetActive(truck2Normal, true);
            break;
            case "truck2_extreme": 
            NGUITools.SetActive(truck2Extreme, true);
            break;
            case "truck2_racing": 
            NGUITools.SetActive(truck2Racing, true);
            break;
            case "truck2_kids": 
            NGUITools.SetActive(truck2Kids, true);
            break;
            case "truck3_parkdrive": 
            NGUITools.SetActive(truck3Normal, true);
            break;
            case "truck3_extreme": 
            NGUITools.SetActive(truck3Extreme, true);
            break;
            case "truck3_racing": 
            NGUITools.SetActive(truck3Racing, true);
            break;
            case "truck3_kids": 
            NGUITools.SetActive(truck3Kids, true);
            break;
        }

    }


}
