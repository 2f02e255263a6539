/*
 * Forwards a Vuforia marker's state changes to the LuckController: detected, tracked or
 * extended-tracked counts as found and calls LuckWillAppear, and every other status counts as lost
 * and calls LuckWillDisappear.
 */
using UnityEngine;
using Vuforia;

public class LuckTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	public TrackableBehaviour mTrackableBehaviour;
	public LuckController controller = null;

	void Start()
	{
		// With no trackable assigned, no events ever arrive and the controller is never called.
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
		    newStatus == TrackableBehaviour.Status.TRACKED ||
		    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found with status " + newStatus);
			controller.LuckWillAppear ();
		}
		else
		{
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost with status " + newStatus);
			controller.LuckWillDisappear ();
		}
	}
}
