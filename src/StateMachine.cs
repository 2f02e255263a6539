using System;
using UnityEngine;

public class StateMachine : MonoBehaviour {

	public enum SceneState	{
		Undefined,
		Ready,
		NotReady,
		TakingScreenshot,
		TakenScreenshot
	};

	public enum PickedState	{
		Undefined,
		Picking,
		Picked
	}

	public SceneState state;
	public PickedState pickedState;

	/**
	 * Set up, just in case all scene controllers are on the same
	 * device for some reason!
	 */
	void OnEnable() {
		// Starts Undefined; OverlayController's OnEnable then sets NotReady and Picking, depending
		// on enable order.
		state = SceneState.Undefined;
		pickedState = PickedState.Undefined;
	}

	/**
	 * Helper method.
	 */
	public bool isScreenshotInProgress() {
		// True during both the capture and the flash.
		return state.Equals (SceneState.TakingScreenshot) || state.Equals (SceneState.TakenScreenshot);
	}
}
