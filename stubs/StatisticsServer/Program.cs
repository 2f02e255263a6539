/**
 * Stand-in for the statistics webservice, on loopback: each POST body that is valid JSON is printed
 * on one line and answered 200; anything else is answered 400.
 * Usage: StatisticsServer [url]  (default: the Webservice's endpoint; any path on its host and port)
 */
using System;
using System.IO;
using System.Net;
using System.Text.Json;

public static class Program {
	public static void Main(string[] args) {
		Uri endpoint = new Uri(args.Length > 0 ? args[0] : new Webservice().url);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(endpoint.GetLeftPart(UriPartial.Authority) + "/");
		listener.Start();
		Console.WriteLine("Statistics server listening on " + endpoint);
		while(true) {
			HttpListenerContext context = listener.GetContext();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			context.Response.StatusCode = context.Request.HttpMethod == "POST" && Print(body) ? 200 : 400;
			context.Response.Close();
		}
	}

	static bool Print(string body) {
		try {
			using(JsonDocument statistic = JsonDocument.Parse(body)) Console.WriteLine("Statistic: " + JsonSerializer.Serialize(statistic.RootElement));
			return true;
		} catch(JsonException) {
			return false;
		}
	}
}
