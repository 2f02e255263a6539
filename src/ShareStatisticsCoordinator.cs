using UnityEngine;

/**
 * Collects statistics related to the shared pictures.
 */
public class ShareStatisticsCoordinator : MonoBehaviour {
	
	public Webservice service;
	
	/**
	 * Handles a share request.
	 */
	public void HandleShare(string serviceType) {
		// Sends one share statistic with the given service name.
		Statistics statistics = new Statistics(Statistics.StatisticType.Share, service);
		statistics.AddStatistic("service", serviceType);
		statistics.SendStatistics();
	}
}
