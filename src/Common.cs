/*
 * While race_mode is "Idle", keeps OppLap at the highest lap any of three rival bikes has reached
 * and recomputes the player's position. Position starts at 1 and gains one per rival ahead, either
 * on more laps or on the same lap at a higher waypoint. From knockout stage 2 the third rival is
 * ignored, and from stage 3 the second as well.
 */
using UnityEngine;

public class Common : MonoBehaviour {

	static Common instance;
	[System.NonSerialized]
	public static int currentCheckPoint;
	public int level;
	[System.NonSerialized]
	public static int lap,TimeLaps,OppLap,position;

	public void Start () {

		level=PlayerPrefs.GetInt("KnockOutLevel");

	}
	
	// Update is called once per frame
	public void Update () {
				
		if(CoinAct.race_mode.Equals("Idle"))
		{
			if(OppLap < BikePlay1.laps)
				OppLap = BikePlay1.laps;
				
			if(OppLap < BikePlay2.laps)
				OppLap = BikePlay2.laps;
				
			if(OppLap < BikePlay3.laps)
				OppLap = BikePlay3.laps;
			
			position = 1;
			
			if(MotoBike_01.currentWaypoint < BikePlay1.currentWaypoint && lap == BikePlay1.laps )
				position++;
			else if(lap < BikePlay1.laps)
				position++;
			
			if(MotoBike_01.currentWaypoint < BikePlay2.currentWaypoint && lap == BikePlay2.laps )
			{
					if(level < 3)
					position++;
			}
			else if(lap < BikePlay2.laps && level < 3)
				position++;
			
			if(MotoBike_01.currentWaypoint < BikePlay3.currentWaypoint && lap == BikePlay3.laps )
			{
				if(level < 2)
					position++;
			}
			else if(lap < BikePlay3.laps && level < 2){
				position++;
			}
		}		
	}
}
