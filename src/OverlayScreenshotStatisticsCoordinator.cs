using UnityEngine;

/**
 * Collects statistics for the overlay screenshot.
 */
public class OverlayScreenshotStatisticsCoordinator : ScreenshotStatisticsCoordinator {
	
	public OverlayController overlayController;
	
	/**
	 * Adds specific statistics for the overlay controller.
	 */
	public override void AddSpecificStatistics(Statistics statistics) {
		// Tags the snap with the overlay name under the key "cutout".
		statistics.AddStatistic("cutout", overlayController.NameOfCurrentlyDisplayedOverlay());
	}
}
