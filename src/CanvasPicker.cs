using UnityEngine;

/**
 * Picks the portrait canvas in portrait orientation when the device needs it,
 * otherwise the landscape canvas.
 */
public class CanvasPicker : MonoBehaviour {

	public DeviceDetective detective;
	public GameObject portraitCanvas, landscapeCanvas;

	void Start() {
		PickCanvas();
	}
	
	/// <summary>
	/// Runs every frame so rotating the device swaps the canvas.
	/// </summary>
	void Update() {
		PickCanvas();
	}

	/**
	 * Assigns the canvas.
	 */
	private void PickCanvas() {
		if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
			// Without a detective, portrait always gets the portrait canvas; all other cases fall
			// through to landscape.
			if(detective == null || detective.DeviceRequiresTwoMenus) {
				portraitCanvas.SetActive(true);
				landscapeCanvas.SetActive(false);
				return;
			}
		}

		portraitCanvas.SetActive(false);
		landscapeCanvas.SetActive(true);
	}
}
