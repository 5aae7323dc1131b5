/// <summary>
/// Rival bike 3; it rides as BikePlay1 does, with statics of its own.
/// </summary>
public class BikePlay3 : BikePlay1 {

	[System.NonSerialized]
	public static new int laps, currentWaypoint;

	protected override int Laps { get { return laps; } set { laps = value; } }
	protected override int Waypoint { get { return currentWaypoint; } set { currentWaypoint = value; } }
}
