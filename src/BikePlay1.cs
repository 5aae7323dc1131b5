using UnityEngine;

/// <summary>
/// Rival bike: rides the waypoint loop at its own speed while the race runs. Reaching waypoint 0
/// counts a lap, the first time included, as for the player's bike.
/// </summary>
public class BikePlay1 : MonoBehaviour {

	[System.NonSerialized]
	public static int laps, currentWaypoint;
	public Transform waypoints;
	public float speed = 40f;
	public float reach = 5f;

	// BikePlay2 and BikePlay3 keep their own statics.
	protected virtual int Laps { get { return laps; } set { laps = value; } }
	protected virtual int Waypoint { get { return currentWaypoint; } set { currentWaypoint = value; } }

	// Statics outlive a scene load, so each race starts them afresh, the rivals' best lap too.
	void Start () {
		Laps = 0;
		Waypoint = 0;
		Common.OppLap = 0;
	}

	void Update () {
		if (!CoinAct.race_mode.Equals("Idle"))
			return;
		Transform next = waypoints.GetChild(Waypoint);
		if (Mathf.Abs(next.position.x - transform.position.x) < reach && Mathf.Abs(next.position.z - transform.position.z) < reach) {
			if (Waypoint == 0)
				Laps++;
			Waypoint = (Waypoint + 1) % waypoints.childCount;
			next = waypoints.GetChild(Waypoint);
		}
		transform.LookAt(next.position);
		transform.position = Vector3.MoveTowards(transform.position, next.position, speed * Time.deltaTime);
	}
}
