/*
 * Flips the Vuforia camera between front and back by stopping, deinitializing and reinitializing
 * it, then passes the new direction to any DirectionChanged subscribers, such as
 * OverlayController.
 */
using UnityEngine;
using Vuforia;

/**
 * Attach this to the camera flip button.
 */
public class CameraFlipButtonHandler : MonoBehaviour {
	
	public delegate void CameraDirectionChanged(CameraDevice.CameraDirection direction);
	public CameraDirectionChanged DirectionChanged;
	
	/**
	 * Flips the camera.
	 */
	public void FlipCamera() {
		CameraDevice.Instance.Stop();
		CameraDevice.Instance.Deinit();
		CameraDevice.CameraDirection direction;
		
		// Back or default becomes front; any other direction becomes back.
		if(CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_BACK || CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_DEFAULT) {
			direction = CameraDevice.CameraDirection.CAMERA_FRONT;
		}
		else {
			direction = CameraDevice.CameraDirection.CAMERA_BACK;
		}

		CameraDevice.Instance.Init(direction);
		CameraDevice.Instance.Start();
		
		// Skipped when nothing has subscribed.
		if(DirectionChanged != null) {
			DirectionChanged(direction);
		}
	}
}
