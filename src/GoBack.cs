/*
 * Returns to the previous menu. When a pagination panel is linked, it springs that panel back to
 * the origin and marks the first page indicator active.
 */
using UnityEngine;

public class GoBack : MonoBehaviour {

	public UILevelPaggination springPanel;
	private void OnClick() {
        MenuController.getInstance().goBack();


        if (springPanel != null)
        {
            SpringPanel.Begin(springPanel.gameObject, new Vector3(0f, 0f, 0f), 6f);
            if (GameObject.Find("Page"))
            {
                UI2DSprite[] images = GameObject.Find("Page").GetComponentsInChildren<UI2DSprite>();
                foreach (UI2DSprite image in images)
                {
                    image.sprite2D = springPanel.inactive;
                }

                // Every indicator is set inactive first, and then only the first one found is set
                // active.
                images[0].sprite2D = springPanel.active;
            }
        }
    }
}
