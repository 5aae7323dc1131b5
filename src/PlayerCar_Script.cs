/*
 * Drives the player's car in an endless highway run and spawns the traffic and pickups ahead of
 * it. Awake leaves only the car named by GameControl.PlayerCar active. Start picks speed limits
 * and steering for that car, finds three track pieces, and builds pools of ten inactive instances
 * each of two car models and one truck model. Each Update keeps the yaw within about 23 degrees
 * and checks touches for braking. When not braking it derives engine RPM, shifts gears, applies
 * torque up to GameControl's Speed, steers, recycles the track, places vehicles, coins and nitro
 * by distance travelled, and scores. The static fields CurrentSpeed, truck, car and
 * total_collision are shared with other scripts.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    /// <summary>
    /// Update and SteerCar set motor torque, brake torque and steer angle on both front wheels; the
    /// average of their rpm drives EngineRPM.
    /// </summary>
    public WheelCollider FrontRightWheel;

    public WheelCollider FrontLeftWheel;

    /// <summary>
    /// Indexed by CurrentGear on every non-braking frame, so it needs at least one entry. Each
    /// entry divides EngineTorque, so entries must be nonzero.
    /// </summary>
    public float[] GearRatio ;

    public int CurrentGear;

    /// <summary>
    /// Drive torque is EngineTorque / GearRatio[CurrentGear] * 0.9; for example, 1000 / 2 * 0.9 =
    /// 450 before SteerCar scales it.
    /// </summary>
    public float EngineTorque = 1000f;

    /// <summary>
    /// ShiftGears looks for a higher gear once EngineRPM reaches this value. The audio pitch is
    /// also normalised by it.
    /// </summary>
    public float MaxEngineRPM = 6000f;

    /// <summary>
    /// ShiftGears looks for a lower gear once EngineRPM falls to or below this value.
    /// </summary>
    public float MinEngineRPM = 3000f;

    /// <summary>
    /// The average front-wheel rpm times the current gear ratio, recomputed on each non-braking
    /// frame.
    /// </summary>
    private float EngineRPM;

    /// <summary>
    /// Cached in Awake and read by placeVehicles for the player's z position.
    /// </summary>
    private Transform _transform;

    [NonSerialized]
    public static int CurrentSpeed;

    private int PrevSpeed;

    public AudioClip au_bikeSound;

    public AudioClip au_crashSound;

    /// <summary>
    /// One of three track pieces found by name in Start; SetTracks leapfrogs them ahead of the car.
    /// </summary>
    private GameObject HighwayTrack1;

    private GameObject HighwayTrack2;

    private GameObject HighwayTrack3;

    /// <summary>
    /// After a swap only the piece that triggered it is flagged. That piece cannot trigger again
    /// while the car is still inside its window, but the other two can.
    /// </summary>
    private bool Track1Placed;

    private bool Track2Placed;

    private bool Track3Placed;

    [NonSerialized]
    public static bool truck;

    [NonSerialized]
    public static bool car;

    /// <summary>
    /// A template that Start instantiates numOfObjects times into Car1Instances.
    /// </summary>
    public Transform Car1Model;

    public Transform Car2Model;

    public Transform TruckModel;

    /// <summary>
    /// A pool reused round-robin by placeVehicles through car1Count. The parallel arrays below
    /// follow the same layout per kind.
    /// </summary>
    private Transform[] Car1Instances;

    private Transform[] Car2Instances;

    private Transform[] TruckInstances;

    /// <summary>
    /// Holds the AI script of each pooled instance at the same index, so placeVehicles can call
    /// setPosition without a lookup on every spawn.
    /// </summary>
    private Car1AIScript[] Car1InstanceScripts;

    private Car2AIScript[] Car2InstanceScripts;

    private TruckAIScript[] TruckInstanceScripts;

    /// <summary>
    /// The size of every pool, and the value at which the pool counters wrap back to 0.
    /// </summary>
    private int numOfObjects = 10;

    /// <summary>
    /// The next Car1 pool slot. placeVehicles wraps it to 0 when it equals numOfObjects before
    /// using it, so the index used is always 0 to 9.
    /// </summary>
    private int car1Count;

    private int car2Count;

    private int truckCount;

    private Texture2D pop_up ;

    /// <summary>
    /// The player's z at the last vehicle spawn. disForCars is measured from here.
    /// </summary>
    private int startPosition;

    /// <summary>
    /// The player's z at the last coin placement; placeCoins triggers after 500 to 649 more units.
    /// </summary>
    private int startPosForCoins;

    /// <summary>
    /// The player's z at the last nitro placement; placeNOS triggers after 650 to 699 more units.
    /// </summary>
    private int startPosForNOS;

    /// <summary>
    /// Distance travelled since startPosition, recomputed each non-braking frame.
    /// </summary>
    private int disForCars;

    private int disForSideCars;

    /// <summary>
    /// How far ahead of the player new vehicles are placed. Update recomputes it from the speed
    /// band just before each spawn.
    /// </summary>
    private int GapBetweenCars = 100;

    /// <summary>
    /// Extra gap per unit of speed within the current band.
    /// </summary>
    private float IncreaseInGap;

    /// <summary>
    /// Start reassigns all six lane positions from GameControl, so these initial values last only
    /// until Start runs.
    /// </summary>
    private float TruckPosRight = GameControl.TruckPosRight;

    private float TruckPosLeft = GameControl.TruckPosLeft;

    private float TruckPosCenter = GameControl.TruckPosCenter;

    private float CarPosRight = -72.94198f;

    private float CarPosLeft = -32.33994f;

    private float CarPosCenter = GameControl.CarPosCenter;

    /// <summary>
    /// Used only as the height of the truck instances when Start creates them.
    /// </summary>
    private float TruckPosY;

    private float CarPosY;

    /// <summary>
    /// Set in Start from the name of the player car object.
    /// </summary>
    public PlayerCars PlayerCar;

    /// <summary>
    /// Moved by placeCoins; the object named "Pyramid" then copies its position.
    /// </summary>
    public Transform CoinsPyramid;

    /// <summary>
    /// The height used for both the coin pyramid and the nitro pickup.
    /// </summary>
    private float coinsYPos = 0.2726088f;

    private float bridgePos;

    /// <summary>
    /// The nitro pickup, found by the name "Nitro" in Start and moved by placeNOS.
    /// </summary>
    private Transform NitroBoostTm;

    /// <summary>
    /// The "NosBoost" child of this car. It is shown only on scoring frames while boosted.
    /// </summary>
    private Transform NosBoostTm;

    /// <summary>
    /// Time.time on the first frame NosCollected was seen. The boost lasts 2 seconds from this
    /// point.
    /// </summary>
    private float NosCollectionTime;

    private bool NosTimeNoted;

    /// <summary>
    /// The y offset of the centre of mass. All three known cars set it to 0.
    /// </summary>
    private float CenterOfMassValue ;

    /// <summary>
    /// Start assigns it by truncating a float: 3.5 becomes 3, while 1.5 and 1.2 both become 1.
    /// </summary>
    private int steerSensitivity = 2;

    private float AccelerometerUpdateInterval = 1.0f / 60.0f;

    private float LowPassKernelWidthInSeconds = 5f;

    /// <summary>
    /// The blend weight per call in LowPassFilterAccelerometer: (1/60)/5 = 1/300, about 0.0033.
    /// </summary>
    private float LowPassFilterFactor = (1.0f / 60.0f) / 5f;

    /// <summary>
    /// The running slow average of the accelerometer, seeded with the current reading in Start.
    /// </summary>
    private Vector3 lowPassValue = Vector3.zero;

    /// <summary>
    /// The brake area in GUI coordinates, with the origin at top-left. Touch positions are flipped
    /// in y before testing against it.
    /// </summary>
    private Rect BrakeRect;

    /// <summary>
    /// Cleared at the start of every Update and set when any active touch lies in BrakeRect. It
    /// selects between the braking and driving paths.
    /// </summary>
    private bool BrakePressed;

    [NonSerialized]
    public static int maxCollision=100;

    public GUIStyle health_color;

    public GUIStyle health_low_color;

    [NonSerialized]
    public static int total_collision;

    /// <summary>
    /// Start finds this by the same name Awake checks, so it is this car's own transform. Update
    /// limits its yaw.
    /// </summary>
    public Transform ferrari;
	/// <summary>
	/// Both spotlights switch on in any frame with touches and off in any non-braking frame.
	/// </summary>
	public GameObject spotLight1;
	public GameObject spotLight2;	

    public GameObject gameStartCollider;

    /// <summary>
    /// A prefab spawned 5 units ahead of the car when a collision penalty is applied.
    /// </summary>
    public GameObject Score;

    /// <summary>
    /// Frame time accumulated since the last collision penalty. A new penalty applies only after
    /// more than 1 second.
    /// </summary>
    public float daltaTime ;

    public float lowPassFactor = 0.8f;

    public bool init = true;

    /// <summary>
    /// Deactivates every car object whose name differs from GameControl.PlayerCar, leaving the
    /// selected car as the one that runs. The audio listener is paused or unpaused to match
    /// GameControl's volume setting.
    /// </summary>
    public virtual void  Awake()
    {
        if (gameObject.name != GameControl.PlayerCar)
        {
            gameObject.SetActive(false);
        }
        if(!GameControl.GetInstance().VolumeOn)	   AudioListener.pause = true;
		else   AudioListener.pause = false;
    
        _transform = transform;
    }

    /// <summary>
    /// Prepares the selected car for a run and must complete before Update, which relies on the
    /// pools, tracks, wheels and positions set here.
    /// </summary>
    public virtual void  Start()
    {
        float NormalModeSteerValue = 3.5f;
        float HardModeSteerValue = 1.5f;
        float ExtremeModeSteerValue = 1.2f;

        if(!GameControl.GetInstance().VolumeOn)	   AudioListener.pause = true;
		else   AudioListener.pause = false;
    

        // Resets shared crash and collision state so a new run does not inherit values from the
        // previous one.
        total_collision=0;
        truck=false;
        car=false;

        // GameObject.Find only returns active objects; after Awake that is the selected car.
        ferrari = GameObject.Find(GameControl.PlayerCar).transform;
        
		BrakePressed=false;
        NosBoostTm = transform.Find("NosBoost");
        // The boost effect stays hidden until the first boosted scoring frame.
        NosBoostTm.active=false;

        // Each known car sets its speed limits as (lower, upper) and its steering value. If the
        // name matches none of them, all three keep their previous values.
        if (GameControl.PlayerCar == "FerrariEnzo")
        {
            GameControl.GetInstance().SetSpeedLimits(120, 260);
            PlayerCar = PlayerCars.FERRARIENZO;
            CenterOfMassValue = 0;
            steerSensitivity = (int)NormalModeSteerValue;
        }
        else if (GameControl.PlayerCar == "Murcilago")
        {
            GameControl.GetInstance().SetSpeedLimits(150, 280);
            PlayerCar = PlayerCars.MURCILAGO;
            CenterOfMassValue = 0;
            steerSensitivity = (int)HardModeSteerValue;
        }
        else if (GameControl.PlayerCar == "RoadStream")
        {
            GameControl.GetInstance().SetSpeedLimits(150, 300);
            PlayerCar = PlayerCars.ROADSTREAM;
            CenterOfMassValue = 0;
            steerSensitivity = (int)ExtremeModeSteerValue;
        }

        // Offsets the centre of mass sideways by -0.347, using the y value chosen above.
        rigidbody.centerOfMass = new Vector3(-0.347f, CenterOfMassValue, 0f);

        HighwayTrack1 = GameObject.Find("TrackGrass1");
        HighwayTrack2 = GameObject.Find("TrackGrass2");
        HighwayTrack3 = GameObject.Find("TrackGrass3");

        // All three distance markers start at the same z, so the first vehicle, coin and nitro
        // placements count from the starting point.
        startPosition = (int)transform.position.z;
        startPosForCoins = (int)transform.position.z;
        startPosForNOS = (int)transform.position.z;

        GameControl.GetInstance().isCrashed = false;

        // Seeds the slow average with the current tilt, so the first steering input is measured
        // from the device's resting angle rather than from zero.
        lowPassValue = Input.acceleration;

        TruckPosRight = GameControl.TruckPosRight;
        TruckPosLeft = GameControl.TruckPosLeft;
        TruckPosCenter = GameControl.TruckPosCenter;
        CarPosRight = GameControl.CarPosRight;
        CarPosLeft = GameControl.CarPosLeft;
        CarPosCenter = GameControl.CarPosCenter;

        TruckPosY = GameControl.TruckPosY;
        CarPosY = GameControl.CarPosY;

        // Every instance is created inactive. Trucks start at the right truck lane; cars start at
        // the origin.
        Car1Instances = new Transform[numOfObjects];
        Car2Instances = new Transform[numOfObjects];
        TruckInstances = new Transform[numOfObjects];

        Car1InstanceScripts = new Car1AIScript[numOfObjects];
        Car2InstanceScripts = new Car2AIScript[numOfObjects];
        TruckInstanceScripts = new TruckAIScript[numOfObjects];

        for (int i = 0; i < numOfObjects; i++)
        {
            Car1Instances[i] = (Transform)UnityEngine.Object.Instantiate(Car1Model, Vector3.zero, Quaternion.identity);
            Car2Instances[i] = (Transform)UnityEngine.Object.Instantiate(Car2Model, Vector3.zero, Quaternion.identity);
            TruckInstances[i] = (Transform)UnityEngine.Object.Instantiate(TruckModel, new Vector3(TruckPosRight, TruckPosY, 0f), Quaternion.identity);


            // Components are looked up by type name and cast, so each model must carry a script of
            // that name.
            Car1InstanceScripts[i] = (Car1AIScript)Car1Instances[i].GetComponent("Car1AIScript");
            Car2InstanceScripts[i] = (Car2AIScript)Car2Instances[i].GetComponent("Car2AIScript");
            TruckInstanceScripts[i] = (TruckAIScript)TruckInstances[i].GetComponent("TruckAIScript");


            Car1Instances[i].gameObject.SetActive(false);
            Car2Instances[i].gameObject.SetActive(false);
            TruckInstances[i].gameObject.SetActive(false);


        }

        NitroBoostTm = GameObject.Find("Nitro").transform;

        // Sized from the screen: x at 10% of width, y at 20% of height, 70% of width wide. The
        // height is 40% of width, not of height. On 1280x720 this gives (128, 144, 896, 512).
        BrakeRect = new Rect(
      Screen.width * 0.10f,Screen.height * 0.20f, 0.70f*Screen.width, 0.40f*Screen.width);
        }

    /// <summary>
    /// Moves the slow average 1/300 of the way toward the current acceleration. For example, an
    /// average of 0 and a reading of x 0.3 give 0.001. SteerCar subtracts this from the reading, so
    /// slow tilt fades out and quick tilts steer.
    /// </summary>
    public virtual Vector3 LowPassFilterAccelerometer()
    {
        lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor);
        return lowPassValue;
    }

    /// <summary>
    /// Returns target*factor + buffer*(1-factor) per axis. With factor 0.8, target 1 and buffer 0,
    /// the result is 0.8; with init true, the result equals targetValue. intermediateValueBuf is a
    /// by-value Vector3 parameter, so assigning it has no effect outside this call.
    /// </summary>
    public virtual Vector3 lowPassFilter(Vector3 targetValue, Vector3 intermediateValueBuf, float factor, bool init)
    {
        Vector3 vec_return = default(Vector3);
        if (init)
            intermediateValueBuf = targetValue;
        vec_return.x = targetValue.x * factor + intermediateValueBuf.x * (1 - factor);
        vec_return.y = targetValue.y * factor + intermediateValueBuf.y * (1 - factor);
        vec_return.z = targetValue.z * factor + intermediateValueBuf.z * (1 - factor);
        intermediateValueBuf = vec_return;
        return vec_return;
    }

    public virtual void  Update()
    {
        // Feeds the one-second penalty window in OnCollisionEnter.
        daltaTime += Time.deltaTime;
        // crashBike runs on every frame while truck stays true, so the crash sound is started
        // again each frame.
        if ((truck==true))
        {
            crashBike();
            GameGUI.crash3=true;
            GameControl.GetInstance().isCrashed=true;
        }
        // The yaw limit of 23 degrees either way reads the turn as a signed angle.
        float yaw = ferrari.eulerAngles.y;
        // eulerAngles reports 0 to 360, so 180 and above is mapped to negative. For example, 350
        // becomes -10 and is written back.
        if (yaw >= 180)
        {
        
            		var innerRot=ferrari.eulerAngles;
                   		    innerRot.y = yaw = yaw - 360;
                   		    ferrari.eulerAngles = innerRot;
            		}
        // Outside ±23 degrees the yaw is pushed 5 degrees back toward centre per frame, so -30
        // becomes -25 and 30 becomes 25.
        if (yaw < -23)
        {
            		
            		var innerRot=ferrari.eulerAngles;
                   {
                   		    innerRot.y = yaw + 5;
                   		    ferrari.eulerAngles = innerRot;
            		}}
        else if (yaw > 23)
        {
          		var innerRot=ferrari.eulerAngles;
            {
                   { innerRot.y = yaw - 5;
                   		    ferrari.eulerAngles = innerRot;
			 }}
        }

        
        // Touch positions have their origin at bottom-left, so y is flipped before the BrakeRect
        // test. The spotlights switch on for every touch, including ended ones.
        BrakePressed=false;
        int i = 0;
        Touch[] myTouches = Input.touches;
        for (int count = myTouches.Length; i < count; i++)
        {

				spotLight1.SetActive(true);
				spotLight2.SetActive(true);
            if (myTouches[i].phase != TouchPhase.Canceled && myTouches[i].phase != TouchPhase.Ended)
            {
                Vector2 tapPoint = new Vector2(myTouches[i].position.x, Screen.height - myTouches[i].position.y);
                if (BrakeRect.Contains(tapPoint))
                {
                    // A reverse torque of -50, which SteerCar then scales to -15. The track keeps
                    // recycling while braking, but speed, spawning, scoring and boost timing wait
                    // for a non-braking frame.
                    FrontRightWheel.motorTorque = -50;
                    FrontLeftWheel.motorTorque = -50;
                    
                    SteerCar();
                    SetTracks();
                    Debug.Log("break");
                    BrakePressed=true;
                    
                    
                }
                
            }
        }

        // This driving path runs only in frames with no touch inside BrakeRect.
        if (BrakePressed==false)
        {
		spotLight1.SetActive(false);
		spotLight2.SetActive(false);
        // The division happens before the multiplication. For example, wheel rpm of 500 and 700
        // with ratio 4 gives 600 * 4 = 2400.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch runs from 1 upward and is capped at 2 below. For example, 2400 / 6000 gives 1.4.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;

        if ((audio.pitch > 2f))
            audio.pitch = 2f;


        CurrentSpeed = (int)rigidbody.velocity.magnitude;

        // Input is fixed at 0.9. The car is therefore driven whenever CurrentSpeed is below
        // GameControl's Speed. At or above it, the final branch sets drag to 0, no new torque is
        // set, and SteerCar keeps cutting the old torque to 30% each frame.
        float CurrentInputValue = 0.9f;

        // Brakes are released every frame before a branch decides whether to apply them.
        FrontRightWheel.brakeTorque = 0f;
        FrontLeftWheel.brakeTorque = 0f;

        if ((CurrentInputValue > 0) && (CurrentSpeed < GameControl.GetInstance().Speed))
        {

            // While boosted, a light brake torque of 10 is applied together with the drive torque.
            if (GameControl.isBoosted)
            {
                FrontRightWheel.brakeTorque = 10;
                FrontLeftWheel.brakeTorque = 10;
            }
            else
            {
                FrontRightWheel.brakeTorque = 0;
                FrontLeftWheel.brakeTorque = 0;
            }
            FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * CurrentInputValue;

            FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * CurrentInputValue;
        }
        else if (CurrentInputValue < 0)
        {

            FrontRightWheel.motorTorque = 0;

            FrontLeftWheel.motorTorque = 0;



            FrontRightWheel.brakeTorque = 200;
            FrontLeftWheel.brakeTorque = 200;

        }
        else if (CurrentInputValue == 0)
            rigidbody.drag = rigidbody.velocity.magnitude / 1050;
        else
            rigidbody.drag = 0;

               // Steering runs after torque is set, so the 0.3 scaling in SteerCar applies to this
               // frame's torque. The track is then recycled.
               SteerCar();
        SetTracks();

        disForCars = (int)(transform.position.z - startPosition);

        int distance;
        float VehiclesDistVariable;

        // Below 100 or at 300 and above, no vehicles are placed and startPosition is not advanced.
        // In the 100 to 159 band, a spawn needs more than 200 units of travel.
        if ((CurrentSpeed >= 100) && (CurrentSpeed < 160))
        {
            distance = 200;
            if (disForCars > distance)
            {
                VehiclesDistVariable = 200;
                IncreaseInGap = VehiclesDistVariable / 60;
                GapBetweenCars = 350;
                // The gap is 350 + (speed - 100) * 200/60. At 130 that is 350 + 30 * 3.33 = 450;
                // at 100 it is 350.
                GapBetweenCars = (int)(GapBetweenCars + ((60 - (160 - CurrentSpeed)) * IncreaseInGap));

                disForCars = 0;

                // Runs placeVehicles by name; it reads GapBetweenCars as set just above.
                // startPosition then restarts the distance count.
                StartCoroutine("placeVehicles");
                startPosition = (int)transform.position.z;
            }
            PrevSpeed = CurrentSpeed;
        }
        else if ((CurrentSpeed >= 160) && (CurrentSpeed < 240))
        {
            // In the 160 to 239 band, a spawn needs more than 150 units of travel.
            distance = 150;
            if (disForCars > distance)
            {
                VehiclesDistVariable = 250;
                IncreaseInGap = VehiclesDistVariable / 80;
                GapBetweenCars = 545;
                // The gap is 545 + (speed - 160) * 3.125. At 200 that is 545 + 125 = 670.
                GapBetweenCars = (int)(GapBetweenCars + ((80 - (240 - CurrentSpeed)) * IncreaseInGap));

                disForCars = 0;

                StartCoroutine("placeVehicles");
                startPosition = (int)transform.position.z;
            }
            PrevSpeed = CurrentSpeed;
        }
        else if ((CurrentSpeed >= 240) && (CurrentSpeed < 300))
        {
            // In the 240 to 299 band, a spawn needs more than 150 units of travel.
            distance = 150;
            if (disForCars > distance)
            {
                VehiclesDistVariable = 270;
                IncreaseInGap = VehiclesDistVariable / 60;
                GapBetweenCars = 890;
                // The gap is 890 + (speed - 240) * 4.5. At 270 that is 890 + 135 = 1025.
                GapBetweenCars = (int)(GapBetweenCars + ((60 - (300 - CurrentSpeed)) * IncreaseInGap));

                disForCars = 0;

                StartCoroutine("placeVehicles");
                startPosition = (int)transform.position.z;
            }
        }

        // A new threshold from 500 to 649 is drawn every frame. Coins are placed on the first
        // frame whose draw is below the distance travelled, and always once 649 is passed.
        int RandomRange = UnityEngine.Random.Range(500, 650);
        if ((transform.position.z - startPosForCoins) > RandomRange)
        {
            startPosForCoins = (int)transform.position.z;

            // Passes the current position. placeCoins puts the coins 300 to 399 units beyond it.
            StartCoroutine("placeCoins", transform.position);
        }

        // The same per-frame draw as for coins, from 650 to 699, for the nitro pickup.
        int RandomRange01 = UnityEngine.Random.Range(650, 700);
        if ((transform.position.z - startPosForNOS) > RandomRange01)
        {
            startPosForNOS = (int)transform.position.z;

            StartCoroutine("placeNOS", transform.position);
        }

        // Scoring is per frame: +1 normally and +21 while boosted. There is no score at speed 1 or
        // below or after a crash. The boost effect is shown only while boosted.
        if ((CurrentSpeed > 1) && (!GameControl.isBoosted) && (!GameControl.GetInstance().isCrashed))
        {
            GameControl.GetInstance().AddScore(1);
            NosBoostTm.active=false;
        }
        else if ((CurrentSpeed > 1) && (GameControl.isBoosted) && (!GameControl.GetInstance().isCrashed))
        {
            GameControl.GetInstance().AddScore(21);
            NosBoostTm.active=true;
        }

        // The first frame that sees NosCollected records the time. isBoosted then holds for 2
        // seconds, after which all three flags clear. Braking frames skip this check, but
        // Time.time keeps running.
        if (GameControl.NosCollected)
        {
            if (NosTimeNoted == false)
            {
                NosCollectionTime = Time.time;
                NosTimeNoted = true;
            }
            if ((Time.time - NosCollectionTime) < 2)
            {
                GameControl.isBoosted = true;
            }
            else {
                NosTimeNoted = false;
                GameControl.NosCollected = false;
                GameControl.isBoosted = false;
            }
        }
        }

              // Runs every frame, braking or not, and sets the local z rotation (roll) to 0.
              var rot = transform.localRotation;
        var rotz = rot.eulerAngles;{
            rotz.z = 0;
            rot.eulerAngles = rotz;
        }
        transform.localRotation = rot;
    }

    public virtual void  OnGUI()
    {
        
    }

    /// <summary>
    /// Only contacts whose other collider has one of the four listed names count.
    /// </summary>
    public virtual void  OnCollisionEnter(Collision collision)
    {
        var contacts = collision.contacts;

        for (int i = 0; i < contacts.Length; i++)
        {

            if (contacts[i].otherCollider.name.Equals("Collider1") ||
                contacts[i].otherCollider.name.Equals("Collider2") ||
                contacts[i].otherCollider.name.Equals("SideCollider1") ||
                contacts[i].otherCollider.name.Equals("SideCollider2"))
            {

                // The score penalty applies at most once per second: a Score prefab 5 units ahead
                // and -500 points, then the timer restarts.
                if (daltaTime > 1f)
                {
                    Instantiate(Score,
                    new Vector3(transform.position.x, transform.position.y, transform.position.z + 5), Quaternion.identity);
                    GameControl.GetInstance().AddScore(-500);
                    daltaTime = 0;
                }
                // Counts every matching contact, even inside the one-second window. The crash
                // fires only on the exact step where the count equals maxCollision.
                total_collision++;
                if (total_collision == maxCollision)
                {
                    crashBike();
                    GameGUI.crash2=true;
                    GameControl.GetInstance().isCrashed = true;
                }
            }
        }
    }

    /// <summary>
    /// Sets the source clip to the crash sound and also plays it once over whatever is playing.
    /// </summary>
    public virtual void  crashBike()
    {
        audio.clip = au_crashSound;

        audio.PlayOneShot(au_crashSound);
    }

    /// <summary>
    /// Places one pooled vehicle ahead of the player. Everything happens before the single yield,
    /// so placement is complete when StartCoroutine returns.
    /// </summary>
    public virtual IEnumerator placeVehicles()
    {
        // The player's z is truncated to a whole number; vehicles go GapBetweenCars beyond it.
        long PlayerBikePos = (long) _transform.position.z;

        // Random.Range with ints excludes the maximum, so this gives 1 (Car1), 2 (truck) or 3
        // (Car2).
        int RndCar = UnityEngine.Random.Range(1, 4);

        int RndTrack;


        if (RndCar == 1)
        {
            // Wraps before use. The slot reused is the one given to this kind ten placements
            // earlier. The instance's active state is not changed here.
            if (car1Count == numOfObjects)
                car1Count = 0;

            // Gives 1 to 7. Cases 1 to 3 use the centre lane with Normal, Right or Left. Cases 4
            // and 5 use the left lane with Right or Normal. Cases 6 and 7 use the right lane with
            // Left or Normal.
            RndTrack = UnityEngine.Random.Range(1, 8);
            switch (RndTrack)
            {
                //Setting Normal Obstacle Vehicles	
                case 1:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal
                        , CarPosition.Center);
                    break;
                case 2:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Right
                        , CarPosition.Center);
                    break;
                case 3:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Left
                        , CarPosition.Center);
                    break;
                case 4:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Right
                        , CarPosition.Left);
                    break;
                case 5:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal
                        , CarPosition.Left);
                    break;
                case 6:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Left
                        , CarPosition.Right);
                    break;
                case 7:
                    Car1Instances[car1Count].transform.position = new Vector3(CarPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car1InstanceScripts[car1Count].setPosition(CarDirection.Normal
                        , CarPosition.Right);
                    break;
            }
            car1Count++;
        }
        else if (RndCar == 2)
        {
            if (truckCount == numOfObjects)
                truckCount = 0;

            RndTrack = UnityEngine.Random.Range(1, 8);
            switch (RndTrack)
            {
            //Setting Normal Obstacle Vehicles
                case 1:
                    // Trucks take their x from the truck lanes but their height from CarPosY.
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, CarPosY,
                    PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal
                        , CarPosition.Center);
                    break;
                case 2:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Right
                        , CarPosition.Center);
                    break;
                case 3:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Left
                        , CarPosition.Center);
                    break;
                case 4:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Right
                        , CarPosition.Left);
                    break;
                case 5:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal
                        , CarPosition.Left);
                    break;
                case 6:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Left
                        , CarPosition.Right);
                    break;
                case 7:
                    TruckInstances[truckCount].transform.position = new Vector3(TruckPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    TruckInstanceScripts[truckCount].setPosition(CarDirection.Normal
                        , CarPosition.Right);
                    break;
            }

            truckCount++;
        }
        else if (RndCar == 3)
        {
            // Car2 uses its own counter and pool with the same wrap rule as the other kinds.
            if (car2Count == numOfObjects)
                car2Count = 0;

            RndTrack = UnityEngine.Random.Range(1, 8);

           switch (RndTrack)
            {
            //Setting Normal Obstacle Vehicles

                case 1:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal
                        , CarPosition.Center);
                    break;
                case 2:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Right
                        , CarPosition.Center);
                    break;
                case 3:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosCenter, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Left
                        , CarPosition.Center);
                    break;
                case 4:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Right
                        , CarPosition.Left);
                    break;
                case 5:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosLeft, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal
                        , CarPosition.Left);
                    break;
                case 6:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Left
                        , CarPosition.Right);
                    break;
                case 7:
                    Car2Instances[car2Count].transform.position = new Vector3(CarPosRight, CarPosY,
                        PlayerBikePos + GapBetweenCars);
                    Car2InstanceScripts[car2Count].setPosition(CarDirection.Normal
                        , CarPosition.Right);
                    break;

            }

            car2Count++;
        }

        yield return null;
    }

    /// <summary>
    /// Moves the piece behind the car to 2556 units past the piece the car has just entered. Track1
    /// triggers moving Track3, Track2 moves Track1, and Track3 moves Track2. The else-if chain
    /// allows at most one move per call.
    /// </summary>
    public virtual void  SetTracks()
    {
        long PlayerBikePos = UnityBuiltins.parseInt(transform.position.z);

        long TrackPosOne = UnityBuiltins.parseInt(HighwayTrack1.transform.position.z);
        long TrackPosTwo = UnityBuiltins.parseInt(HighwayTrack2.transform.position.z);
        long TrackPosThree = UnityBuiltins.parseInt(HighwayTrack3.transform.position.z);


        // A piece triggers when the player is 100 to 150 units past its z. The car must be seen
        // inside that 50-unit window for the move to happen. For example, with Track1 at 0 and the
        // player at 120, Track3 moves to 2556.
        if ((!Track1Placed) && ((PlayerBikePos >= TrackPosOne + 100) && (PlayerBikePos <= TrackPosOne + 150)))
        {
            Track1Placed = true;
            Track2Placed = false;
            Track3Placed = false;



            // The moved piece takes the trigger piece's whole position, so x and y match it as
            // well.
            HighwayTrack3.transform.position = HighwayTrack1.transform.position;
            var innerPos=HighwayTrack3.transform.position;
            innerPos.z += 2556;
            HighwayTrack3.transform.position = innerPos;
        }
        else if ((!Track2Placed) && ((PlayerBikePos >= TrackPosTwo + 100) && (PlayerBikePos <= TrackPosTwo + 150)))
        {
            Track1Placed = false;
            Track2Placed = true;
            Track3Placed = false;


            HighwayTrack1.transform.position = HighwayTrack2.transform.position;
            var innerPos=HighwayTrack1.transform.position;
            innerPos.z += 2556;
            HighwayTrack1.transform.position = innerPos;

        }
        else if ((!Track3Placed) && ((PlayerBikePos >= TrackPosThree + 100) && (PlayerBikePos <= TrackPosThree + 150)))
        {
            Track1Placed = false;
            Track2Placed = false;
            Track3Placed = true;

            HighwayTrack2.transform.position = HighwayTrack3.transform.position;
            var innerPos=HighwayTrack2.transform.position;
            innerPos.z += 2556;
            HighwayTrack2.transform.position = innerPos;
        }
    }

    /// <summary>
    /// Moves the coin pyramid 300 to 399 units ahead of Position, in one of three fixed x lanes.
    /// </summary>
    public virtual void  placeCoins(Vector3 Position)
    {
        int RndRange = UnityEngine.Random.Range(300, 400);
        int RndTrack = UnityEngine.Random.Range(1, 4);
        switch (RndTrack)
        {
            case 1:
                CoinsPyramid.position = new Vector3(-42.75893f, coinsYPos,
                    Position.z + RndRange);
                break;
            case 2:
                CoinsPyramid.position = new Vector3(-57.45959f, coinsYPos,
                    Position.z + RndRange);
                break;
            case 3:
                CoinsPyramid.position = new Vector3(-72.72135f, coinsYPos,
                    Position.z + RndRange);
                break;
        }
        // The object named "Pyramid" is moved to the same spot, then CoinCollisionDetection.Reset
        // is called.
        GameObject Pyramid = GameObject.Find("Pyramid");
        Pyramid.transform.position = CoinsPyramid.position;
        CoinCollisionDetection.Reset();
    }

    /// <summary>
    /// Moves the nitro pickup 400 to 449 units ahead of Position, using the same three lanes and
    /// height as the coins.
    /// </summary>
    public virtual void  placeNOS(Vector3 Position)
    {
        int RndRange2 = UnityEngine.Random.Range(400, 450);
        int RndTrack1 = UnityEngine.Random.Range(1, 4);
        switch (RndTrack1)
        {
            case 1:
                NitroBoostTm.position = new Vector3(-42.75893f, coinsYPos,
                    Position.z + RndRange2);
                break;
            case 2:
                NitroBoostTm.position = new Vector3(-57.45959f, coinsYPos,
                    Position.z + RndRange2);
                break;
            case 3:
                NitroBoostTm.position = new Vector3(-72.72135f, coinsYPos,
                    Position.z + RndRange2);
                break;
        }
        NitroBoost.Reset();
    }

    /// <summary>
    /// Steers only when the keyboard axis or the accelerometer x is nonzero; otherwise both wheels
    /// are centred.
    /// </summary>
    public virtual void  SteerCar()
    {
        if ((Input.GetAxis("Horizontal") < 0) || (Input.GetAxis("Horizontal") > 0) ||
            (Input.acceleration.x < 0) || (Input.acceleration.x > 0 ))
        {
            float SteerInput;

            // A nonzero accelerometer reading takes priority. Its input is the reading minus the
            // slow average, so a steady tilt fades toward zero.
            if (Input.acceleration.x != 0)
            {
                SteerInput = Input.acceleration.x - (LowPassFilterAccelerometer().x);
            }
            else
                SteerInput = Input.GetAxis("Horizontal");

            // The angle falls as speed rises. For example, input 0.5 gives 5 degrees at speed 100
            // and 2.5 at 200. At speed 0, float division gives infinity, which the clamp limits to
            // ±10.
            float SteerAngle = 1000 * (1 / (float)CurrentSpeed) * SteerInput;
            if (SteerAngle > 10)
                SteerAngle = 10;
            else if (SteerAngle < -10)
                SteerAngle = -10;

            FrontRightWheel.steerAngle = SteerAngle;
            FrontLeftWheel.steerAngle = SteerAngle;

        }
        else
        {
            FrontRightWheel.steerAngle = 0f;
            FrontLeftWheel.steerAngle = 0f;
        }

        // Every call cuts motor torque to 30%, in both the braking and driving paths. A torque of
        // 450 becomes 135, and with no new torque it keeps shrinking by this factor each frame.
        FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.3f;
        FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.3f;
    }

    /// <summary>
    /// Reads EngineRPM, so Update computes that first. Only the left wheel's rpm is tested against
    /// each ratio. If no ratio qualifies, the gear stays the same.
    /// </summary>
    public virtual void  ShiftGears()
    {
        int AppropriateGear;

        // Chooses the lowest index whose ratio keeps RPM under the maximum. For example, with
        // ratios [4, 3, 2, 1.5] and 1600 rpm: 6400 fails and 4800 passes, giving gear 1.
        if ((EngineRPM >= MaxEngineRPM))
        {
            AppropriateGear = CurrentGear;

            for (int i = 0; i < GearRatio.Length; i++)
            {
                if ((FrontLeftWheel.rpm * GearRatio[i]) < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }

        // Scans from the highest index down for the first ratio giving more than MinEngineRPM. For
        // example, with the same ratios and 1000 rpm, 1500, 2000 and 3000 fail and 4000 passes,
        // giving gear 0.
        if ((EngineRPM <= MinEngineRPM))
        {
            AppropriateGear = CurrentGear;

            for (int i = GearRatio.Length - 1; i >= 0; i--)
            {
                if ((FrontLeftWheel.rpm * GearRatio[i]) > MinEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }
    }
}
