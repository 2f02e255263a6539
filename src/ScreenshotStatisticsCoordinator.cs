using UnityEngine;

/**
 * Base class for screenshot statistics.
 */
public abstract class ScreenshotStatisticsCoordinator : MonoBehaviour {
	
	public ScreenshotButtonHandler screenshotHandler;
	public Webservice webservice;
	
	public void OnEnable() {
		// Subscribed only while enabled, so disabled coordinators send no snap statistics.
		screenshotHandler.ScreenshotTaken += ScreenshotTaken;
	}

	public void OnDisable() {
		screenshotHandler.ScreenshotTaken -= ScreenshotTaken;
	}
	
	/**
	 * Responds to the "screenshot taken" event.
	 */
	public void ScreenshotTaken() {
		HandleScreenshot();
	}

	/**
	 * Sends screenshot statistics.
	 */
	private void HandleScreenshot() {
		// Base device fields first, then subclass fields; a subclass reusing a base key throws in
		// Dictionary.Add.
		Statistics statistics = new Statistics(Statistics.StatisticType.Snap, webservice);
		AddSpecificStatistics(statistics);
		statistics.SendStatistics();
	}

	/**
	 * Abstract method for adding more statistics.
	 */
	public abstract void AddSpecificStatistics(Statistics statistics);
}
