/*
 * Stores the chosen mode and truck in Levels, refreshes the difficulty panel, then opens either
 * the pre-game scene or the difficulty panel.
 */
using UnityEngine;

public class TankTruckSelection : MonoBehaviour
{
	public Levels.TruckTypes truck;

	public Levels.Mods mode;

	public Difficulties panel;

	private void OnClick()
	{
		Levels.setMode(mode);
		Levels.setTruck(truck);
		// The refresh comes after setTruck so the panel reads the newly chosen truck when it
		// checks per-truck unlocks.
		panel.updateBackgrounds();
		// Free ride has no difficulty choice, so it loads the pre-game scene directly.
		if (mode == Levels.Mods.FREERIDE)
		{
			Application.LoadLevel("preGame");
		}
		else
		{
			MenuController.getInstance().Show("DifficultyPanel");
		}
	}
}
