using System;
using UnityEngine;

/**
 * This class collects and transports statistics to the webservice.
 */
public class Statistics {

	public enum StatisticType {
		Click,
		Snap,
		Share
	}

	private System.Collections.Generic.Dictionary<string, string> statistics;
	private Webservice service;

	/**
	 * Creates statistics of a given type. An identifier is added for each statistic.
	 */
	public Statistics(StatisticType type, Webservice svc) {
		// Runs first so the identifier read below exists on the very first statistic.
		SetupIdentifierIfNecessary();

		service = svc;

		statistics = new System.Collections.Generic.Dictionary<string, string>();
		// Same value on every statistic from this install, kept in PlayerPrefs.
		statistics.Add("deviceIdentifier", PlayerPrefs.GetString("identifier"));
		statistics.Add("deviceModel", SystemInfo.deviceModel);
		statistics.Add("deviceOs", SystemInfo.operatingSystem);
		statistics.Add("deviceMemory", string.Empty+SystemInfo.systemMemorySize);
		statistics.Add("deviceResolutionY", string.Empty+Screen.currentResolution.height);
		statistics.Add("deviceResolutionX", string.Empty+Screen.currentResolution.width);

		if(type == Statistics.StatisticType.Click) {
			statistics.Add("statistic", "click");
		}
		else if(type == Statistics.StatisticType.Snap) {
			statistics.Add("statistic", "snap");
		}
		else if(type == Statistics.StatisticType.Share) {
			statistics.Add("statistic", "share");
		}
	}

	/**
	 * Adds a key-value to the statistics dictionary.
	 */
	public void AddStatistic(string key, string value) {
		// Dictionary.Add throws on a key already present, including the base device keys.
		statistics.Add(key, value);
	}

	/**
	 * Converts key-values into a JSON dictionary string.
	 */
	public string JSON {
		get {
			// Keys and values are joined without escaping, so a quote or backslash in a value
			// makes the result invalid JSON.
			string jsonString = "{ ";
			int count = 0;

			foreach(string key in statistics.Keys) {
				jsonString = jsonString + "\"" + key + "\" : \"" + statistics[key] + "\"";
				count++;

				// Comma after every entry but the last; an empty dictionary yields "{  }".
				if(count != statistics.Count) {
					jsonString += ", "; 
				}
			}

			jsonString += " }";
			return jsonString;
		}
	}

	/**
	 * Sends statistics to the webservice by converting to JSON.
	 */
	public void SendStatistics() {
		// Falls back to a new Webservice when no instance was assigned.
		if(service == null) {
			service = new Webservice();
		}

		service.SendStatistics(this);
	}

	/**
	 * Generates an identifier if necessary.
	 */
	private void SetupIdentifierIfNecessary() {
		if(!PlayerPrefs.HasKey("identifier")) {
			PlayerPrefs.SetString("identifier", Guid.NewGuid().ToString());
		}
	}
}
