/**
 * The start: one user's visit through the menu, cutout and AR scenes. It does the engine's part only
 * (builds the scenes, raises the touches and the tracking, runs the frames) and prints what the
 * scripts log and the state after each step.
 * Usage: Example [statistics url]
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;

public static class Program {

	public static void Main(string[] args) {
		// Set before any scene is built, because scripts wake as soon as their scene is activated;
		// 1080 × 1920 at 480 dpi is 2.25 by 4 inches.
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 480;
		Screen.orientation = ScreenOrientation.Portrait;
		WebCamTexture.devices = new WebCamDevice[] { new WebCamDevice { name = "Back" }, new WebCamDevice { name = "Front", isFrontFacing = true } };
		// PlayerPrefs.txt and the screenshots land under this temp folder, which outlives the run,
		// so saved preferences carry over to the next visit.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "TellefenAR");
		Webservice service = new Webservice();
		// An argument replaces the Webservice's default loopback endpoint.
		if(args.Length > 0) service.url = args[0];

		MenuScene menu = new MenuScene(service);
		Step("Menu", 1, menu.Describe);
		menu.visitor.GoToURL("http://www.example.com/");
		Step("Link followed", 1, menu.Describe);
		menu.selector.SelectScene("Cutout");
		// The state is a lambda so that it reads the level name after the three frames, not when
		// Step is called.
		Step("Cutout scene chosen", 3, () => "loaded " + Application.loadedLevelName);

		// LoadLevel only ends the old scene's objects, so the host builds the next scene itself.
		CutoutScene cutout = new CutoutScene(service);
		Step("Cutout scene", 1, cutout.Describe);
		EasyTouch.On_SimpleTap(new Gesture { pickObject = cutout.Figure(2) });
		Step("Cutout 3 tapped", 25, cutout.Describe);
		// With the overlay camera's orthographic size 20 and the 1920-pixel height, one pixel is
		// 40 / 1920 = 1/48 unit in the stub's ScreenToWorldPoint, so this drag from the centre
		// moves 192 and 96 pixels, 4 units right and 2 up.
		EasyTouch.On_TouchStart(new Gesture { pickObject = cutout.Figure(2), position = new Vector2(540, 960) });
		EasyTouch.On_TouchDown(new Gesture { pickObject = cutout.Figure(2), position = new Vector2(732, 1056) });
		EasyTouch.On_TouchUp(new Gesture { pickObject = cutout.Figure(2), position = new Vector2(732, 1056) });
		EasyTouch.On_Twist(new Gesture { twistAngle = 30 });
		EasyTouch.On_PinchOut(new Gesture { deltaPinch = 50 });
		EasyTouch.On_PinchEnd(new Gesture());
		Step("Dragged, twisted and pinched", 1, cutout.Describe);
		cutout.screenshotHandler.TakeScreenshot();
		Step("Screenshot taken", 60, () => Screenshot(cutout.stateMachine));
		cutout.shareHandler.Share();
		Step("Shared", 1, cutout.Describe);
		cutout.overlayController.ZoomOut();
		Step("Zoomed out", 25, cutout.Describe);
		cutout.flipHandler.FlipCamera();
		Step("Camera flipped", 1, () => CameraDevice.Instance.GetCameraDirection() + "; " + cutout.Describe());
		cutout.backHandler.GoBack("Menu");
		Step("Back", 3, () => "loaded " + Application.loadedLevelName);

		menu = new MenuScene(service);
		Step("Menu", 1, menu.Describe);
		menu.selector.SelectScene("AR");
		Step("AR scene chosen", 3, () => "loaded " + Application.loadedLevelName);

		ARScene ar = new ARScene(service);
		Step("AR scene", 1, ar.Describe);
		EasyTouch.On_SimpleTap(new Gesture());
		Step("Instructions tapped away", 1, ar.Describe);
		// The host plays the tracker: the marker is told its target was found, and later lost.
		ar.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Step("Character's target found", 1, ar.Describe);
		ar.luckEvents.OnPlaySetupDidBegin();
		ar.luckEvents.OnPlayDidBegin();
		Step("Play began", 1, ar.Describe);
		ar.luckEvents.OnBallDidSnap();
		ar.luckEvents.OnCelebrationDidBegin();
		Step("Ball snapped, celebration", 1, ar.Describe);
		ar.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Step("Character's target lost", 1, ar.Describe);
		ar.screenshotHandler.TakeScreenshot();
		Step("Screenshot taken", 60, () => Screenshot(ar.stateMachine));

		// The statistics POSTs run in the background; without this wait, returning from Main could
		// end the process before they finish or log their failure.
		WWW.WaitForRequests();
		Console.WriteLine("Visit ended");
	}

	/// <summary>
	/// Runs the frames first and only then evaluates state, so every printed line shows the state
	/// after the step's frames.
	/// </summary>
	static void Step(string title, int frames, Func<string> state) {
		Engine.RunFrames(frames);
		Console.WriteLine("== " + title + ": " + state());
	}

	/** The newest screenshot's path and the state after it. */
	static string Screenshot(StateMachine stateMachine) {
		// GetFiles throws if the Tellefen folder does not exist and Last throws if it holds no
		// Screenshot-*.png; otherwise the file written last wins.
		DirectoryInfo folder = new DirectoryInfo(Path.Combine(Application.persistentDataPath, "Tellefen"));
		return "PNG " + folder.GetFiles("Screenshot-*.png").OrderBy(f => f.LastWriteTimeUtc).Last().FullName + "; " + stateMachine.state;
	}
}
