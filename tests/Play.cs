using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene as the example does and drives it.
static class Play {

	// Statics that a new start of the app would have at their defaults; the leaderboard's host points at
	// a closed port of this machine unless a test gives it another address.
	public static void Scene (string name, params (string key, int value)[] prefs) {
		Scene(name, "http://127.0.0.1:1", prefs);
	}

	public static void Scene (string name, string leaderboard, params (string key, int value)[] prefs) {
		GameControl.isBoosted = GameControl.NosCollected = false;
		GameControl.coins = 0;
		Engine.Reset(1280, 720, null);
		Engine.WebHost("api.scoreoid.com", leaderboard);
		foreach (var p in prefs)
			PlayerPrefs.SetInt(p.key, p.value);
		Scenes.Register();
		Engine.LoadScene(System.Array.IndexOf(Scenes.Names, name));
	}

	public static void Frames (int n) {
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	public static string Scene () {
		return Engine.SceneName(Application.loadedLevel);
	}

	public static bool Shows (string image) {
		return Engine.screen.Any(d => d.image == image);
	}

	public static Drawn Find (string image) {
		return Engine.screen.First(d => d.image == image);
	}

	// A click in the middle of what was drawn with that image, then one frame.
	public static void Click (string image) {
		Rect r = Find(image).rect;
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}

	public static void Key (KeyCode key) {
		Engine.Key(key, false);
		Engine.Frame();
	}

	public static GameObject Obj (string name) {
		return Engine.Find(name);
	}
}
