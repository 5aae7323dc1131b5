/// <summary>
/// Rival bike 2; it rides as BikePlay1 does, with statics of its own.
/// </summary>
public class BikePlay2 : BikePlay1 {

	[System.NonSerialized]
	public static new int laps, currentWaypoint;

	protected override int Laps { get { return laps; } set { laps = value; } }
	protected override int Waypoint { get { return currentWaypoint; } set { currentWaypoint = value; } }
}
