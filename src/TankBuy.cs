/*
 * Starts a purchase for the second or third truck, and reloads the menu scene through unlockTruck.
 */
using UnityEngine;

public class TankBuy : MonoBehaviour
{
	public Levels.TruckTypes truckSelected;

	private void OnClick()
	{
		// Only TRUCK_2 and TRUCK_3 have purchase items; any other value does nothing.
		switch (truckSelected)
		{
		case Levels.TruckTypes.TRUCK_2:
			CustomPaymentSystem.buyItem("truck_2_unlock", gameObject);
			break;
		case Levels.TruckTypes.TRUCK_3:
			CustomPaymentSystem.buyItem("truck_3_unlock", gameObject);
			break;
		}
	}

	public void unlockTruck()
	{
		Application.LoadLevel("Menu");
	}
}
