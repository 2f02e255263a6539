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
		// Each enable returns the scene to NotReady and waits for another tap.
		stateMachine.state = StateMachine.SceneState.NotReady;
		showMessage = true;
	}

	void OnDestroy()
	{
		EasyTouch.On_SimpleTap -= OnSimpleTap;
	}

	void Update()
	{
		// The canvas is only ever deactivated here, never reactivated.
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
