/*
 * Adds "marker" and "model" entries to a screenshot's statistics, taken from the first trackable
 * Vuforia reports as active, or "none" for both when none is active.
 */
using Vuforia;
using System.Collections;

public class AugmentedRealityScreenshotStatisticsCoordinator : ScreenshotStatisticsCoordinator
{
	override public void AddSpecificStatistics (Statistics statistics)
	{
		IEnumerable activeTrackables = TrackerManager.Instance.GetStateManager ().GetActiveTrackableBehaviours ();
		IEnumerator enumerator = activeTrackables.GetEnumerator ();

		if (enumerator.MoveNext ())
		{
			TrackableBehaviour tb = (TrackableBehaviour) enumerator.Current;
			statistics.AddStatistic ("marker", tb.gameObject.name);
			// The model name is read from the marker object's first child.
			statistics.AddStatistic ("model", tb.gameObject.transform.GetChild (0).name);
		}
		else
		{
			statistics.AddStatistic ("marker", "none");
			statistics.AddStatistic ("model", "none");
		}
	}
}
