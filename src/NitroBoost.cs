using UnityEngine;

/// <summary>
/// Nitro pickup by the same square proximity test on X/Z as CoinCollisionDetection: taken once per
/// Reset, it boosts the car and refills the tank.
/// </summary>
public class NitroBoost : MonoBehaviour {

	private Transform target;
	static bool Collected;
	int gap = 5;

	void Start () {
		target = GameObject.Find(GameControl.PlayerCar).transform;
		Collected = false;
	}

	public static void Reset () {
		Collected = false;
	}

	void Update () {
		if (Mathf.Abs(target.position.x - transform.position.x) > gap || Mathf.Abs(target.position.z - transform.position.z) > gap)
			return;
		if (Collected)
			return;

		Collected = true;
		GameControl.NosCollected = true;
		GameGUI.GetInstance().Refuel();
	}
}
