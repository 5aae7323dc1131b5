using UnityEngine;

/// <summary>
/// Traffic truck; it drives as Car1AIScript does, on the truck lanes.
/// </summary>
public class TruckAIScript : Car1AIScript {

	protected override float[] Lanes () {
		return new float[] { GameControl.TruckPosLeft, GameControl.TruckPosCenter, GameControl.TruckPosRight };
	}
}
