/**
 * The engine's part of loading a scene: builds in code the objects that the menu, cutout and AR
 * scenes hold (blank placeholders for art), wires the scripts' public fields as the scenes do, then
 * activates the scene, so that Awake and OnEnable run as they do after a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Helpers shared by the three scene builders below.
/// </summary>
public static class Scenes {

	/** An inactive root, so that the scripts below wake only once they are wired. */
	public static GameObject Root(string name) {
		GameObject root = new GameObject(name);
		root.SetActive(false);
		return root;
	}

	/// <summary>
	/// Parents by transform only; names need not be unique, as the two Buttons objects under
	/// different canvases show.
	/// </summary>
	public static GameObject Make(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Each component gets its own new child object, so two Add calls never share an object.
	/// </summary>
	public static T Add<T>(string name, GameObject parent) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}
}

/// <summary>
/// The fields stay public so that Program can drive the scripts and read the state after each step.
/// </summary>
public class MenuScene {
	public GameObject portraitCanvas, landscapeCanvas;
	public Graphic portraitButtons, landscapeButtons, portraitCameraMessage, landscapeCameraMessage;
	public Canvas loadingCanvas;
	public URLVisitor visitor;
	public SceneSelector selector;
	public DeviceDetective detective;
	public CanvasPicker canvasPicker;
	public CameraAccess cameraAccess;

	/// <summary>
	/// Everything is built under the inactive root and wired before the single SetActive at the
	/// end, so no script wakes with an unset field.
	/// </summary>
	public MenuScene(Webservice service) {
		GameObject root = Scenes.Root("Menu");
		portraitCanvas = Scenes.Make("Portrait canvas", root);
		landscapeCanvas = Scenes.Make("Landscape canvas", root);
		// Portrait and landscape canvases each get their own buttons and camera message, and
		// CameraAccess is handed all four.
		portraitButtons = Scenes.Add<Graphic>("Buttons", portraitCanvas);
		landscapeButtons = Scenes.Add<Graphic>("Buttons", landscapeCanvas);
		portraitCameraMessage = Scenes.Add<Graphic>("Camera message", portraitCanvas);
		landscapeCameraMessage = Scenes.Add<Graphic>("Camera message", landscapeCanvas);
		loadingCanvas = Scenes.Add<Canvas>("Loading canvas", root);

		GameObject scripts = Scenes.Make("Scripts", root);
		visitor = scripts.AddComponent<URLVisitor>();
		visitor.service = service;
		selector = scripts.AddComponent<SceneSelector>();
		selector.loadingCanvas = loadingCanvas;
		detective = scripts.AddComponent<DeviceDetective>();
		canvasPicker = scripts.AddComponent<CanvasPicker>();
		canvasPicker.detective = detective;
		canvasPicker.portraitCanvas = portraitCanvas;
		canvasPicker.landscapeCanvas = landscapeCanvas;
		cameraAccess = scripts.AddComponent<CameraAccess>();
		cameraAccess.portraitButtons = portraitButtons;
		cameraAccess.landscapeButtons = landscapeButtons;
		cameraAccess.portraitCameraMessage = portraitCameraMessage;
		cameraAccess.landscapeCameraMessage = landscapeCameraMessage;
		root.SetActive(true);
	}

	public string Describe() {
		// Reports landscape whenever the portrait canvas is inactive, whatever the landscape
		// canvas's state; it reads activeSelf, so an inactive parent would not show here.
		return (portraitCanvas.activeSelf ? "portrait" : "landscape") + " canvas for a " + detective.DeviceType + ", loading " + loadingCanvas.gameObject.activeSelf;
	}
}

/// <summary>
/// Three cutouts over the device camera, each with a touchable figure, plus the UI and controllers,
/// all sharing one StateMachine.
/// </summary>
public class CutoutScene {
	public GameObject overlayCamera, background, mainUI, screenshotUI;
	public GameObject[] cutouts = new GameObject[3];
	public Button flipButton, screenshotButton, shareButton;
	public Image shareImage;
	public Sprite androidSprite = new Sprite { name = "Android share" };
	public Graphic selectMessage;
	public StateMachine stateMachine;
	public OverlayController overlayController;
	public CameraFlipButtonHandler flipHandler;
	public ScreenshotButtonHandler screenshotHandler;
	public ShareButtonHandler shareHandler;
	public OverlayScreenshotStatisticsCoordinator snapStatistics;
	public BackButtonHandler backHandler;

	public CutoutScene(Webservice service) {
		GameObject root = Scenes.Root("Cutout");
		GameObject controllers = Scenes.Make("Controllers", root);
		// First, so that its reset runs before the controllers set their states.
		stateMachine = controllers.AddComponent<StateMachine>();
		// The AR camera's start: the device camera runs behind the cutouts.
		CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_DEFAULT);
		CameraDevice.Instance.Start();

		overlayCamera = Scenes.Make("Overlay camera", root);
		// Orthographic size 20 shows 40 units of height; on the 1080 × 1920 screen that is 22.5
		// units of width, x from −11.25 to 11.25, so cutouts at x = −8, 0 and 8 all fit.
		overlayCamera.AddComponent<Camera>().orthographicSize = 20f;
		// At z = −10, a screen point given z = 10 maps through the stub's ScreenToWorldPoint onto
		// z = 0, the cutouts' plane.
		overlayCamera.transform.position = new Vector3(0, 0, -10);
		background = Scenes.Make("Background", root);
		background.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.8f);
		for(int i = 0; i < cutouts.Length; i++) {
			cutouts[i] = Scenes.Make("Cutout " + (i + 1), root);
			// x = 8i − 8 places the three cutouts at −8, 0 and 8, all at y = 2.
			cutouts[i].transform.position = new Vector3(8 * i - 8, 2, 0);
			// The renderer and collider sit on a child, so a touch picks the figure, not the
			// cutout; Figure and Describe find it as child 0.
			GameObject figure = Scenes.Make("Figure", cutouts[i]);
			figure.AddComponent<MeshRenderer>();
			figure.AddComponent<Collider>();
		}

		mainUI = Scenes.Make("Main UI", root);
		screenshotUI = Scenes.Make("Screenshot UI", root);
		flipButton = Scenes.Add<Button>("Flip button", mainUI);
		screenshotButton = Scenes.Add<Button>("Screenshot button", mainUI);
		shareButton = Scenes.Add<Button>("Share button", mainUI);
		// The Image goes on the share button's own object, and the platform picker below is given
		// it with the two share sprites.
		shareImage = shareButton.gameObject.AddComponent<Image>();
		selectMessage = Scenes.Add<Graphic>("Select a cutout", mainUI);
		// Only the back handler is given this loading canvas.
		Canvas loadingCanvas = Scenes.Add<Canvas>("Loading canvas", root);

		// The flip handler is made before the overlay controller so that it can be handed to it.
		flipHandler = controllers.AddComponent<CameraFlipButtonHandler>();
		controllers.AddComponent<CameraFlipButtonEnabler>().cameraSwapButtons = new Button[] { flipButton };
		overlayController = controllers.AddComponent<OverlayController>();
		overlayController.overlayCamera = overlayCamera;
		overlayController.background = background;
		overlayController.cameraFlipHandler = flipHandler;
		overlayController.stateMachine = stateMachine;
		// The controller gets the same array as the cutouts field, so both refer to the same three
		// objects.
		overlayController.overlays = cutouts;

		// One screenshot handler serves Program, which presses it, and the statistics coordinator,
		// which is given it with the webservice and the overlay controller.
		screenshotHandler = controllers.AddComponent<ScreenshotButtonHandler>();
		screenshotHandler.stateMachine = stateMachine;
		ScreenshotUIPicker uiPicker = controllers.AddComponent<ScreenshotUIPicker>();
		uiPicker.stateMachine = stateMachine;
		uiPicker.mainUI = mainUI;
		uiPicker.screenshotUI = screenshotUI;
		ScreenshotButtonEnabler screenshotEnabler = controllers.AddComponent<ScreenshotButtonEnabler>();
		screenshotEnabler.stateMachine = stateMachine;
		screenshotEnabler.screenshotButtons = new Button[] { screenshotButton };
		snapStatistics = controllers.AddComponent<OverlayScreenshotStatisticsCoordinator>();
		snapStatistics.screenshotHandler = screenshotHandler;
		snapStatistics.webservice = service;
		snapStatistics.overlayController = overlayController;

		// Sharing goes through the statistics coordinator: the share handler holds only the
		// coordinator, and the coordinator alone holds the webservice.
		ShareStatisticsCoordinator shareStatistics = controllers.AddComponent<ShareStatisticsCoordinator>();
		shareStatistics.service = service;
		shareHandler = controllers.AddComponent<ShareButtonHandler>();
		shareHandler.shareCoordinator = shareStatistics;
		controllers.AddComponent<ShareButtonEnabler>().shareButtons = new Button[] { shareButton };
		ShareButtonPlatformPicker platformPicker = controllers.AddComponent<ShareButtonPlatformPicker>();
		platformPicker.image = shareImage;
		platformPicker.iOSVersion = new Sprite { name = "iOS share" };
		platformPicker.androidVersion = androidSprite;

		backHandler = controllers.AddComponent<BackButtonHandler>();
		backHandler.loadingCanvas = loadingCanvas;
		backHandler.stateMachine = stateMachine;
		// Shares the state machine like the other enablers and is given the one select message.
		SelectCutoutMessageEnabler messageEnabler = controllers.AddComponent<SelectCutoutMessageEnabler>();
		messageEnabler.stateMachine = stateMachine;
		messageEnabler.selectMessages = new Graphic[] { selectMessage };
		root.SetActive(true);
	}

	/** The figure a finger touches on a cutout. */
	public GameObject Figure(int index) {
		// Child 0 is the figure, the only child each cutout gets.
		return cutouts[index].transform.GetChild(0).gameObject;
	}

	public string Describe() {
		Camera camera = overlayCamera.camera;
		string text = stateMachine.state + "/" + stateMachine.pickedState + ", camera size " + camera.orthographicSize.ToString("F1") + " at " + camera.transform.position;
		foreach(GameObject cutout in cutouts) {
			// Euler z comes from the stub's eulerAngles in [0, 360), so a turn of −30 degrees
			// prints 330; only the x scale is shown, and alpha is the figure's material, not the
			// cutout's.
			text += "; " + cutout.name + " at " + cutout.transform.position + " turned " + cutout.transform.rotation.eulerAngles.z.ToString("F0")
				+ " scale " + cutout.transform.localScale.x.ToString("F2") + " alpha " + cutout.transform.GetChild(0).renderer.material.color.a.ToString("F1");
		}
		return text;
	}
}

/// <summary>
/// The character under its image target, a wireframe multi-target, a word target and the screenshot
/// controls, all sharing one StateMachine.
/// </summary>
public class ARScene {
	public GameObject arCamera, luck, football, wireframeTarget, word;
	public Canvas instructions;
	public Material maskMaterial = new Material { name = "Mask" };
	public StateMachine stateMachine;
	public ARController arController;
	public MarkerBehaviour luckTarget;
	public LuckController luckController;
	public LuckAnimationEventHandler luckEvents;
	public AudioSource sound;
	public Animator animator;
	public SmileBlend smile;
	public ScreenshotButtonHandler screenshotHandler;

	public ARScene(Webservice service) {
		GameObject root = Scenes.Root("AR");
		GameObject controllers = Scenes.Make("Controllers", root);
		// Added first here too, as in the cutout scene, ahead of the scripts that set states.
		stateMachine = controllers.AddComponent<StateMachine>();
		controllers.AddComponent<ComponentFactoryStarterBehaviour>();
		arCamera = Scenes.Make("ARCamera", root);
		arCamera.AddComponent<KeepAliveBehaviour>();
		// LookAtCamera below is given this object as the point to face.
		arCamera.transform.position = new Vector3(0, 5, -10);
		instructions = Scenes.Add<Canvas>("Instructions", root);
		arController = controllers.AddComponent<ARController>();
		arController.stateMachine = stateMachine;
		arController.arInstructionsCanvas = instructions;

		// The character's target shows its image only in the editor; the character is its first child.
		luckTarget = Scenes.Add<MarkerBehaviour>("Luck target", root);
		luckTarget.gameObject.AddComponent<MeshRenderer>();
		luckTarget.gameObject.AddComponent<MeshFilter>();
		luckTarget.gameObject.AddComponent<TurnOffBehaviour>();
		luck = Scenes.Make("Luck", luckTarget.gameObject);
		animator = luck.AddComponent<Animator>();
		// Body, Head and Face become three separate children of the character, each with its own
		// SkinnedMeshRenderer, and the football a fourth.
		foreach(string part in new string[] { "Body", "Head", "Face" }) Scenes.Add<SkinnedMeshRenderer>(part, luck);
		football = Scenes.Make("Football", luck);
		football.AddComponent<MeshRenderer>();
		// The occluder is a sibling of the character under the target, with the mask material
		// handed to its MaskOutBehaviour.
		GameObject occluder = Scenes.Make("Occluder", luckTarget.gameObject);
		occluder.AddComponent<MeshRenderer>();
		occluder.AddComponent<MaskOutBehaviour>().maskMaterial = maskMaterial;

		// One AudioSource on the controllers object, shared with the controller and read by
		// Describe; the stub keeps it playing until Stop.
		sound = controllers.AddComponent<AudioSource>();
		luckController = controllers.AddComponent<LuckController>();
		luckController.luck = luck;
		luckController.football = football;
		luckController.audioSource = sound;
		LuckTrackableEventHandler trackableHandler = controllers.AddComponent<LuckTrackableEventHandler>();
		// The handler is tied to the same marker on which Program raises OnTrackerUpdate.
		trackableHandler.mTrackableBehaviour = luckTarget;
		trackableHandler.controller = luckController;
		// Sits on the character object itself, where the Animator is; Program calls its event
		// methods directly.
		luckEvents = luck.AddComponent<LuckAnimationEventHandler>();
		luckEvents.controller = luckController;
		LookAtCamera lookAt = luck.AddComponent<LookAtCamera>();
		lookAt.lookAtCamera = arCamera;
		// Looking is on from the start.
		lookAt.looking = true;
		smile = luck.AddComponent<SmileBlend>();

		wireframeTarget = Scenes.Make("Wireframe target", root);
		wireframeTarget.AddComponent<MultiTargetBehaviour>();
		wireframeTarget.AddComponent<WireframeTrackableEventHandler>();
		// Two cubes under the multi-target; only Cube starts active, Hidden cube starts inactive.
		foreach(string name in new string[] { "Cube", "Hidden cube" }) {
			GameObject cube = Scenes.Make(name, wireframeTarget);
			cube.AddComponent<MeshRenderer>();
			cube.AddComponent<Collider>();
			cube.AddComponent<WireframeBehaviour>();
			cube.SetActive(name == "Cube");
		}

		word = Scenes.Make("Word", root);
		word.AddComponent<WordBehaviour>();
		word.AddComponent<MeshRenderer>();
		word.AddComponent<TurnOffWordBehaviour>();
		// An empty Text child under the word.
		Scenes.Make("Text", word);

		// Program presses this handler; the AR statistics coordinator is given it and the
		// webservice.
		screenshotHandler = controllers.AddComponent<ScreenshotButtonHandler>();
		screenshotHandler.stateMachine = stateMachine;
		AugmentedRealityScreenshotStatisticsCoordinator snapStatistics = controllers.AddComponent<AugmentedRealityScreenshotStatisticsCoordinator>();
		snapStatistics.screenshotHandler = screenshotHandler;
		snapStatistics.webservice = service;
		root.SetActive(true);
	}

	public string Describe() {
		// Triggers are listed in the order fired, since the stub Animator appends them to a list;
		// ball shown is the football renderer's enabled flag.
		return stateMachine.state + ", instructions shown " + instructions.gameObject.activeSelf + ", triggers [" + string.Join(", ", animator.firedTriggers)
			+ "], ball shown " + football.renderer.enabled + ", sound playing " + sound.isPlaying;
	}
}
