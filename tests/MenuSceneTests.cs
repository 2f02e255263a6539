/*
 * Tests that build a MenuScene on the Webservice set up by SceneTest, advance it with
 * Engine.RunFrame, and check the engine's static state (Screen, Application, Handheld,
 * AndroidJavaObject.calls) plus the JSON statistics posted to the test's listener.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuSceneTests : SceneTest {
	readonly MenuScene scene;

	public MenuSceneTests() {
		scene = new MenuScene(service);
		// The base constructor has already reset the engine and pointed the service at the
		// listener, so one frame lets the new scene start from that state.
		Engine.RunFrame();
	}

	[Fact]
	public void ClickAndShareReachTheWebserviceWithOneDeviceIdentifier() {
		scene.visitor.GoToURL("http://www.example.com/");
		// Next blocks for up to ten seconds and fails unless the post is JSON.
		Dictionary<string, string> click = statistics.Next();
		Assert.Equal("click", click["statistic"]);
		Assert.Equal("http://www.example.com/", click["link"]);
		// The value 1080 is the Screen.width set by SceneTest.
		Assert.Equal("1080", click["deviceResolutionX"]);
		Assert.Equal(new string[] { "http://www.example.com/" }, Application.openedURLs);

		// A second scene on the same service must report the same deviceIdentifier as the click.
		new CutoutScene(service).shareHandler.shareCoordinator.HandleShare("mail");
		Dictionary<string, string> share = statistics.Next();
		Assert.Equal("share", share["statistic"]);
		Assert.Equal("mail", share["service"]);
		Assert.Equal(click["deviceIdentifier"], share["deviceIdentifier"]);
	}

	[Fact]
	public void SelectSceneShowsTheLoadingCanvasAndSpinnerThenLoadsTheLevel() {
		Assert.False(scene.loadingCanvas.gameObject.activeSelf);
		Assert.False(Handheld.activityIndicatorRunning);

		scene.selector.SelectScene("AR");
		Engine.RunFrame();
		Assert.True(scene.loadingCanvas.gameObject.activeSelf);
		Assert.True(Handheld.activityIndicatorRunning);
		Assert.Equal(AndroidActivityIndicatorStyle.Small, Handheld.activityIndicatorStyle);
		// One frame only shows the loading state, and two more frames are needed before the level
		// name changes.
		Assert.Equal("", Application.loadedLevelName);

		Engine.RunFrames(2);
		Assert.Equal("AR", Application.loadedLevelName);
	}

	[Fact]
	public void CanvasPickerFollowsTheDeviceAndTheOrientation() {
		Assert.Equal(DeviceDetective.PortableDeviceType.Phone, scene.detective.DeviceType);
		Assert.True(scene.portraitCanvas.activeSelf);
		Assert.False(scene.landscapeCanvas.activeSelf);

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Engine.RunFrame();
		Assert.False(scene.portraitCanvas.activeSelf);
		Assert.True(scene.landscapeCanvas.activeSelf);

		Screen.width = 2048;
		Screen.dpi = 320;
		Screen.orientation = ScreenOrientation.Portrait;
		// At 320 dpi, 2048 px is 2048 × 160 / 320 = 1024 density pixels, which is enough for a
		// tablet, and a tablet keeps the landscape canvas even in portrait.
		Engine.RunFrames(2);
		Assert.Equal(DeviceDetective.PortableDeviceType.Tablet, scene.detective.DeviceType);
		Assert.True(scene.landscapeCanvas.activeSelf);
	}

	[Fact]
	public void TabletsStartAt600DensityPixelsAndNoDetectiveMeansPortrait() {
		// At 480 dpi, 1800 px × 160 / 480 = 600 density pixels is the first tablet width, while
		// 1799 px gives about 599.7.
		Screen.width = 1799;
		Engine.RunFrame();
		Assert.Equal(DeviceDetective.PortableDeviceType.Phone, scene.detective.DeviceType);
		Screen.width = 1800;
		Engine.RunFrame();
		Assert.Equal(DeviceDetective.PortableDeviceType.Tablet, scene.detective.DeviceType);

		scene.canvasPicker.detective = null;
		Engine.RunFrame();
		Assert.True(scene.portraitCanvas.activeSelf);
	}

	[Fact]
	public void CameraAccessShowsTheButtonsAndOpensTheAppSettings() {
		Assert.True(scene.portraitButtons.gameObject.activeSelf);
		Assert.True(scene.landscapeButtons.gameObject.activeSelf);
		Assert.False(scene.portraitCameraMessage.gameObject.activeSelf);
		Assert.False(scene.landscapeCameraMessage.gameObject.activeSelf);

		// Turning the component off and on again, with the back and front cameras from SceneTest,
		// still shows the buttons.
		scene.cameraAccess.enabled = false;
		scene.cameraAccess.enabled = true;
		Engine.RunFrame();
		Assert.True(scene.portraitButtons.gameObject.activeSelf);
		Assert.False(scene.portraitCameraMessage.gameObject.activeSelf);

		scene.cameraAccess.GoToSettings();
		// The settings call is checked as the recorded Java call string, which SceneTest clears
		// before each test.
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(new android.content.Intent(android.settings.APPLICATION_DETAILS_SETTINGS, "
			+ "android.net.Uri.fromParts(package, com.unity3d.player.UnityPlayer.currentActivity.getPackageName(), null)))", AndroidJavaObject.calls);
	}
}
