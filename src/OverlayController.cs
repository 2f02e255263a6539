/*
 * Lets the user tap one of several overlays to zoom an orthographic camera onto it, drag, twist
 * and pinch that overlay, and zoom back out with ZoomOut. OnEnable subscribes to EasyTouch gesture
 * events and the flip handler's DirectionChanged, and OnDisable removes them. Start records each
 * overlay's original transform so that ZoomOut and camera flips can restore it. Zooming in and out
 * writes the shared StateMachine, which other components read to enable screenshots and selection
 * messages.
 */
using UnityEngine;
using Vuforia;

/**
 * Controls motion of the overlays.
 */
public class OverlayController : MonoBehaviour {
	
	public GameObject overlayCamera;
	public GameObject background;
	public CameraFlipButtonHandler cameraFlipHandler;
	public StateMachine stateMachine;
	public GameObject[] overlays;

	/// <summary>
	/// Index into overlays of the zoomed overlay. It stays 0 until ZoomInTo sets it, and twist,
	/// drag and pinch all act on this entry.
	/// </summary>
	private int indexOfCurrentlyDisplayedOverlay;
	private Vector3[] overlayOriginalPositions;
	private Vector3[] overlayOriginalScales;
	private Quaternion[] overlayOriginalRotations;

	// Variables.
	private float ANIMATION_TIME = 0.4f;
	/// <summary>
	/// Orthographic size the camera animates to when zooming in. The zoomed-out size is read from
	/// the camera in OnEnable.
	/// </summary>
	private float zoomedInSize = 10f;
	/// <summary>
	/// True from a touch start on the current overlay until the touch ends; OnTap drags only while
	/// it is set.
	/// </summary>
	private bool isCurrentlyMoving;
	private Vector3 lastPosition;
	/// <summary>
	/// Set by ZoomTo and cleared by ZoomComplete; OnSimpleTap ignores taps while an animation runs.
	/// </summary>
	private bool isCurrentlyZooming;
	private bool zoomedIn;
	private float zoomedOutSize;
	private Vector3 zoomedOutPosition;
	private float originalAlpha;

	/**
	 * Detects multi-touch.
	 */
	void OnEnable() {
		EasyTouch.On_Twist += OnTwist;
		EasyTouch.On_PinchIn += OnPinchIn;
		EasyTouch.On_PinchOut += OnPinchOut;
		EasyTouch.On_PinchEnd += OnPinchEnd;
		EasyTouch.On_TouchDown += OnTap;
		EasyTouch.On_TouchUp += OnTapEnd;
		EasyTouch.On_TouchStart += OnTapStart;
		EasyTouch.On_SimpleTap += OnSimpleTap;

		cameraFlipHandler.DirectionChanged += CameraDirectionChanged;

		// These are the size and position ZoomOut animates back to.
		zoomedOutSize = overlayCamera.camera.orthographicSize;
		zoomedOutPosition = overlayCamera.camera.transform.position;

		// Starts in picking mode, so screenshot buttons stay disabled until an overlay is picked.
		stateMachine.state = StateMachine.SceneState.NotReady;
		stateMachine.pickedState = StateMachine.PickedState.Picking;
	}

	void OnDisable() {
		EasyTouch.On_Twist -= OnTwist;
		EasyTouch.On_PinchIn -= OnPinchIn;
		EasyTouch.On_PinchOut -= OnPinchOut;
		EasyTouch.On_PinchEnd -= OnPinchEnd;
		EasyTouch.On_TouchDown -= OnTap;
		EasyTouch.On_TouchUp -= OnTapEnd;
		EasyTouch.On_TouchStart -= OnTapStart;
		EasyTouch.On_SimpleTap -= OnSimpleTap;

		cameraFlipHandler.DirectionChanged -= CameraDirectionChanged;
	}

	/**
	 * Initialize maintenance structures.
	 */
	void Start() {
		// Background alpha before any fade, which ZoomOut restores.
		originalAlpha = background.renderer.material.color.a;

		overlayOriginalPositions = new Vector3[overlays.Length];
		overlayOriginalScales = new Vector3[overlays.Length];
		overlayOriginalRotations = new Quaternion[overlays.Length];

		for(int i = 0; i < overlays.Length; i++) {
			Vector3 p = overlays[i].transform.position;
			// Saved per index; resetOverlays and CameraDirectionChanged depend on overlays keeping
			// the same order.
			overlayOriginalPositions[i] = new Vector3(p.x, p.y, p.z);
			Vector3 s = overlays[i].transform.localScale;
			overlayOriginalScales[i] = new Vector3(s.x, s.y, s.z);
			Quaternion r = overlays[i].transform.localRotation;
			overlayOriginalRotations[i] = new Quaternion(r.x, r.y, r.z, r.w);
		}
	}

	/**
	 * Zooms into a transform.
	 */
	private void ZoomInTo(Transform to) {
		// Keeps the camera's z, so only its x and y move onto the target.
		ZoomTo(zoomedInSize, new Vector3(to.position.x, to.position.y, overlayCamera.camera.transform.position.z));

		foreach(GameObject overlay in overlays) {
			if(overlay.transform != to) {
				Transform child = overlay.gameObject.transform.GetChild(0);
				// Fades the first child of every other overlay to alpha 0, leaving only the target
				// visible.
				iTween.ColorTo(child.gameObject, iTween.Hash("a", 0f, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
			}
		}

		for(int i = 0; i < overlays.Length; i++) {
			if(overlays[i] == to.gameObject) {
				indexOfCurrentlyDisplayedOverlay = i;
			}
		}

		iTween.ColorTo(background, iTween.Hash("a", 0f, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
		zoomedIn = true;

		// Ready enables the screenshot buttons, and Picked makes BackButtonHandler ignore back
		// presses.
		stateMachine.state = StateMachine.SceneState.Ready;
		stateMachine.pickedState = StateMachine.PickedState.Picked;
	}

	/**
	 * Zooms out to the original position.
	 */
	public void ZoomOut() {
		// Ignored outside Ready, so a zoom-out cannot start during a screenshot or before anything
		// is picked.
		if(stateMachine.state != StateMachine.SceneState.Ready) {
			return;
		}

		ZoomTo(zoomedOutSize, zoomedOutPosition);
		resetOverlays();
		iTween.ColorTo(background, iTween.Hash("a", originalAlpha, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
		zoomedIn = false;

		stateMachine.state = StateMachine.SceneState.NotReady;
		stateMachine.pickedState = StateMachine.PickedState.Picking;
	}

	/**
	 * Zooms a camera to a new size and position.
	 */
	public void ZoomTo (float size, Vector3 position) {
		isCurrentlyZooming = true;
		// iTween animates the size from its current value and, by method name on this object,
		// calls ZoomStep with each value and ZoomComplete at the end. The camera position moves in
		// parallel over the same time.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", overlayCamera.camera.orthographicSize,
		    "to", size,
			"time", ANIMATION_TIME,
			"easetype", iTween.EaseType.easeInOutSine,
			"onupdate", "ZoomStep",
			"oncomplete", "ZoomComplete"
		));
		iTween.MoveTo(overlayCamera, iTween.Hash("position", position, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
	}

	/**
	 * Zooms a unique step.
	 */
	public void ZoomStep(float newZoom) {
		overlayCamera.camera.orthographicSize = newZoom;
	}

	/**
	 * Marks the zoom animation as finished.
	 */
	public void ZoomComplete() {
		isCurrentlyZooming = false;
	}

	/**
	 * React to cameras.
	 */
	public void CameraDirectionChanged(CameraDevice.CameraDirection direction) {
		for(int i = 0; i < overlays.Length; i++) {
			// Overlays jump back to their saved positions with no rotation. Then each overlay's
			// first child and the background turn 180 degrees around the world up axis through
			// their own positions.
			overlays[i].transform.position = overlayOriginalPositions[i];
			overlays[i].transform.rotation = Quaternion.identity;
		}

		for(int i = 0; i < overlays.Length; i++) {
			Transform child = overlays[i].transform.GetChild(0).transform;
			child.RotateAround(child.position, Vector3.up, 180f);
		}

		background.transform.RotateAround(background.transform.position, Vector3.up, 180f);

		Debug.Log("Camera direction changed");
	}

	/**
	 * Getter method to return the name of the currently overlaid overlay.
	 */
	public string NameOfCurrentlyDisplayedOverlay() {
		return overlays[indexOfCurrentlyDisplayedOverlay].name;
	}

	/**
	 * React to twisting touches.
	 */
	private void OnTwist(Gesture gesture) {
		GameObject overlay = overlays[indexOfCurrentlyDisplayedOverlay];
		overlay.transform.Rotate(new Vector3(0, 0, gesture.twistAngle));
	}

	/**
	 * React to taps.
	 */
	private void OnSimpleTap(Gesture gesture) {
		Debug.Log("Tap! " + gesture.GetHashCode());

		// Picks only while zoomed out, when something was hit and no zoom is animating.
		if(zoomedIn) {
			return;
		}

		if(!gesture.pickObject) {
			return;
		}

		if(isCurrentlyZooming) {
			return;
		}

		Debug.Log("Tapped on... " + gesture.pickObject.name);
		// The hit collider is a child of the overlay, so its parent is compared against the
		// overlays list.
		Transform overlayThatWasTouched = gesture.pickObject.transform.parent;
		bool isAnOverlay = false;

		foreach(GameObject overlay in overlays) {
			if(overlay == overlayThatWasTouched.gameObject) {
				isAnOverlay = true;
			}
		}

		if(!isAnOverlay) {
			return;
		}

		ZoomInTo(overlayThatWasTouched);
	}

	/**
	 * React to tap starts.
	 */
	private void OnTapStart(Gesture gesture) {
		if(!zoomedIn) {
			return;
		}

		if(!gesture.pickObject) {
			return;
		}

		// Starting point in world space for OnTap's drag deltas.
		lastPosition = overlayCamera.camera.ScreenToWorldPoint(gesture.position);
		GameObject collidedObject = gesture.pickObject.transform.parent.gameObject;

		// Dragging is armed only if the touch landed on the zoomed overlay.
		if(collidedObject == overlays[indexOfCurrentlyDisplayedOverlay]) {
			isCurrentlyMoving = true;
		}
		else {
			isCurrentlyMoving = false;
		}
	}

	/**
	 * React to tap ends.
	 */
	private void OnTapEnd(Gesture gesture) {
		EasyTouch.SetStationnaryTolerance(10000f);
		isCurrentlyMoving = false;
	}

	/**
	 * React to taps.
	 */
	private void OnTap(Gesture gesture) {
		if(!isCurrentlyMoving) {
			return;
		}

		Vector3 worldPosition = overlayCamera.camera.ScreenToWorldPoint(gesture.position);
		// Adding the negated delta moves the overlay with the finger in world space. For example,
		// moving from (1,2) to (1.5,2) gives a delta of (-0.5,0) and moves the overlay +0.5 in x;
		// z is unchanged.
		Vector3 delta = lastPosition - worldPosition;
		lastPosition = worldPosition;

		GameObject overlay = overlays[indexOfCurrentlyDisplayedOverlay];
		overlay.transform.position = overlay.transform.position + new Vector3(-delta.x, -delta.y, 0);
	}

	private void OnPinchEnd(Gesture gesture) {}
	/// <summary>
	/// Pinching in shrinks the overlay and pinching out grows it, because the delta is negated
	/// here.
	/// </summary>
	private void OnPinchIn(Gesture gesture) { Pinch(-gesture.deltaPinch); }
	private void OnPinchOut(Gesture gesture) { Pinch(gesture.deltaPinch); }

	/**
	 * React to pinch deltas.
	 */
	private void Pinch (float deltaPinch) {
		// For example, a delta of 50 changes the scale by 0.2 on every axis. A change that would
		// take x above 5 or below 0.1 is dropped whole, so x of 4.9 plus 0.2 is refused.
		float scaleDelta = deltaPinch / 250f;

		GameObject overlay = overlays[indexOfCurrentlyDisplayedOverlay];

		Vector3 scale = overlay.transform.localScale;
		if(scale.x + scaleDelta > 5f || scale.x + scaleDelta < 0.1) {
			return;
		}

		overlay.transform.localScale += new Vector3(scaleDelta, scaleDelta, scaleDelta);	
	}

	/**
	 * Resets the position and scale of overlays.
	 */
	private void resetOverlays() {
		for(int i = 0; i < overlays.Length; i++) {
			// Tweens all four properties back over ANIMATION_TIME, including the first child's
			// alpha, which returns to 1 after ZoomInTo faded it.
			iTween.MoveTo(overlays[i], iTween.Hash("position", overlayOriginalPositions[i], "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ScaleTo(overlays[i], iTween.Hash("scale", overlayOriginalScales[i], "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
			iTween.RotateTo(overlays[i], iTween.Hash("rotation", overlayOriginalRotations[i].eulerAngles, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ColorTo(overlays[i].transform.GetChild(0).gameObject, iTween.Hash("a", 1f, "time", ANIMATION_TIME, "easetype", iTween.EaseType.easeInOutSine));
		}
	}
}
