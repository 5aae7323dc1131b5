// The host example: starts the game at a scene and runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Arguments are --prefs FILE, --screen WIDTHxHEIGHT and --web HOST=ADDRESS, which may repeat. Any
/// other argument is the scene, by name or index, and the last one wins.
/// </summary>
public static class Program {

	/// <summary>
	/// Parsed with the invariant culture, so "0.5" reads the same whatever the machine's locale.
	/// </summary>
	static float F (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static int Main (string[] args) {
		string scene = "0", prefs = "playerprefs.txt";
		int width = 1280, height = 720;
		var web = new System.Collections.Generic.List<string>();
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs")
				prefs = args[++i];
			else if (args[i] == "--screen") {
				// "800x600" gives 800 and 600. A value with no 'x' throws here, before the command
				// loop, and ends the run.
				string[] wh = args[++i].Split('x');
				width = int.Parse(wh[0]);
				height = int.Parse(wh[1]);
			} else if (args[i] == "--web")
				web.Add(args[++i]);
			else
				scene = args[i];
		}
		Engine.Reset(width, height, prefs);
		Engine.onReport = Console.WriteLine;
		foreach (string mapping in web)
			Engine.WebHost(mapping.Split('=')[0], mapping.Substring(mapping.IndexOf('=') + 1));
		Scenes.Register();
		// Digits give an index. A name gives its place in Scenes.Names, or -1 when unknown, which
		// is refused with exit code 1.
		int index = SceneIndex(scene);
		if (index < 0 || index >= Scenes.Names.Length) {
			Console.Error.WriteLine("no scene " + scene + "; the scenes are " + string.Join(", ", Scenes.Names));
			return 1;
		}
		Engine.LoadScene(index);

		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			try {
				Run(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException) {
				Console.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	static int SceneIndex (string scene) {
		int index;
		return int.TryParse(scene, out index) ? index : Array.IndexOf(Scenes.Names, scene);
	}

	static GameObject Obj (string name) {
		GameObject go = Engine.Find(name);
		if (go == null)
			throw new ArgumentException("no object " + name);
		return go;
	}

	static void Run (string[] w) {
		switch (w[0]) {
		case "frames":
			for (int n = int.Parse(w[1]); n > 0 && !Engine.quit; n--)
				Engine.Frame();
			break;
		// Click and key run one frame so the game sees the input. Release, touch, axis and tilt
		// wait for the next frames command.
		case "click":
			Engine.Click(F(w[1]), F(w[2]));
			Engine.Frame();
			break;
		case "key":
		case "hold":
			Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[0] == "hold");
			Engine.Frame();
			break;
		case "wait":
			System.Threading.Thread.Sleep(int.Parse(w[1]));
			break;
		case "release":
			Engine.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			break;
		case "touch":
			Engine.Touch(F(w[1]), F(w[2]));
			break;
		case "untouch":
			Engine.ReleaseTouch();
			break;
		case "axis":
			Engine.Axis(F(w[1]));
			break;
		case "tilt":
			Engine.Tilt(new Vector3(F(w[1]), 0, 0));
			break;
		case "speed":
			Obj(w[1]).rigidbody.velocity = new Vector3(0, 0, F(w[2]));
			break;
		case "move":
			Obj(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			break;
		case "trigger":
			Engine.Trigger(Obj(w[1]), Obj(w[2]));
			break;
		case "collide":
			Engine.Collide(Obj(w[1]), Obj(w[2]), F(w[3]));
			break;
		case "screen":
			Engine.screen.ForEach(d => Console.WriteLine("  " + d));
			break;
		case "gizmos":
			Engine.DrawGizmos().ForEach(g => Console.WriteLine("  " + g));
			break;
		case "object":
			GameObject go = Obj(w[1]);
			Console.WriteLine("  " + go.name + (go.active ? " active" : " inactive") + " at " + go.transform.position + " rotation " + go.transform.eulerAngles
				+ (go.rigidbody ? " velocity " + go.rigidbody.velocity : "") + (go.audio ? " audio " + (go.audio.isPlaying ? "playing" : "paused") + " pitch " + go.audio.pitch : ""));
			break;
		case "static":
			int dot = w[1].LastIndexOf('.');
			// The type is looked up in the game's assembly first, then among UnityEngine types. An
			// unknown type or member ends in an exception caught by the loop.
			Type type = Type.GetType(w[1].Substring(0, dot) + ", Assembly-CSharp") ?? Type.GetType("UnityEngine." + w[1].Substring(0, dot) + ", UnityEngine");
			MemberInfo member = type.GetMember(w[1].Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault();
			Console.WriteLine("  " + w[1] + " = " + (member is FieldInfo ? ((FieldInfo)member).GetValue(null) : ((PropertyInfo)member).GetValue(null)));
			break;
		case "prefs":
			Engine.Prefs().ForEach(p => Console.WriteLine("  " + p));
			break;
		case "load":
			Engine.LoadScene(SceneIndex(w[1]));
			break;
		case "quit":
			Engine.quit = true;
			break;
		default:
			Console.WriteLine("? " + string.Join(" ", w));
			break;
		}
	}
}
