/*
 * Each test builds a fresh CutoutScene on the harness's service and runs one frame so that Start
 * has run. It then drives the scene through EasyTouch's static gesture handlers and direct calls
 * to the scene's handlers. Zooming, fading and moving back run over frames, so the tests advance
 * 25 frames (0.5 seconds of Time.time) before checking where the overlay camera and the cutouts
 * end up. The screenshot checks read the PNG written to the harness's ScreenshotFolder and the
 * Android calls recorded in AndroidJavaObject.calls, and the statistics checks read the harness's
 * statistics queue.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class CutoutSceneTests : SceneTest {
	readonly CutoutScene scene;
	readonly StateMachine stateMachine;
	readonly Camera camera;

	/// <summary>
	/// The overlay camera is read once here, and the tests then check its size and position after
	/// each zoom.
	/// </summary>
	public CutoutSceneTests() {
		scene = new CutoutScene(service);
		stateMachine = scene.stateMachine;
		camera = scene.overlayCamera.camera;
		Engine.RunFrame();
	}

	/// <summary>
	/// Taps the figure of the given cutout, then runs 25 frames (0.5 seconds of Time.time), which
	/// the tests treat as enough for the zoom onto it to finish.
	/// </summary>
	void Pick(int cutout) {
		EasyTouch.On_SimpleTap(new Gesture { pickObject = scene.Figure(cutout) });
		Engine.RunFrames(25);
	}

	/// <summary>
	/// Reads the alpha of the renderer's material colour, the channel that the stub's
	/// iTween.ColorTo tweens.
	/// </summary>
	static float Alpha(GameObject g) { return g.renderer.material.color.a; }

	[Fact]
	public void TapOnACutoutZoomsOntoIt() {
		Pick(2);
		Assert.Equal(10f, camera.orthographicSize);
		Assert.Equal(new Vector3(8, 2, -10), camera.transform.position);
		Assert.Equal(0f, Alpha(scene.Figure(0)));
		Assert.Equal(0f, Alpha(scene.Figure(1)));
		Assert.Equal(1f, Alpha(scene.Figure(2)));
		Assert.Equal(0f, Alpha(scene.background));
		Assert.Equal(StateMachine.SceneState.Ready, stateMachine.state);
		Assert.Equal(StateMachine.PickedState.Picked, stateMachine.pickedState);
	}

	[Fact]
	public void TapsOnOtherObjectsWhileZoomedInOrWhileZoomingAreIgnored() {
		Pick(0);
		EasyTouch.On_SimpleTap(new Gesture { pickObject = scene.flipButton.gameObject });
		EasyTouch.On_SimpleTap(new Gesture { pickObject = scene.Figure(2) });
		Engine.RunFrames(25);
		Assert.Equal(-8f, camera.transform.position.x);

		scene.overlayController.ZoomOut();
		Engine.RunFrame();
		EasyTouch.On_SimpleTap(new Gesture { pickObject = scene.Figure(2) });
		Engine.RunFrames(25);
		Assert.Equal(20f, camera.orthographicSize);
		Assert.Equal(StateMachine.PickedState.Picking, stateMachine.pickedState);

		EasyTouch.On_SimpleTap(new Gesture { pickObject = scene.flipButton.gameObject });
		Engine.RunFrames(25);
		Assert.Equal(StateMachine.SceneState.NotReady, stateMachine.state);
	}

	[Fact]
	public void DragTwistAndPinchFitThePickedCutout() {
		// The touch moves 96 pixels right and 48 up, which is 1 and 0.5 units. That carries cutout
		// 1 from (0, 2, 0) to (1, 2.5, 0). A pinch of 50 out and 25 in leaves a net 25, which is
		// expected to grow the scale from 1 to 1.1.
		Pick(1);
		// 1920 pixels show 20 units: 96 pixels are one unit.
		EasyTouch.On_TouchStart(new Gesture { pickObject = scene.Figure(1), position = new Vector2(540, 960) });
		EasyTouch.On_TouchDown(new Gesture { pickObject = scene.Figure(1), position = new Vector2(636, 1008) });
		EasyTouch.On_TouchUp(new Gesture { pickObject = scene.Figure(1) });
		Assert.Equal(new Vector3(1, 2.5f, 0), scene.cutouts[1].transform.position);

		EasyTouch.On_Twist(new Gesture { twistAngle = 30 });
		Assert.Equal(30, scene.cutouts[1].transform.rotation.eulerAngles.z, 0.01);

		EasyTouch.On_PinchOut(new Gesture { deltaPinch = 50 });
		EasyTouch.On_PinchIn(new Gesture { deltaPinch = 25 });
		Assert.Equal(1.1f, scene.cutouts[1].transform.localScale.x, 0.0001);
	}

	[Fact]
	public void DragNeedsThePickedCutoutAndPinchStaysWithinTheScaleBounds() {
		// The drag starts on figure 0 while cutout 1 is picked, so neither cutout is expected to
		// move. The pinch values are expected to leave the scale at exactly 1 after the large
		// pinch-out and the pinch-in of 226, and at 0.2 after a further pinch-in of 200.
		Pick(1);
		EasyTouch.On_TouchStart(new Gesture { pickObject = scene.Figure(0), position = new Vector2(540, 960) });
		EasyTouch.On_TouchDown(new Gesture { pickObject = scene.Figure(0), position = new Vector2(636, 1008) });
		Assert.Equal(new Vector3(0, 2, 0), scene.cutouts[1].transform.position);
		Assert.Equal(new Vector3(-8, 2, 0), scene.cutouts[0].transform.position);

		EasyTouch.On_PinchOut(new Gesture { deltaPinch = 1001 });
		EasyTouch.On_PinchIn(new Gesture { deltaPinch = 226 });
		Assert.Equal(1f, scene.cutouts[1].transform.localScale.x);
		EasyTouch.On_PinchIn(new Gesture { deltaPinch = 200 });
		Assert.Equal(0.2f, scene.cutouts[1].transform.localScale.x, 0.0001);
	}

	[Fact]
	public void ZoomOutRestoresTheCameraTheCutoutsAndTheBackground() {
		Pick(2);
		EasyTouch.On_Twist(new Gesture { twistAngle = 45 });
		EasyTouch.On_PinchOut(new Gesture { deltaPinch = 50 });

		scene.overlayController.ZoomOut();
		Engine.RunFrames(25);
		Assert.Equal(20f, camera.orthographicSize);
		Assert.Equal(new Vector3(0, 0, -10), camera.transform.position);
		Assert.Equal(new Vector3(8, 2, 0), scene.cutouts[2].transform.position);
		Assert.Equal(new Vector3(1, 1, 1), scene.cutouts[2].transform.localScale);
		Assert.Equal(0, scene.cutouts[2].transform.rotation.eulerAngles.z, 0.01);
		Assert.All(scene.cutouts, c => Assert.Equal(1f, Alpha(c.transform.GetChild(0).gameObject)));
		Assert.Equal(0.8f, Alpha(scene.background));
		Assert.Equal(StateMachine.SceneState.NotReady, stateMachine.state);
		Assert.Equal(StateMachine.PickedState.Picking, stateMachine.pickedState);
	}

	[Fact]
	public void FlipSwitchesTheDeviceCameraAndTurnsTheCutouts() {
		Assert.True(scene.flipButton.gameObject.activeSelf);
		Pick(2);
		EasyTouch.On_TouchStart(new Gesture { pickObject = scene.Figure(2), position = new Vector2(540, 960) });
		EasyTouch.On_TouchDown(new Gesture { pickObject = scene.Figure(2), position = new Vector2(636, 960) });

		scene.flipHandler.FlipCamera();
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
		Assert.Equal(new Vector3(8, 2, 0), scene.cutouts[2].transform.position);
		Assert.Equal(180, scene.Figure(2).transform.rotation.eulerAngles.y, 0.01);
		Assert.Equal(180, scene.background.transform.rotation.eulerAngles.y, 0.01);

		scene.flipHandler.FlipCamera();
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
		Assert.Equal(0, scene.Figure(0).transform.rotation.eulerAngles.y % 360, 0.01);
	}

	[Fact]
	public void FlipButtonsHideWithoutAFrontCamera() {
		Engine.EndScene();
		WebCamTexture.devices = new WebCamDevice[] { new WebCamDevice { name = "Back" } };
		CutoutScene backOnly = new CutoutScene(service);
		Engine.RunFrame();
		Assert.False(backOnly.flipButton.gameObject.activeSelf);
	}

	[Fact]
	public void ScreenshotSavesAPngForTheGalleryAndFlashesBackToReady() {
		Assert.False(scene.screenshotButton.interactable);
		Pick(1);
		Assert.True(scene.screenshotButton.interactable);

		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrame();
		Assert.Equal(StateMachine.SceneState.TakingScreenshot, stateMachine.state);
		Assert.False(scene.mainUI.activeSelf);
		Assert.True(scene.screenshotUI.activeSelf);

		Engine.RunFrames(10);
		Assert.Equal(StateMachine.SceneState.TakenScreenshot, stateMachine.state);
		Assert.False(scene.screenshotButton.interactable);
		string png = Directory.GetFiles(ScreenshotFolder, "Screenshot-*.png").Single();
		byte[] bytes = File.ReadAllBytes(png);
		Assert.Equal(0x89504E47, BinaryPrimitives.ReadUInt32BigEndian(bytes));
		Assert.Equal(1080, BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)));
		Assert.Equal(1920, BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
		Assert.Equal("sed.ags.sports.TellefenAR.ScreenshotHelper.addFileAtPathToGallery(" + png + ", com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaObject.calls.Single());

		Engine.RunFrames(40);
		Assert.Equal(StateMachine.SceneState.Ready, stateMachine.state);
		Assert.True(scene.mainUI.activeSelf);
	}

	[Fact]
	public void ScreenshotOutsideReadyDoesNothing() {
		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrames(15);
		Assert.Equal(StateMachine.SceneState.NotReady, stateMachine.state);
		Assert.False(Directory.Exists(ScreenshotFolder));
		Assert.Empty(AndroidJavaObject.calls);
	}

	[Fact]
	public void ScreenshotSendsASnapStatisticNamingThePickedCutoutUnlessDisabled() {
		Pick(1);
		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrames(11);
		Dictionary<string, string> snap = statistics.Next();
		Assert.Equal("snap", snap["statistic"]);
		Assert.Equal("Cutout 2", snap["cutout"]);

		scene.snapStatistics.enabled = false;
		Engine.RunFrames(40);
		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrames(11);
		Assert.Equal(StateMachine.SceneState.TakenScreenshot, stateMachine.state);
		Assert.True(statistics.NoneArrives());
	}

	[Fact]
	public void ShareCallsTheShareHelperAndSendsAShareStatistic() {
		Assert.True(scene.shareButton.gameObject.activeSelf);
		Assert.Same(scene.androidSprite, scene.shareImage.sprite);

		scene.shareHandler.Share();
		Assert.Equal("sed.ags.sports.TellefenAR.ShareHelper.share(com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaObject.calls.Single());
		Dictionary<string, string> share = statistics.Next();
		Assert.Equal("share", share["statistic"]);
		Assert.Equal("unknown", share["service"]);
	}

	[Fact]
	public void PromptShowsWhilePickingAndBackWaitsForTheZoomOut() {
		Assert.True(scene.selectMessage.gameObject.activeSelf);
		Pick(0);
		Assert.False(scene.selectMessage.gameObject.activeSelf);

		scene.backHandler.GoBack("Menu");
		Engine.RunFrames(3);
		Assert.Equal("", Application.loadedLevelName);

		scene.overlayController.ZoomOut();
		Engine.RunFrame();
		Assert.True(scene.selectMessage.gameObject.activeSelf);
		scene.backHandler.GoBack("Menu");
		Engine.RunFrames(3);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
