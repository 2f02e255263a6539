/*
 * Sends a click statistic that carries the link, then opens the URL.
 */
using UnityEngine;

/**
 * Visits URIs.
 */
public class URLVisitor : MonoBehaviour {
	
	public Webservice service;
	
	/**
	 * Goes to a URI.
	 */
	public void GoToURL(string url) {
		Statistics statistics = new Statistics(Statistics.StatisticType.Click, service);
		statistics.AddStatistic("link", url);
		statistics.SendStatistics();
		
		Application.OpenURL(url);
	}
}
