/*
 * Drives the Highway scene through the Play and Engine helpers and checks what the game's scripts
 * make of it: scoring, traffic pools, steering and braking, collisions and health, fuel, pause,
 * boost, coins and nitro. Start opens the scene passing currentTrack as 0, runs one frame and
 * gives the RoadStream car a forward speed along z. MoveCar puts the car at a given x and z and
 * runs one frame so the scripts react to the new place. Input goes in through Engine (keys, axis,
 * tilt, touches, collisions), and results are read from game statics, PlayerPrefs, components and
 * what Play finds drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HighwayTests {

	/// <summary>
	/// The player's car is the object named RoadStream; Car is its transform and Driver its
	/// PlayerCar_Script.
	/// </summary>
	static Transform Car {
		get { return Play.Obj("RoadStream").transform; }
	}

	static PlayerCar_Script Driver {
		get { return Play.Obj("RoadStream").GetComponent<PlayerCar_Script>(); }
	}

	static void Start (float speed) {
		Play.Scene("Highway", ("currentTrack", 0));
		Play.Frames(1);
		Play.Obj("RoadStream").rigidbody.velocity = new Vector3(0, 0, speed);
	}

	static void MoveCar (float x, float z) {
		Car.position = new Vector3(x, 0.27f, z);
		Play.Frames(1);
	}

	/// <summary>
	/// Pooled traffic is found by clone name; the asserts below expect ten clones of each of the
	/// three models.
	/// </summary>
	static GameObject[] Traffic () {
		return new[] { "Car1Model(Clone)", "Car2Model(Clone)", "TruckModel(Clone)" }.SelectMany(Engine.FindAll).ToArray();
	}

	[Fact]
	public void DrivingScoresPlacesTrafficCoinsAndNitroAheadAndLeapfrogsTheRoad () {
		Start(130);
		Play.Frames(1);
		int score = GameControl.score;
		Play.Frames(1);
		// At speed 130 one frame adds exactly one point.
		Assert.Equal(score + 1, GameControl.score);
		Play.Frames(120);
		Assert.Equal(30, Traffic().Length);
		Assert.Contains(Traffic(), t => t.active && t.transform.position.z > Car.position.z + 300);
		Assert.True(Driver.CurrentGear > 0);
		Assert.InRange(Play.Obj("RoadStream").audio.pitch, 1.01f, 2f);
		// Needle angle traced: 130 * 0.78 - 140 = -38.6 degrees.
		Assert.Equal(130 * 0.78f - 140, Play.Find("Needle").angle, 3);

		// With Space down the same one-frame step adds 21 points, 20 more than without, and the
		// car's NosBoost child is shown.
		Engine.Key(KeyCode.Space, true);
		Play.Frames(1);
		score = GameControl.score;
		Play.Frames(1);
		Assert.Equal(score + 21, GameControl.score);
		Assert.True(Car.Find("NosBoost").gameObject.active);
		Engine.ReleaseKey(KeyCode.Space);

		// Putting the car at z 1398 (1278 + 120) moves TrackGrass1 on by 2556 to 3834 and places
		// the pyramid 300 to 400 and the nitro 400 to 450 past the car.
		MoveCar(GameControl.CarPosCenter, 1278 + 120);
		Assert.Equal(1278 + 2556, Play.Obj("TrackGrass1").transform.position.z);
		Assert.InRange(Play.Obj("Pyramid").transform.position.z, 1398 + 300, 1398 + 400);
		Assert.InRange(Play.Obj("Nitro").transform.position.z, 1398 + 400, 1398 + 450);
		// At z 2676 it is TrackGrass2's turn, moved to 5112.
		MoveCar(GameControl.CarPosCenter, 2556 + 120);
		Assert.Equal(2556 + 2556, Play.Obj("TrackGrass2").transform.position.z);
	}

	[Fact]
	public void SteersByTiltOrKeysAndBrakesByTouchWithTheLights () {
		Start(125);
		Play.Frames(2);
		Engine.Axis(0.5f);
		Play.Frames(1);
		// Steering is 1000 / speed times the axis: 1000 / 125 * 0.5 = 4 degrees.
		Assert.Equal(1000f / 125 * 0.5f, Driver.FrontLeftWheel.steerAngle, 3);
		Engine.Axis(0);
		Engine.Tilt(new Vector3(0.3f, 0, 0));
		Play.Frames(1);
		Assert.True(Driver.FrontLeftWheel.steerAngle > 0 && Driver.FrontLeftWheel.steerAngle < 10);
		Engine.Tilt(Vector3.zero);
		Play.Frames(1);
		Assert.Equal(0, Driver.FrontLeftWheel.steerAngle);
		Assert.False(Driver.spotLight1.active);
		// A heading of -40 (320) is brought to 325 after one frame, 35 degrees off straight.
		Car.rotation = Quaternion.Euler(0, -40, 0);
		Play.Frames(1);
		Assert.Equal(360 - 35, Car.eulerAngles.y, 1);

		// A touch at 640, 360 brakes: both lights come on and front torque is -15; two frames
		// after release the torque is positive and the lights are off.
		Engine.Touch(640, 360);
		Play.Frames(1);
		Assert.True(Driver.spotLight1.active && Driver.spotLight2.active);
		Assert.Equal(-15, Driver.FrontLeftWheel.motorTorque, 3);
		Engine.ReleaseTouch();
		Play.Frames(2);
		Assert.False(Driver.spotLight1.active);
		Assert.True(Driver.FrontLeftWheel.motorTorque > 0);
	}

	[Fact]
	public void TrafficIsPlacedChangesLaneAndGoesBackToThePool () {
		Start(0);
		GameObject car2 = Engine.FindAll("Car2Model(Clone)")[0];
		Assert.False(car2.active);
		car2.transform.position = new Vector3(GameControl.CarPosCenter, 0, 300);
		// Placing the inactive pooled car turns it on; 300 frames later it sits at the right
		// lane's x and has gone on along z.
		car2.GetComponent<Car2AIScript>().setPosition(CarDirection.Right, CarPosition.Center);
		Assert.True(car2.active);
		Play.Frames(300);
		Assert.Equal(GameControl.CarPosRight, car2.transform.position.x, 3);
		Assert.True(car2.transform.position.z > 300);

		GameObject truck = Engine.FindAll("TruckModel(Clone)")[0];
		truck.transform.position = new Vector3(GameControl.TruckPosRight, 0, 300);
		truck.GetComponent<TruckAIScript>().setPosition(CarDirection.Left, CarPosition.Right);
		Play.Frames(300);
		Assert.Equal(GameControl.TruckPosCenter, truck.transform.position.x, 3);

		// Once the car is more than destroyAfterDistance past the truck, the truck goes back to
		// the pool while car2 stays on.
		MoveCar(GameControl.CarPosCenter, truck.transform.position.z + GameControl.destroyAfterDistance + 10);
		Assert.False(truck.active);
		Assert.True(car2.active);
	}

	[Fact]
	public void EveryInstanceOfEachPoolIsPlaced () {
		Start(130);
		var seen = new System.Collections.Generic.HashSet<GameObject>();
		for (int i = 0; i < 120; i++) {
			// Each step moves the car 201 on; over 120 steps every clone of each model must have
			// been active at least once.
			MoveCar(GameControl.CarPosCenter, Car.position.z + 201);
			seen.UnionWith(Traffic().Where(t => t.active));
		}
		Assert.Equal(10, seen.Count(t => t.name == "Car1Model(Clone)"));
		Assert.Equal(10, seen.Count(t => t.name == "Car2Model(Clone)"));
		Assert.Equal(10, seen.Count(t => t.name == "TruckModel(Clone)"));
	}

	[Fact]
	public void TrafficHitsCostScoreAndHealthAndTheLastOneCrashes () {
		Start(130);
		Play.Frames(70);
		int score = GameControl.score;
		// A side hit at relative speed 30 costs 500 points, counts a collision and spawns a Score
		// clone; a Collider2 hit counts without cost, and grass counts nothing.
		Engine.Collide(Play.Obj("RoadStream"), Engine.FindAll("SideCollider1")[0], 30);
		Assert.Equal(score - 500, GameControl.score);
		Assert.Equal(1, PlayerCar_Script.total_collision);
		Assert.NotEmpty(Engine.FindAll("Score(Clone)"));
		Engine.Collide(Play.Obj("RoadStream"), Engine.FindAll("Collider2")[0], 30);
		Assert.Equal(score - 500, GameControl.score);
		Assert.Equal(2, PlayerCar_Script.total_collision);
		Engine.Collide(Play.Obj("RoadStream"), Play.Obj("TrackGrass1"), 30);
		Assert.Equal(2, PlayerCar_Script.total_collision);
		Play.Frames(1);
		// Health bar right edge with two collisions: 332.8 + 512 - 512 * 2 / 100 = 834.56.
		Assert.Equal(332.8f + 512 - 512 * 2 / 100f, Play.Find("health_color").rect.x + Play.Find("health_color").rect.width, 2);

		// One below maxCollision, so the next hit is the last.
		PlayerCar_Script.total_collision = PlayerCar_Script.maxCollision - 1;
		Engine.Collide(Play.Obj("RoadStream"), Engine.FindAll("Collider1")[0], 30);
		Assert.True(GameControl.GetInstance().isCrashed);
		Assert.Contains("played: crash", Engine.log);
		Play.Frames(1);
		Assert.True(Play.Shows("car_expired"));
	}

	[Fact]
	public void HardHitOnATrucksBackCrashesTheCar () {
		Start(130);
		Play.Frames(1);
		// A TruckBack hit at 100 only counts a collision; at 200 it sets truck, and two frames
		// later the car has crashed.
		Engine.Collide(Play.Obj("RoadStream"), Engine.FindAll("TruckBack")[0], 100);
		Assert.Equal(1, PlayerCar_Script.total_collision);
		Assert.False(PlayerCar_Script.truck);
		Engine.Collide(Play.Obj("RoadStream"), Engine.FindAll("TruckBack")[0], 200);
		Assert.True(PlayerCar_Script.truck);
		Play.Frames(2);
		Assert.True(GameControl.GetInstance().isCrashed);
		Assert.True(Play.Shows("severe_accident"));
	}

	[Fact]
	public void FuelRunsOutIntoItsDialogKeepingTheBestScoreAndSavingCoinsOnRestart () {
		Start(130);
		PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, 5);
		PlayerPrefs.SetInt(GameControl.COINS_KEY, 7);
		Assert.True(Play.Shows("boost_button_inner_01"));
		// A tank of 60 shows the second inner boost art.
		GameGUI.myTimer = 60;
		Play.Frames(1);
		Assert.True(Play.Shows("boost_button_inner_02"));
		// With 0.5 left, 40 frames empty the tank and the best score of 5 becomes the current
		// score; 90 frames on, time is stopped and the score held.
		GameGUI.myTimer = 0.5f;
		GameControl.coins = 20;
		Play.Frames(40);
		Assert.True(Play.Shows("fuel_ended_db"));
		int score = GameControl.score;
		Assert.Equal(score, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));
		Play.Frames(90);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(score, GameControl.score);
		Assert.Contains("Score :  " + score, Engine.screen.Select(d => d.text));
		// Restart saves the 20 run coins onto the 7 stored (27), reloads Highway at timeScale 1
		// and zeroes the run's coins.
		Play.Click("GORestartOff");
		Assert.Equal(27, PlayerPrefs.GetInt(GameControl.COINS_KEY));
		Assert.Equal("Highway", Play.Scene());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, GameControl.coins);
	}

	[Fact]
	public void PauseAsksForAnAdAndResumesOrGoesToTheMenu () {
		Start(130);
		Play.Frames(1);
		Play.Click("Pause");
		Assert.Contains("log: ad asked for: video", Engine.log);
		Assert.True(AudioListener.pause);
		Play.Frames(40);
		Assert.True(Play.Shows("PauseBg"));
		Assert.Equal(0, Time.timeScale);
		Play.Click("ResumeOff");
		Assert.Equal(1, Time.timeScale);
		Play.Frames(40);
		Assert.True(Play.Shows("HUD1"));
		Assert.False(Play.Shows("PauseBg"));
		Assert.False(GameGUI.gamePaused);

		Play.Click("Pause");
		Play.Frames(40);
		Play.Click("GOMenuOff");
		Assert.Equal("MainMenu", Play.Scene());
	}

	[Fact]
	public void BoostButtonHeldBoostsUntilTheTouchEnds () {
		Start(130);
		Play.Frames(1);
		Rect boost = Play.Find("Boost").rect;
		// Touch y is 720 minus the GUI y of the button's middle, since touch y counts from the
		// bottom of the screen.
		Engine.Touch(boost.x + boost.width / 2, 720 - (boost.y + boost.height / 2));
		Play.Frames(2);
		Assert.True(GameControl.isBoosted);
		Assert.True(Play.Shows("BoostSelected"));
		Engine.ReleaseTouch();
		Play.Frames(1);
		Assert.False(GameControl.isBoosted);
	}

	[Fact]
	public void CoinsScoreHealAndFlyThePyramidOffAndAHundredFinishTheLevel () {
		Start(0);
		// Eight collisions before the first 10 coins: taking them adds 50 points and leaves 2; a
		// frame later the coins are not counted twice.
		PlayerCar_Script.total_collision = 8;
		int score = GameControl.score;
		Vector3 pyramid = Play.Obj("Pyramid").transform.position;
		MoveCar(-57.46f, 301);
		Assert.Equal(10, GameControl.coins);
		Assert.Equal(score + 50, GameControl.score);
		Assert.Equal(2, PlayerCar_Script.total_collision);
		Play.Frames(1);
		Assert.Equal(10, GameControl.coins);
		Play.Frames(60);
		Assert.Equal(pyramid.z + 100, Play.Obj("Pyramid").transform.position.z, 2);
		Assert.Equal(pyramid.y + 50, Play.Obj("Pyramid").transform.position.y, 2);

		// Each drive of more than 650 on has the game place the pyramid ahead again.
		for (int i = 1; i < 10; i++) {
			MoveCar(-57.46f, Car.position.z + 651);
			Transform coin = Play.Obj("PyramidCoin0").transform;
			MoveCar(coin.position.x, coin.position.z);
			Play.Frames(61);
		}
		// Nine more pickups of 10 make 100 coins, which complete the level two frames later and
		// store 1 under Track1.
		Assert.Equal(100, GameControl.coins);
		Play.Frames(2);
		Assert.True(Play.Shows("level completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Track1"));
	}

	[Fact]
	public void NitroIsTakenOncePerResetBoostingForTwoSecondsAndAddingFuel () {
		Start(0);
		Play.Frames(1);
		float fuel = GameGUI.myTimer;
		MoveCar(-57.46f, 450);
		Assert.True(GameControl.NosCollected);
		// Fuel traced at 1/60 a frame: nitro adds 25 after one frame; going back to 440 and over
		// 450 again adds nothing (four frames); 120 frames end the boost; the next nitro, 701 on,
		// adds 25 more at frame 126.
		Assert.Equal(fuel + 25 - 1 / 60f, GameGUI.myTimer, 2);
		Play.Frames(1);
		Assert.True(GameControl.isBoosted);
		MoveCar(-57.46f, 440);
		MoveCar(-57.46f, 450);
		Assert.Equal(fuel + 25 - 4 / 60f, GameGUI.myTimer, 2);
		Play.Frames(120);
		Assert.False(GameControl.isBoosted);
		Assert.False(GameControl.NosCollected);

		MoveCar(-57.46f, 450 + 701);
		Transform nitro = Play.Obj("Nitro").transform;
		MoveCar(nitro.position.x, nitro.position.z);
		Assert.Equal(fuel + 50 - 126 / 60f, GameGUI.myTimer, 2);
	}
}
