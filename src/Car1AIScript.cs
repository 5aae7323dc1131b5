using UnityEngine;

/// <summary>
/// Traffic car from PlayerCar_Script's pool: placed ahead by setPosition, it drives along +z slower
/// than the player's car, may change to the neighbouring lane, and goes back to the pool once left
/// behind.
/// </summary>
public class Car1AIScript : MonoBehaviour {

	public float speed = 60f;
	public float laneChangeSpeed = 10f;
	CarDirection direction;
	float laneX;
	Transform player;

	void Start () {
		player = GameObject.Find(GameControl.PlayerCar).transform;
	}

	// Lane x values from left to right.
	protected virtual float[] Lanes () {
		return new float[] { GameControl.CarPosLeft, GameControl.CarPosCenter, GameControl.CarPosRight };
	}

	public void setPosition (CarDirection carDirection, CarPosition carPosition) {
		gameObject.SetActive(true);
		direction = carDirection;
		int lane = carPosition == CarPosition.Left ? 0 : carPosition == CarPosition.Right ? 2 : 1;
		// Right and Left make for the neighbouring lane on that side, where the car then stays.
		if (carDirection == CarDirection.Right)
			lane = Mathf.Min(lane + 1, 2);
		else if (carDirection == CarDirection.Left)
			lane = Mathf.Max(lane - 1, 0);
		else if (carDirection == CarDirection.Center)
			lane = 1;
		laneX = Lanes()[lane];
	}

	void Update () {
		Vector3 pos = transform.position;
		if (direction != CarDirection.Static) {
			pos.z += speed * Time.deltaTime;
			if (direction != CarDirection.Normal)
				pos.x = Mathf.MoveTowards(pos.x, laneX, laneChangeSpeed * Time.deltaTime);
			transform.position = pos;
		}
		if (player.position.z - pos.z > GameControl.destroyAfterDistance)
			gameObject.SetActive(false);
	}
}
