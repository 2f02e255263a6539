using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using Vuforia;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/**
 * Each test starts with no scene, a phone in portrait with a back and a front camera, its own
 * persistent data folder, and a Webservice pointed at its own statistics listener.
 */
public abstract class SceneTest : IDisposable {
	protected readonly StatisticsListener statistics = new StatisticsListener();
	protected readonly Webservice service = new Webservice();

	protected SceneTest() {
		Engine.EndScene();
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 480;
		Screen.orientation = ScreenOrientation.Portrait;
		WebCamTexture.devices = new WebCamDevice[] { new WebCamDevice { name = "Back" }, new WebCamDevice { name = "Front", isFrontFacing = true } };
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "tellefen-tests", Guid.NewGuid().ToString());
		Application.loadedLevelName = "";
		Application.openedURLs.Clear();
		AndroidJavaObject.calls.Clear();
		BehaviourComponentFactory.Instance = null;
		service.url = statistics.url;
	}

	public void Dispose() {
		Engine.EndScene();
		statistics.Dispose();
	}

	protected static string ScreenshotFolder { get { return Path.Combine(Application.persistentDataPath, "Tellefen"); } }
}

/**
 * A loopback HTTP listener on a free port, standing where the statistics webservice would.
 */
public sealed class StatisticsListener : IDisposable {
	readonly HttpListener http = new HttpListener();
	public readonly string url;

	public StatisticsListener() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/statistics/";
		probe.Stop();
		http.Prefixes.Add(url);
		http.Start();
	}

	/** The next statistic posted, which must be JSON. */
	public Dictionary<string, string> Next() {
		Task<HttpListenerContext> next = http.GetContextAsync();
		Assert.True(next.Wait(10000), "no statistic arrived");
		HttpListenerRequest request = next.Result.Request;
		Assert.Equal("application/json", request.ContentType);
		string body = new StreamReader(request.InputStream).ReadToEnd();
		next.Result.Response.Close();
		return JsonSerializer.Deserialize<Dictionary<string, string>>(body);
	}

	public bool NoneArrives() {
		return !http.GetContextAsync().Wait(1000);
	}

	public void Dispose() {
		http.Close();
	}
}
