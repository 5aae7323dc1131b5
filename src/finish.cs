/*
 * Tracks a race through the trigger volumes this object enters, keeps a countdown timer, and turns
 * trigger hits into public static flags that other code can read. Start clears every flag, Update
 * starts the countdown after four seconds, and OnTriggerEnter runs as a coroutine on each entry.
 * Checkpoint triggers set paired flags. A finish plane then sets levelComplete, levelFailed or
 * GameOver after two seconds, depending on whether that track's checkpoints were all hit. The
 * flags are static, so they are shared by all instances and keep their values across scene loads
 * until Start resets them.
 */
using UnityEngine;
using System.Collections;


public class finish : MonoBehaviour
{

	public static bool levelFailed;
	public static bool levelComplete;
	public static bool GameOver;
	public static bool finishLine;
	bool startTimer;
	public static int collectPoint;
	public static float dist;
	public static float fraction;
	public static float seconds;
	private float timerTime,initialTime;
	private int[] lapTimes;
	public static bool one_tri;
	public static bool two_tri;
	public static bool three_tri;
	public static bool four_tri;
	public static bool five_tri;

	public static bool t_fir;
	public static bool t_sec;
	public static bool t_thi;
	public static bool t_fou;
	public static bool t_fif;
	public static bool t_sic;


	public static bool one;
	public static bool two;
	public static bool three;
	public static bool four;
	public static bool five;
	public static bool six;
	public static bool seven;
	public static bool eight;
	public static bool nine;
	public static bool ten;
	public static bool eleven;
	public AudioSource myAudioSource;
	/// <summary>
	/// Every static flag is reset here because static values would otherwise carry over from the
	/// previous run.
	/// </summary>
	void  Start (){
		finishLine=false;
		levelFailed=false;
		levelComplete=false;
		GameOver=false;
		lapTimes=new int[1];
		lapTimes[0] = 0;
		startTimer=false;
		one_tri=false;
		two_tri=false;
		three_tri=false;
		four_tri=false;
		five_tri=false;

		t_fir=false;
		t_sec=false;
		t_thi=false;
		t_fou=false;
		t_fif=false;
		t_sic=false;

		one=false;
		two=false;
		three=false;
		four=false;
		five=false;
		six=false;
		seven=false;
		eight=false;
		nine=false;
		ten=false;
		eleven=false;
	}

	/// <summary>
	/// Once four seconds have passed, the timer starts from 60 and counts down.
	/// </summary>
	void  Update (){
		// The four-second delay is measured from level load, and initialTime is captured only
		// once, when startTimer first becomes true.
		if(Time.timeSinceLevelLoad > 4 && !startTimer)
		{
			startTimer=true;
			initialTime=Time.timeSinceLevelLoad;
		}
		if(startTimer)
		{
			// Counts down from 60: after 15 seconds, |15 - 60| = 45; after 70 seconds the Abs
			// makes it rise again, giving 10.
			timerTime=Mathf.Abs(Time.timeSinceLevelLoad-initialTime - 60);
			// For a timerTime of 45.37, 4537 % 100 gives 37, the hundredths.
			fraction = (timerTime * 100) % 100;
			seconds = timerTime%60f;
		}

	}
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so each WaitForSeconds delays only
	/// the flag set after it.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider collider){
		if(collider.gameObject.name == "PlaneTrigger")
		{
			// The Track1 finish saves its unlock at once and checks no checkpoints.
			PlayerPrefs.SetInt("Track1",1);
			PlayerPrefs.Save();
			finishLine=true;
			if(finishLine == true)
			{
				yield return new WaitForSeconds (2);
				levelComplete = true;
			}



		}
		if(collider.gameObject.name == "PlaneTrigger2")
		{
			finishLine=true;
			// The finish succeeds only if the five triggers named one to five were all entered
			// earlier; otherwise levelFailed is set after the wait.
			if(finishLine && one_tri && two_tri && three_tri && four_tri && five_tri)
			{
				PlayerPrefs.SetInt("Track2",1);
				PlayerPrefs.Save();

				print("complete");

				
				yield return new WaitForSeconds(2);
				levelComplete=true;
			}
			else
			{

				yield return new WaitForSeconds(2);
				print("failed");
				levelFailed=true;
			}
		}
		
		
		// Each checkpoint sets its _tri flag, which the finish test reads, and a numbered flag;
		// entering it again leaves both true.
		if(collider.gameObject.name=="one")
		{
			one_tri=true;
			one=true;
			print ("one_tri");
		}
		if(collider.gameObject.name=="two")
		{
			two_tri=true;
			two=true;
			print ("two_tri");
		}
		if(collider.gameObject.name=="three")
		{
			three_tri=true;
			three=true;
			print ("three_tri");
		}
		if(collider.gameObject.name=="four")
		{
			four_tri=true;
			four=true;
			print ("four_tri");
		}
		if(collider.gameObject.name=="five")
		{
			five_tri=true;
			five=true;
			print ("five_tri");
		}

		if(collider.gameObject.name=="Planetrigger3")
		{
			print ("trigger333");
			finishLine=true;
			// Needs all six fir to sic checkpoints; success sets GameOver instead of levelComplete
			// and saves no PlayerPrefs key.
			if(finishLine  &&  t_fir && t_sec && t_thi && t_fou && t_fif && t_sic)
			{

				yield return new WaitForSeconds(2);
				GameOver=true;
				
			}
			else
			{
				yield return new WaitForSeconds(2);
				levelFailed=true;
			}

		}
		if(collider.gameObject.name=="fir")
		{
			t_fir=true;
			six =true;
			print ("one");
		}
		if(collider.gameObject.name=="sec")
		{
			t_sec=true;
			seven=true;
			print ("two");
		}
		if(collider.gameObject.name=="thi")
		{
			print ("three");
			eight=true;
			t_thi=true;
		}
		if(collider.gameObject.name=="fou")
		{
			print ("four");
			nine=true;
			t_fou=true;
		}
		if(collider.gameObject.name=="fif")
		{
			print ("five");
			ten=true;
			t_fif=true;
		}
		if(collider.gameObject.name=="sic")
		{
			print ("six");
			eleven=true;
			t_sic=true;
		}
	}
}
