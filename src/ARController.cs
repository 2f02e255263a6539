using UnityEngine;
using Vuforia;

public class ARController : MonoBehaviour
{
    public StateMachine stateMachine = null;
	public Canvas arInstructionsCanvas = null;

	private bool showMessage = true;

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += OnSimpleTap;
		// Each enable returns the scene to NotReady, shows the instructions and waits for another tap.
		stateMachine.state = StateMachine.SceneState.NotReady;
		showMessage = true;
		arInstructionsCanvas.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= OnSimpleTap;
	}

	void Update()
	{
		// A tap hides the canvas here; OnEnable shows it again.
		if (!showMessage)
		{
			arInstructionsCanvas.gameObject.SetActive (false);
		}
	}

	private void OnSimpleTap(Gesture gesture)
	{
		showMessage = false;
		stateMachine.state = StateMachine.SceneState.Ready;
	}
}
