using UnityEngine;

/**
 * Handles the back button.
 */
public class BackButtonHandler : SceneSelector {

	public StateMachine stateMachine;

	/**
	 * Goes to a scene as long as one isn't already picked.
	 */
	public void GoBack(string sceneName) {
		// Leaving is blocked while an overlay is picked; the user must zoom out first.
		if(stateMachine.pickedState == StateMachine.PickedState.Picked) {
			return;
		}
		SelectScene(sceneName);
	}
}
