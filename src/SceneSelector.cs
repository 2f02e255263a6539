/*
 * Loads a scene by name behind a loading canvas and a native activity indicator. Update copies the
 * loading flag onto the canvas every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneSelector : MonoBehaviour {
	
	public Canvas loadingCanvas;
	
	private bool loading;

	void Start() {
		loading = false;
		loadingCanvas.gameObject.SetActive(false);
		Handheld.StopActivityIndicator();
	}
	
	void Update() {
		if(loading) {
			loadingCanvas.gameObject.SetActive(true);
		}
		else {
			loadingCanvas.gameObject.SetActive(false);
		}
	}
	
	public void SelectScene(string name) {
		StartCoroutine(LoadScene(name));
	}
	
	private IEnumerator LoadScene(string level) {
		loading = true;
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		// These waits let Update put the loading canvas on screen before the blocking level load.
		yield return new WaitForSeconds(0f);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Application.LoadLevel(level);
	}
}
