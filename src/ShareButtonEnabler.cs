using UnityEngine;
using UnityEngine.UI;

/**
 * Determines whether or not share buttons are active.
 */
public class ShareButtonEnabler : MonoBehaviour {
	
	public Button[] shareButtons;

	// Use this for initialization
	void Start () {
		bool shareButtonsAreActive = false;


		// Always true, so share buttons are always shown.
		shareButtonsAreActive = true;	
		
		foreach(Button b in shareButtons) {
			b.gameObject.SetActive(shareButtonsAreActive);
		}
	}
}
