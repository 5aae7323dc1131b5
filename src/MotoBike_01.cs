using UnityEngine;

/// <summary>
/// The player's bike: rides forward at a speed that rises to its top speed (higher while boosted),
/// steers from the axis or the tilt, and counts waypoints and laps. In Beat the time it counts 60
/// seconds down and ends the race when they run out.
/// </summary>
public class MotoBike_01 : MonoBehaviour {

	[System.NonSerialized]
	public static int currentWaypoint, count;
	[System.NonSerialized]
	public static string timeStr;
	public Transform waypoints;
	public float topSpeed = 50f;
	public float boostSpeed = 80f;
	public float acceleration = 20f;
	public float turnSpeed = 60f;
	public float reach = 5f;
	float speed;
	bool timed;

	// Statics outlive a scene load, so they are reset for each race.
	void Start () {
		currentWaypoint = 0;
		count = waypoints.childCount;
		speed = 0;
		timed = PlayerPrefs.GetInt("Knockout") == 2;
		Common.TimeLaps = 60;
		timeStr = "60";
	}

	void Update () {
		if (!CoinAct.race_mode.Equals("Idle"))
			return;
		if (timed) {
			float left = Mathf.Max(0, 60 - Time.timeSinceLevelLoad);
			Common.TimeLaps = (int)left;
			timeStr = Common.TimeLaps.ToString();
			if (left <= 0) {
				CoinAct.race_mode = "GameOver";
				return;
			}
		}

		// Reaching waypoint 0 counts a lap, the first time included.
		Transform next = waypoints.GetChild(currentWaypoint);
		if (Mathf.Abs(next.position.x - transform.position.x) < reach && Mathf.Abs(next.position.z - transform.position.z) < reach) {
			if (currentWaypoint == 0)
				Common.lap++;
			currentWaypoint = (currentWaypoint + 1) % count;
		}

		bool boosted = Input.GetKey(KeyCode.Space);
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && CoinAct.BoosterRect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				boosted = true;
		}
		speed = Mathf.MoveTowards(speed, boosted ? boostSpeed : topSpeed, acceleration * Time.deltaTime);

		float steer = Input.GetAxis("Horizontal");
		if (steer == 0)
			steer = Input.acceleration.x;
		transform.Rotate(0, steer * turnSpeed * Time.deltaTime, 0);
		transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
	}
}
