/*
 * Shows or hides everything under a tracked target as tracking changes. When tracking is found, it
 * enables every renderer, collider and WireframeBehaviour on this object and its descendants. When
 * tracking is lost, it disables all of them. The TrackableBehaviour must sit on this same object,
 * because Start looks it up there and registers for its events.
 */
using UnityEngine;
using Vuforia;

public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	TrackableBehaviour mTrackableBehaviour;

	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		// Extended tracking is not in this list, so it hides the content, unlike the Luck handler.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}

	private void OnTrackingFound()
	{
		// Passing true includes inactive objects, so components under disabled children are
		// toggled too.
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		WireframeBehaviour[] wfs = GetComponentsInChildren<WireframeBehaviour>(true);

		foreach (Renderer component in renderers)
		{
			component.enabled = true;
		}
		foreach (Collider component in colliders)
		{
			component.enabled = true;
		}
		foreach (WireframeBehaviour component in wfs)
		{
			component.enabled = true;
		}

		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
	}

	private void OnTrackingLost()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		Collider[] colliders = GetComponentsInChildren<Collider>(true);
		WireframeBehaviour[] wfs = GetComponentsInChildren<WireframeBehaviour>(true);

		foreach (Renderer component in renderers)
		{
			component.enabled = false;
		}
		foreach (Collider component in colliders)
		{
			component.enabled = false;
		}
		foreach (WireframeBehaviour component in wfs)
		{
			component.enabled = false;
		}
	
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
	}
}
