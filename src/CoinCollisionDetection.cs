/*
 * Each frame, checks whether the player's car is inside a square reaching 5 units either way of
 * this object on x and z. On a hit it lowers the car's collision count, adds a coin and 50 score
 * through GameControl, and tweens the "Pyramid" object once. Collected and anim are static, so one
 * pickup blocks every instance until Reset or OnEnable clears the flag.
 */
using UnityEngine;
using System.Collections;

public class CoinCollisionDetection : MonoBehaviour {
	
	private Transform target;
	static public bool Collected;
	int gap = 5;
    static GameObject Pyramid;

	
	void Start () 
	{
		target = GameObject.Find(GameControl.PlayerCar).transform;
        Pyramid = GameObject.Find("Pyramid");
	}

	public static void Reset ()
	{
		anim = false;
		Collected	= false;
	}
	
	void Update () 
	{
		// The edges are inclusive: a car at exactly this x plus 5 still counts.
		if(target.position.x > (transform.position.x + gap ))
			return;
		if(target.position.x < (transform.position.x - gap ))
			return;
		if(target.position.z > (transform.position.z + gap))
			return;			
		if( target.position.z < (transform.position.z - gap))
			return;

		if(Collected)
		return;


		// Clamped subtract keeps total_collision at zero or above, and so does the extra decrement
		// below.
		if(PlayerCar_Script.total_collision >= 5)
			PlayerCar_Script.total_collision-= 5;
		else
			PlayerCar_Script.total_collision = 0;

			Collected = true;
			if(PlayerCar_Script.total_collision > 0)
				PlayerCar_Script.total_collision--;
			GameControl.GetInstance().AddCoins();
			GameControl.GetInstance().AddScore(50);
			if (!anim)
			{
				LeanTween.move(Pyramid, new Vector3(Pyramid.transform.position.x + 35, Pyramid.transform.position.y + 50f, Pyramid.transform.position.z + 100), 1f);
				anim = true;
			}
		
	}

	public float distance = 2.0f;
	public float angle = 45f;
	public static bool anim ;

	public void OnEnable()
	{
		Collected = false;
	}
	
	
	public IEnumerator DestroyObject ()
	{
		yield return new WaitForSeconds(0.5f);
		this.gameObject.active = false;
	}
}
