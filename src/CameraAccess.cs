using UnityEngine;
using UnityEngine.UI;

/**
 * Checks whether the camera is accessible.
 */
public class CameraAccess : MonoBehaviour {
	
	public Graphic portraitCameraMessage;
	public Graphic landscapeCameraMessage;

	public Graphic portraitButtons;
	public Graphic landscapeButtons;

	private bool isCameraAllowed;
	
	void Awake() {
		// False until Start, which always allows the camera; a later disable and enable keeps what
		// Start decided.
		isCameraAllowed = false;
	}

	void Start() {
		isCameraAllowed = true;
	}

	/**
	 * Shows the menu in different ways.
	 */
	void Update() {
		// Both orientations toggle together; CanvasPicker decides which canvas is seen.
		if(!isCameraAllowed) {
			portraitCameraMessage.gameObject.SetActive(true);
			landscapeCameraMessage.gameObject.SetActive(true);
			portraitButtons.gameObject.SetActive(false);
			landscapeButtons.gameObject.SetActive(false);
		}
		else {
			portraitCameraMessage.gameObject.SetActive(false);
			landscapeCameraMessage.gameObject.SetActive(false);
			portraitButtons.gameObject.SetActive(true);
			landscapeButtons.gameObject.SetActive(true);
		}
	}
	
	/**
	 * Opens this app's page of the device settings, where the camera can be allowed.
	 */
	public void GoToSettings() {
		using(AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				using(AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri")) {
					using(AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", playerActivityContext.Call<string>("getPackageName"), null)) {
						using(AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uri)) {
							playerActivityContext.Call("startActivity", intent);
						}
					}
				}
			}
		}
	}
}
