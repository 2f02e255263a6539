/*
 * Relays animation events to the LuckController: play start shows the football, idle, play setup
 * and celebration hide it, and the ball snap starts the audio.
 */
using UnityEngine;

public class LuckAnimationEventHandler : MonoBehaviour
{
	public LuckController controller = null;

	public void OnIdleDidBegin ()
	{
		controller.IdleStarted ();
	}
	public void OnPlaySetupDidBegin ()
	{
		controller.IdleStarted ();
	}
	public void OnPlayDidBegin ()
	{
		controller.PlayStarted ();
	}
	public void OnCelebrationDidBegin ()
	{
		controller.CelebrationStarted ();
	}
	public void OnBallDidSnap()
	{
		controller.AudioPointReached ();
	}
}
