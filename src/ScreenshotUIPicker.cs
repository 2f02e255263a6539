using UnityEngine;

/**
 * Picks the canvas based on the state machine.
 */
public class ScreenshotUIPicker : MonoBehaviour {

	public StateMachine stateMachine;
	public GameObject mainUI;
	public GameObject screenshotUI;

	/**
	 * Picks the UI.
	 */
	void LateUpdate() {
		// During both screenshot states only the screenshot UI shows, so buttons stay out of the
		// capture.
		if(stateMachine.state == StateMachine.SceneState.TakingScreenshot || stateMachine.state == StateMachine.SceneState.TakenScreenshot) {
			mainUI.SetActive(false);
			screenshotUI.SetActive(true);
		}
		else {
			mainUI.SetActive(true);
			screenshotUI.SetActive(false);
		}
	}
}
