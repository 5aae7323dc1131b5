// The host's part: builds each scene's objects, components and inspector values as the scene files would.
using System;
using UnityEngine;

/// <summary>
/// Names lists the scenes in index order. Register must add them in the same order, since scenes
/// load by index and Application.LoadLevel(string) finds the index among the registered names.
/// </summary>
public static class Scenes {

	public static readonly string[] Names = { "MainMenu", "WorldSelectionScene", "Track1Scene", "Track2Scene", "Track3Scene", "Splash", "Highway" };

	public static void Register () {
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("WorldSelectionScene", WorldSelection);
		Engine.AddScene("Track1Scene", () => Track(1));
		Engine.AddScene("Track2Scene", () => Track(2));
		Engine.AddScene("Track3Scene", () => Track(3));
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("Highway", Highway);
	}

	// A texture that only the inspector sets: a blank placeholder of that name.
	static Texture2D Art (string name) {
		return new Texture2D { name = name };
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z) {
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Solid (string name, Transform parent, float x, float y, float z) {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Collider>();
		return go;
	}

	static void MainMenu () {
		var menu = Make("MainMenu", null, 0, 0, 0).AddComponent<MainMenuScript>();
		menu.BackgroundTexture = Art("MenuBackground");
		menu.HelpButtonTexture = Art("HelpButton");
		menu.OkButtonTexture = Art("OkButton");
	}

	static void WorldSelection () {
		GameObject bike = Make("bike", null, 0, 0, 0);
		bike.AddComponent<AudioSource>();
		var menu = Make("MainSceen", null, 0, 0, 0).AddComponent<MainSceenScript>();
		menu.bike = bike;
		menu.loading = Art("loading");
		// Every public GUIStyle field gets a placeholder background named after the field, except
		// sound, level2 and level3. AddComponent has already created these styles, so none is
		// null.
		foreach (var field in typeof(MainSceenScript).GetFields()) {
			if (field.FieldType == typeof(GUIStyle) && field.Name != "sound" && field.Name != "level2" && field.Name != "level3")
				((GUIStyle)field.GetValue(menu)).normal.background = Art(field.Name);
		}
	}

	static void Track (int track) {
		// The waypoint loop: twelve points on a circle, waypoint 0 at the start line.
		Transform loop = Make("Waypoints", null, 0, 0, 0).transform;
		loop.gameObject.AddComponent<DrawWaypointGizmos_Script>();
		for (int i = 0; i < 12; i++) {
			// Points lie thirty degrees apart on a circle of radius 100 centred at (100, 0, 0).
			// Point 0 is at the origin, point 3 at (100, 0, 100) and point 6 at (200, 0, 0).
			double a = i * Math.PI / 6;
			Make("Waypoint" + i, loop, (float)(100 - 100 * Math.Cos(a)), 0, (float)(100 * Math.Sin(a)));
		}

		GameObject bike = Solid("Bike", null, 0, 0, 0);
		bike.AddComponent<MotoBike_01>().waypoints = loop;
		bike.AddComponent<finish>();
		for (int i = 1; i <= 3; i++) {
			// Rivals start at x -2, 0 and 2 with speeds 42, 38 and 34. The cast requires BikePlay2
			// and BikePlay3 to be BikePlay1 or derive from it.
			var rival = (BikePlay1)Solid("Rival" + i, null, 2 * i - 4, 0, -2).AddComponent(Type.GetType("BikePlay" + i + ", Assembly-CSharp"));
			rival.waypoints = loop;
			rival.speed = 46 - 4 * i;
		}

		// The HUD and the standings update after the bikes have moved.
		GameObject race = Make("Race", null, 0, 0, 0);
		race.AddComponent<AudioSource>();
		race.AddComponent<Common>();
		// BoosterStyle is not null here because AddComponent created it.
		race.AddComponent<CoinAct>().BoosterStyle.normal.background = Art("booster");

		// The finish plane and the checkpoints, with their markers.
		string[][] planes = { new[] { "PlaneTrigger" }, new[] { "one", "two", "three", "four", "five", "PlaneTrigger2" }, new[] { "fir", "sec", "thi", "fou", "fif", "sic", "Planetrigger3" } };
		Transform marks = Make("Checkpoints", null, 0, 0, 0).transform;
		marks.gameObject.AddComponent<DrawWaypointGizmos_Script2>();
		// Tracks 1 to 3 each pick their own names. Each plane is a solid at x 200, with the planes
		// ten apart in z.
		string[] names = planes[track - 1];
		for (int i = 0; i < names.Length; i++)
			Solid(names[i], marks, 200, 0, 10 * i);

		string[] zones = { "Desert", "Green", "Snow" };
		for (int i = 0; i < zones.Length; i++) {
			// Entrances sit at x 200, 100 and 0. Each carries all three fog colours.
			var entrance = Solid(zones[i] + "Entrance", null, 200 - 100 * i, 0, 100).AddComponent<ChangeSkybox>();
			entrance.DesertFogColor = new Color(0.8f, 0.7f, 0.4f, 1);
			entrance.GreenFogColor = new Color(0.4f, 0.7f, 0.4f, 1);
			entrance.SnowFogColor = new Color(0.9f, 0.9f, 1, 1);
		}

		Make("Camera", null, 0, 17, -20).AddComponent<CameraSmoothFollow>().target = bike.transform;
		Make("Coin", null, 0, 1, 50).AddComponent<rotation>();
	}

	static void Splash () {
		var splash = Make("Splash", null, 0, 0, 0).AddComponent<splash>();
		splash.splashTexture = Art("SplashArt");
		splash.loadingTexture = Art("LoadingArt");
	}

	static GameObject Vehicle (string name, Type ai) {
		GameObject model = Make(name, null, 0, 0, 0);
		model.AddComponent(ai);
		Solid("Collider1", model.transform, 0, 0, 2);
		Solid("Collider2", model.transform, 0, 0, -2);
		Solid("SideCollider1", model.transform, 1, 0, 0);
		Solid("SideCollider2", model.transform, -1, 0, 0);
		return model;
	}

	static void Highway () {
		// Grass strips sit at z 0, 1278 and 2556.
		for (int i = 0; i < 3; i++)
			Make("TrackGrass" + (i + 1), null, -58, 0, 1278 * i);

		GameObject car = Solid("RoadStream", null, GameControl.CarPosCenter, 0, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		var driver = car.AddComponent<PlayerCar_Script>();
		driver.FrontRightWheel = Make("FrontRightWheel", car.transform, GameControl.CarPosCenter + 1, 0, 1.5f).AddComponent<WheelCollider>();
		driver.FrontLeftWheel = Make("FrontLeftWheel", car.transform, GameControl.CarPosCenter - 1, 0, 1.5f).AddComponent<WheelCollider>();
		driver.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		Make("NosBoost", car.transform, GameControl.CarPosCenter, 0, -2);
		driver.spotLight1 = Make("SpotLight1", car.transform, GameControl.CarPosCenter + 1, 0, -2);
		driver.spotLight2 = Make("SpotLight2", car.transform, GameControl.CarPosCenter - 1, 0, -2);
		driver.au_crashSound = new AudioClip { name = "crash" };
		driver.au_bikeSound = new AudioClip { name = "engine" };
		driver.Car1Model = Engine.Prefab(Vehicle("Car1Model", typeof(Car1AIScript))).transform;
		driver.Car2Model = Engine.Prefab(Vehicle("Car2Model", typeof(Car2AIScript))).transform;
		// TruckBack is added before Engine.Prefab, six units behind the truck, so the template
		// includes it.
		GameObject truck = Vehicle("TruckModel", typeof(TruckAIScript));
		Solid("TruckBack", truck.transform, 0, 0, -6).AddComponent<truck_back>();
		driver.TruckModel = Engine.Prefab(truck).transform;
		driver.Score = Engine.Prefab(Make("Score", null, 0, 0, 0));

		Make("Camera", null, 0, 17, -20).AddComponent<CameraSmoothFollow>().target = car.transform;
		GameObject gui = Make("GameGUI", null, 0, 0, 0);
		gui.AddComponent<GameGUI>()._Ads = gui.AddComponent<AdManager>();
		Make("Nitro", null, -57.45959f, 0.2726088f, 450).AddComponent<NitroBoost>();

		GameObject pyramid = Make("Pyramid", null, -57.45959f, 0.2726088f, 300);
		driver.CoinsPyramid = pyramid.transform;
		// Three coins are stacked one unit apart in y, at 0.27, 1.27 and 2.27.
		for (int i = 0; i < 3; i++) {
			GameObject coin = Make("PyramidCoin" + i, pyramid.transform, -57.45959f, 0.2726088f + i, 300);
			coin.AddComponent<CoinCollisionDetection>();
			coin.AddComponent<rotation>();
		}
	}
}
