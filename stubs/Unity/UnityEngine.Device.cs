/**
 * Stand-in for the device side of the engine: the screen and cameras (set by the host), the
 * application's folder, URLs and levels, PlayerPrefs (a file in persistentDataPath), SystemInfo (read
 * off this machine), the spinner, the Android bridge (calls logged and recorded, nothing on the Java
 * side), WWW (a real HTTP POST in the background) and Debug.Log (standard output).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine {

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
		public static float dpi = 480;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public struct WebCamDevice {
		public string name;
		public bool isFrontFacing;
	}

	public class WebCamTexture {
		public static WebCamDevice[] devices = new WebCamDevice[0];
	}

	public static class Application {
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		public static string loadedLevelName = "";
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url) {
			Debug.Log("Application: open " + url);
			openedURLs.Add(url);
		}

		/** Ends the current scene's objects; the host then builds the level's objects. */
		public static void LoadLevel(string name) {
			Engine.EndScene();
			loadedLevelName = name;
			Debug.Log("Application: loaded level " + name);
		}
	}

	public static class PlayerPrefs {
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Load() {
			if(!File.Exists(FilePath)) return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }

		public static string GetString(string key) {
			string value;
			return Load().TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class SystemInfo {
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	/** The spinner: its style and whether it turns, for the host to read. */
	public static class Handheld {
		public static AndroidActivityIndicatorStyle activityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;
		public static bool activityIndicatorRunning;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { activityIndicatorStyle = style; }
		public static void StartActivityIndicator() { activityIndicatorRunning = true; }
		public static void StopActivityIndicator() { activityIndicatorRunning = false; }
	}

	/**
	 * The Android bridge. No Java runs: each call is logged and added to calls as the expression it
	 * would evaluate, and an object or string it returns is that expression.
	 */
	public class AndroidJavaObject : IDisposable {
		public static readonly List<string> calls = new List<string>();
		readonly string expression;

		public AndroidJavaObject(string className, params object[] args) {
			expression = args.Length == 0 ? className : "new " + className + Arguments(args);
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Record(methodName, args)); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Record(methodName, args)); }
		public T GetStatic<T>(string fieldName) { return Result<T>(expression + "." + fieldName); }
		public void Dispose() {}
		public override string ToString() { return expression; }

		string Record(string methodName, object[] args) {
			string call = expression + "." + methodName + Arguments(args);
			Debug.Log("Android: " + call);
			calls.Add(call);
			return call;
		}

		static string Arguments(object[] args) { return "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")"; }

		static T Result<T>(string expression) {
			if(typeof(T) == typeof(string)) return (T)(object)expression;
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(expression) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}

	/** A POST that runs in the background; the frame goes on. */
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> requests = new List<Task>();

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
			foreach(KeyValuePair<string, string> header in headers) {
				if(!request.Headers.TryAddWithoutValidation(header.Key, header.Value)) request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			lock(requests) requests.Add(Send(request));
		}

		/** Failures are logged, as the scripts read no answer. */
		static async Task Send(HttpRequestMessage request) {
			try {
				HttpResponseMessage response = await client.SendAsync(request);
				if(!response.IsSuccessStatusCode) Debug.Log("WWW: " + request.RequestUri + ": " + (int)response.StatusCode + " " + response.ReasonPhrase);
			} catch(Exception e) {
				Debug.Log("WWW: " + request.RequestUri + ": " + e.Message);
			}
		}

		/** Host call: waits for the requests started so far. */
		public static void WaitForRequests() {
			Task[] started;
			lock(requests) { started = requests.ToArray(); requests.Clear(); }
			Task.WaitAll(started);
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
