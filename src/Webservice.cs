using System.Collections.Generic;
using System.Text;
using UnityEngine;

/**
 * Sends statistics to the statistics webservice.
 */
public class Webservice {

	public string url = "http://127.0.0.1:5080/statistics";

	/**
	 * Posts the statistics as JSON; the request runs in the background, so the frame goes on.
	 */
	public void SendStatistics(Statistics statistics) {
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		new WWW(url, Encoding.UTF8.GetBytes(statistics.JSON), headers);
	}
}
