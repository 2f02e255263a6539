/*
 * Captures the screen to a PNG, hands the file to a native helper, then plays a fading black
 * flash. Along the way it moves the shared StateMachine through TakingScreenshot and
 * TakenScreenshot and back to Ready. TakeScreenshot only sets a flag; LateUpdate starts the
 * capture coroutine, which raises ScreenshotTaken when it finishes. OnGUI draws the flash while
 * the state is TakenScreenshot.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

/**
 * Handles taking a screenshot.
 */
public class ScreenshotButtonHandler : MonoBehaviour {
	
	public delegate void ScreenshotTakenDelegate();
	public ScreenshotTakenDelegate ScreenshotTaken;

	public StateMachine stateMachine;
	
	private Texture2D CameraTexture;
	private Color FlashColor = new Color(0, 0, 0);
	private float FlashAlpha = 0.75f;
	private float AlphaDelta = 1f;
	private GUIStyle CameraBackgroundStyle = new GUIStyle();
	/// <summary>
	/// Request flag set by TakeScreenshot and consumed by the next LateUpdate.
	/// </summary>
	private bool takeScreenshot = false;

	public void TakeScreenshot() {
		if(!stateMachine.state.Equals(StateMachine.SceneState.Ready)) {
			return;
		}
		takeScreenshot = true;
	}

	void Start() {
		// A 1x1 texture that OnGUI stretches over the screen; the alpha of its single pixel sets
		// how strong the flash is.
		CameraTexture = new Texture2D(1, 1);
		CameraBackgroundStyle.normal.background = CameraTexture;
		SetCameraTextureAlpha(FlashAlpha);
	}
	
	void OnGUI() {
		if(stateMachine.state.Equals(StateMachine.SceneState.TakenScreenshot))
		{
			GUI.depth = -1000;
			// The rect extends past the left and top edges, and a depth of -1000 draws it above
			// other GUI.
			GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), CameraTexture, CameraBackgroundStyle);
		}	
	}
	
	void LateUpdate() {
		if(takeScreenshot) {
			StartCoroutine(CaptureScreenshot());
			takeScreenshot = false;
			stateMachine.state = StateMachine.SceneState.TakingScreenshot;
			
		} else if(stateMachine.state.Equals(StateMachine.SceneState.TakenScreenshot)) {
			// At an AlphaDelta of 1 per second starting from 0.75, the flash lasts about 0.75
			// seconds before the state returns to Ready.
			FlashAlpha -= AlphaDelta * Time.deltaTime;
			if(FlashAlpha < 0.0f) {
				stateMachine.state = StateMachine.SceneState.Ready;
			} else {
				SetCameraTextureAlpha(FlashAlpha);
			}
		}
	}
	
	IEnumerator CaptureScreenshot() {
		Debug.Log("Screenshot button handler: capture-before: " + stateMachine.state);
		// Five end-of-frame waits let frames render in TakingScreenshot, where ScreenshotUIPicker
		// shows the screenshot UI, before the pixels are read.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Debug.Log("Screenshot button handler: capture-after: " + stateMachine.state);

		try {
			DirectoryInfo tellefenDirectory = new DirectoryInfo(Application.persistentDataPath + "/Tellefen");
			
			if(!tellefenDirectory.Exists) {
				tellefenDirectory.Create();
			}
			
			Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			ss.Apply();
				
			byte[] bytes = ss.EncodeToPNG();
			Destroy(ss);
			
			//	get the millis since the start of 2010
			TimeSpan t = DateTime.UtcNow - new DateTime(2010, 1, 1);
			// The milliseconds elapsed since a fixed reference time form the file name.
			long timeSinceEpoch = (long)t.TotalMilliseconds;
			
			Debug.Log("Saving Screenshot for Android: " + timeSinceEpoch);
			
			string screenshotName = "Tellefen/Screenshot-" + timeSinceEpoch + ".png";	
			string path = Application.persistentDataPath + "/" + screenshotName;
			File.WriteAllBytes(path, bytes);
			
			using(AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using(AndroidJavaObject playerActivityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity")) {
					using(AndroidJavaObject jo = new AndroidJavaObject("sed.ags.sports.TellefenAR.ScreenshotHelper")) {
						jo.Call("addFileAtPathToGallery", path, playerActivityContext);
					}
				}
			}
			
		} catch (Exception e) {
			// Failures are only logged; the flash and ScreenshotTaken still follow.
			Debug.Log("Encountered exception while capturing screenshot " + e);
		}

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		stateMachine.state = StateMachine.SceneState.TakenScreenshot;
		
		if(ScreenshotTaken != null) {
			ScreenshotTaken();
		}
			
		ShowFlash();
	}
	
	void ShowFlash() {
		// Resets the alpha, which the previous fade left below zero.
		FlashAlpha = 0.75f;
		SetCameraTextureAlpha(FlashAlpha);
	}
	
	void SetCameraTextureAlpha(float alpha) {
		CameraTexture.SetPixel(0, 0, new Color(FlashColor.r, FlashColor.b, FlashColor.g, alpha));
		CameraTexture.Apply();
	}
}
