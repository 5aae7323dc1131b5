// Stand-in for the Unity 4 engine: time, input, the application, PlayerPrefs, logging, audio, the device,
// gizmos, render settings and the web request, holding only what the scripts call. Input is fed by the
// host; what would reach a device (URLs, the quit, logs) is reported to the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Escape }

	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();
		internal static float horizontal;
		public static Vector3 acceleration { get; internal set; }

		public static Touch[] touches {
			get { return touchList.ToArray(); }
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return up.Contains(key);
		}

		public static bool GetKey (KeyCode key) {
			return down.Contains(key) || held.Contains(key);
		}

		/// <summary>
		/// Any axis name but Horizontal gives 0, where Unity throws for an axis that is not set up;
		/// Horizontal is the host's value as set, with none of the smoothing Unity's input settings
		/// may add.
		/// </summary>
		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? horizontal : 0;
		}

		// After a frame: a new touch is held still, an ended one is gone, and keys are no longer new; a key
		// pressed for that frame alone is let go.
		internal static void Advance () {
			up = new HashSet<KeyCode>(down.Where(k => !held.Contains(k)));
			down.Clear();
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended)
				.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name) {
			Engine.pendingLevel = Engine.scenes.FindIndex(s => s.Key == name);
		}

		public static void OpenURL (string url) {
			Engine.Report("url: " + url);
		}

		public static void Quit () {
			Engine.quit = true;
			Engine.Report("quit");
		}
	}

	// Kept in the file that the host names (one "key<TAB>i|s<TAB>value" a line), so progress outlasts a run.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		internal static void Load (string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
		}

		public static int GetInt (string key) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static string GetString (string key) {
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}

		public static bool HasKey (string key) {
			return values.ContainsKey(key);
		}

		public static void Save () {
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Report("log: " + message);
		}
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle value) {
			style = value;
		}

		public static void StartActivityIndicator () {
			Engine.Report("activity indicator: " + style);
		}
	}

	public static class Gizmos {
		public static Color color = Color.white;
		internal static List<string> drawn = new List<string>();

		public static void DrawSphere (Vector3 center, float radius) {
			drawn.Add("sphere " + center + " r " + radius + " " + color);
		}

		public static void DrawLine (Vector3 from, Vector3 to) {
			drawn.Add("line " + from + " " + to + " " + color);
		}
	}

	public static class RenderSettings {
		public static Color fogColor;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Pause; in Unity it turns false by itself when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}

		public void Pause () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip) {
			Engine.Report("played: " + (clip ? clip.name : "nothing"));
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public struct NetworkPlayer {
		public string ipAddress { get; internal set; }
	}

	public static class Network {
		// This machine's first IPv4 address that is up, else 0.0.0.0.
		public static NetworkPlayer player {
			get {
				var address = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up)
					.SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
					.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
				return new NetworkPlayer { ipAddress = address == null ? "0.0.0.0" : address.ToString() };
			}
		}
	}

	public sealed class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField (string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField (string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}
	}

	// A real HTTP POST; Engine.webHosts may point a host name at an address on this machine (the path stays).
	public sealed class WWW {
		/// <summary>
		/// Unity's WWW has no timeout; here a request slower than ten seconds ends with its
		/// exception message in error.
		/// </summary>
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal volatile bool isDone;
		public string error { get; private set; }
		public string text { get; private set; }

		public WWW (string url, WWWForm form) {
			var uri = new Uri(url);
			string local;
			if (Engine.webHosts.TryGetValue(uri.Host, out local))
				uri = new Uri(local.TrimEnd('/') + uri.PathAndQuery);
			client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).ContinueWith(t => {
				try {
					if (!t.Result.IsSuccessStatusCode)
						error = (int)t.Result.StatusCode + " " + t.Result.ReasonPhrase;
					text = t.Result.Content.ReadAsStringAsync().Result;
				} catch (Exception e) {
					error = e.GetBaseException().Message;
				}
				isDone = true;
			});
		}
	}
}
