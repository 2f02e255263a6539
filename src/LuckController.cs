/*
 * Drives the character's animator, football visibility and audio from tracking and animation
 * events. Whether the audio source is playing is the flag for a performance in progress and
 * decides whether the throw and cancel triggers fire.
 */
using UnityEngine;

public class LuckController : MonoBehaviour
{
	public GameObject luck = null;
	public GameObject football = null;
	public AudioSource audioSource = null;

	private Animator animator = null;

	void Start ()
	{
		animator = luck.GetComponent<Animator> ();
	}

	public void LuckWillAppear ()
	{
		if (!audioSource.isPlaying)
			animator.SetTrigger ("throw");
	}

	public void LuckWillDisappear ()
	{
		if (audioSource.isPlaying)
		{
			animator.SetTrigger ("cancel");
			audioSource.Stop ();
		}
	}

	public void AudioPointReached ()
	{
		if (!audioSource.isPlaying)
			audioSource.Play ();
	}

	public void PlayStarted ()
	{
		football.renderer.enabled = true;
	}

	public void CelebrationStarted ()
	{
		football.renderer.enabled = false;
	}

	public void IdleStarted ()
	{
		football.renderer.enabled = false;
	}
}
