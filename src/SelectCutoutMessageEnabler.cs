using UnityEngine;
using UnityEngine.UI;

/**
 * Enables or disables cutout messages based on the scene state.
 */
public class SelectCutoutMessageEnabler : MonoBehaviour {

	public StateMachine stateMachine;
	public Graphic[] selectMessages;

	/**
	 * Enables or disables cutout messages based on the scene state.
	 */
	void Update() {	
		// The prompt to pick a cutout shows only while picking.
		bool isSelectMessageVisible = stateMachine.pickedState == StateMachine.PickedState.Picking;
		
		foreach(Graphic message in selectMessages) {
			message.gameObject.SetActive(isSelectMessageVisible);
		}
	}
}
