using UnityEngine;
using UnityEngine.UI;

/**
 * Determines whether or not some number of camera flip buttons should
 * be visible.
 */
public class CameraFlipButtonEnabler : MonoBehaviour {
	
	public Button[] cameraSwapButtons;
	
	/**
	 * Basic logic to determine whether or not the cameras are enabled.
	 */
	void Start () {
		bool shouldCameraEnable = false;
		
		// Flip buttons appear only when some device reports a front-facing camera.
		foreach(WebCamDevice device in WebCamTexture.devices) {

			// Enables the switching button if there is a front facing camera.
			if (device.isFrontFacing) {
				shouldCameraEnable = true;
			}
		}
		
		foreach(Button b in cameraSwapButtons) {
			b.gameObject.SetActive(shouldCameraEnable);
		}
	}
}
