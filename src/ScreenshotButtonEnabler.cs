using UnityEngine;
using UnityEngine.UI;

/**
 * Enabler for screenshot buttons.
 */
public class ScreenshotButtonEnabler : MonoBehaviour {

	public Button[] screenshotButtons;
	public StateMachine stateMachine;

	/**
	 * Sets interactable booleans for screenshot buttons.
	 */
	void Update() {	
		// Screenshots are allowed only in Ready, not while one is being taken or flashed.
		bool isSSButtonEnabled = stateMachine.state == StateMachine.SceneState.Ready;

		foreach(Button b in screenshotButtons) {
			b.interactable = isSSButtonEnabled;
		}
	}
}
