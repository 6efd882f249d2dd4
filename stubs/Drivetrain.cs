// Stand-in for the vehicle physics' drivetrain: only the switch that GearShift sets.
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	public bool autoReverse = true;
}
