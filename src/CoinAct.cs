/*
 * Runs a race's HUD and menus as a state machine keyed on the static string race_mode: "Idle",
 * "Pause", "LevelComplete" and "GameOver". Start resets the shared race counters, loads textures
 * and button styles from Resources, sizes every rectangle as a fraction of the screen, and reads
 * the world, level, knockout stage and sound settings from PlayerPrefs. Update toggles pause on
 * Escape and decides the win or loss from Common.lap, Common.OppLap and Common.position. OnGUI
 * draws whatever the current mode needs, and its buttons change the mode, Time.timeScale,
 * PlayerPrefs and the loaded scene. Common reads race_mode and only updates positions while it is
 * "Idle".
 */
using UnityEngine;

public class CoinAct : MonoBehaviour {

    public int level = 1;
	public GUIStyle labels, pauseStyle, resumeStyle,newGameStyle,nextStyle,menuStyle ;
	public Texture2D coin ,lapsTexture,pauseDialogue,completeDialogue,overDialogue;
    public GUIStyle BoosterStyle;

    /// <summary>
    /// Static and sized in Start as a square of 10% screen width near the bottom-right corner,
    /// inset by 15% of the width from both edges.
    /// </summary>
    static public Rect BoosterRect;


    /// <summary>
    /// All of these are computed once in Start from the screen size at that moment, and the ones
    /// drawn inside a group are relative to that group's origin.
    /// </summary>
    private Rect  dpGrp,coinPos, LapPos, timePos, coinGPos, LapGPos, timeGPos, pausePos,
				  grpRect,pauseDialoguePos,resumePos,menuPos,newGamePos,coinDPos,coinLPos;
	private float w, h ;
	//UI Variables
	public AudioClip click;
	private int timeLeft;
	//LEVEL VARIABLE
	public bool levelComplete = true ;
	/// <summary>
	/// Cleared the first time the pause dialog is drawn, and set back to true whenever the race
	/// resumes.
	/// </summary>
	public bool pauseBoolean = true ;
	/// <summary>
	/// Knockout stage from "KnockOutLevel": it sets the finishing position Update requires and
	/// whether the Next button is offered.
	/// </summary>
	public int klevel ;
	public int a;
	/// <summary>
	/// Static, so it outlives a scene load, which is why Start forces it back to "Idle".
	/// </summary>
	static public string race_mode = "Idle";
    public int worldNo;
    /// <summary>
    /// This only feeds the HUD's lap total, and Update uses its own lap thresholds to end the race.
    /// </summary>
    public int setLaps;

    public bool isDeathAds = true;


    /// <summary>
    /// Time.timeScale is global and the statics on Common survive scene loads, so both are reset
    /// here or a reload after pausing would start frozen or with old lap counts.
    /// </summary>
    public void Start () {
        race_mode = "Idle";
        Time.timeScale = 1;
        Common.lap=0;
        Common.currentCheckPoint = 0;
        w = Screen.width;
        h = Screen.height;
        labels.normal.textColor = new Color32(107,51,52,255);
        // For example, on a 1920x1080 screen the font size is min(1920,1080)/24 = 45.
        labels.fontSize = GetFontSize(24);
        labels.font = (Font)Resources.Load("ETHNOCENTRIC RG");

        coin = (Texture2D)Resources.Load ("coins");
        lapsTexture = (Texture2D)Resources.Load("lap");
        pauseDialogue = (Texture2D)Resources.Load ("pause-dialogue");
        completeDialogue = (Texture2D)Resources.Load ("level-complete");
        overDialogue = (Texture2D)Resources.Load ("over-dialogue");


        pauseStyle.normal.background = (Texture2D)Resources.Load ("pause-off");
        pauseStyle.hover.background = (Texture2D)Resources.Load ("pause-on");
        pauseStyle.active.background = (Texture2D)Resources.Load ("pause-on");
        

        resumeStyle.normal.background = (Texture2D)Resources.Load ("resume-off");
        resumeStyle.hover.background = (Texture2D)Resources.Load ("resume-on");
        resumeStyle.active.background = (Texture2D)Resources.Load ("resume-on");

        menuStyle.normal.background = (Texture2D)Resources.Load ("menu-off");
        menuStyle.hover.background = (Texture2D)Resources.Load ("menu-on");
        menuStyle.active.background = (Texture2D)Resources.Load ("menu-on");

        newGameStyle.normal.background = (Texture2D)Resources.Load ("newgame-off");
        newGameStyle.hover.background = (Texture2D)Resources.Load ("newgame-on");
        newGameStyle.active.background = (Texture2D)Resources.Load ("newgame-on");

        nextStyle.normal.background = (Texture2D)Resources.Load ("next");
        nextStyle.hover.background = (Texture2D)Resources.Load ("next-hover");
        nextStyle.active.background = (Texture2D)Resources.Load ("next-hover");




        // Height is taken from the width too, so the HUD group is square: on a 1920-wide screen it
        // is 960x960, inset by 2% of each dimension.
        dpGrp = new Rect (w * 0.02f, h * 0.02f, w * 0.5f, w * 0.5f);
        coinPos = new Rect (0, 0, dpGrp.width * 0.55f, dpGrp.width * 0.11f);
        LapPos = new Rect (0,dpGrp.height * 0.13f, dpGrp.width * 0.55f, dpGrp.width * 0.11f);
        timePos = new Rect (0, dpGrp.height * 0.12f, dpGrp.width * 0.4f, dpGrp.width * 0.1f);
        coinGPos = new Rect (dpGrp.width * 0.45f, dpGrp.height * 0.035f, dpGrp.width * 0.1f, dpGrp.width * 0.1f);
        LapGPos = new Rect (dpGrp.width * 0.40f, dpGrp.height * 0.165f, dpGrp.width * 0.1f, dpGrp.width * 0.1f);
        timeGPos = new Rect (dpGrp.width * 0.015f, dpGrp.height * 0.035f, dpGrp.width * 0.4f, dpGrp.width * 0.1f);

        // A square of 7% of the width near the top-right corner, for example 134.4 px on a
        // 1920-wide screen.
        pausePos = new Rect (w * 0.9f, h * 0.02f, w * 0.07f, w * 0.07f);

        // The dialog group is 1.2h wide and 0.95h tall, and it is centred horizontally. For h=1080
        // and w=1920 it is 1296x1026 at x=312, y=540-461.7=78.3.
        grpRect = new Rect (w * 0.5f - (0.5f * (h*1.2f)),h*0.5f - (0.45f * (0.95f*h)), h*1.2f,h*0.95f);
        pauseDialoguePos = new Rect (0, grpRect.height * 0.15f, grpRect.width ,grpRect.height  * 0.7f);
        resumePos = new Rect (grpRect.width * 0.08f, grpRect.height * 0.4f, grpRect.width * 0.35f, grpRect.width * 0.25f);
        menuPos = new Rect (grpRect.width * 0.32f, grpRect.height * 0.4f, grpRect.width * 0.35f, grpRect.width * 0.25f);

        coinDPos = new Rect (grpRect.width * 0.371f, grpRect.height * 0.35f,grpRect.width * 0.235f, grpRect.width * 0.05f);
        coinLPos = new Rect (grpRect.width * 0.43f, grpRect.height * 0.39f, grpRect.width * 0.235f, grpRect.width * 0.05f);

        newGamePos = new Rect(grpRect.width * 0.56f,grpRect.height * 0.4f,grpRect.width * 0.35f,grpRect.width*0.25f);

        // Per-world key, for example world 2 reads "Level2Selected".
        worldNo =  PlayerPrefs.GetInt("World");
        level = PlayerPrefs.GetInt("Level"+worldNo+"Selected");

        BoosterRect = new Rect(Screen.width - Screen.width * 0.15f,Screen.height - Screen.width * 0.15f, Screen.width*0.1f,Screen.width*0.1f);



        klevel=PlayerPrefs.GetInt("KnockOutLevel");

        // SoundOff 0 means sound on, and the click clip is loaded only in that case.
        if(PlayerPrefs.GetInt("SoundOff") == 0)
        {
            audio.Play ();
            click = (AudioClip)Resources.Load ("click");
        }else
            audio.Pause ();


        // Knockout 0 is a normal race with 2, 4 or 6 laps by level, and 1 is knockout with 2 laps.
        // Any other value, such as the timed mode 2, keeps the inspector value. Update ends a
        // normal level 1 race at lap 3, one above the count shown here.
        if(PlayerPrefs.GetInt("Knockout") == 0 )
        	{
        		if(level == 1)
        		setLaps = 2;
        		else if(level == 2)
        		setLaps = 4;
        		else
        		setLaps = 6;
        	}else if(PlayerPrefs.GetInt("Knockout") == 1)
        		setLaps = 2;

    }
	
	public void Awake () {
		
	}
	
	public void OnTriggerEnter (Collider collision) {
		
	}


	/// <summary>
	/// OnGUI can run several times per frame for layout and repaint events, and GUI.Button returns
	/// true only on the event where the click lands, so each handler fires once per click.
	/// </summary>
	public void OnGUI(){
		

		switch (race_mode)
		{
		case "Idle":
			GUI.BeginGroup(dpGrp);
			
			// Outside mode 2 the coin icon is labelled with the race position, not a coin count,
			// and the lap icon with lap/setLaps.
			if(PlayerPrefs.GetInt("Knockout") != 2)
			{
				GUI.DrawTexture (coinPos, coin);
				GUI.Label (coinGPos, "" + Common.position,labels);
				GUI.DrawTexture (LapPos, lapsTexture);
				GUI.Label (LapGPos, "" + Common.lap + "/" + setLaps,labels);
			}
			if(PlayerPrefs.GetInt("Knockout") == 2)
			{
				GUI.DrawTexture (coinPos, lapsTexture);
				// The timer is shown as 0 once Common.TimeLaps goes negative.
				if(Common.TimeLaps < 0)
				GUI.Label (coinGPos, "0",labels);
				else
				GUI.Label (coinGPos, ""+ Common.TimeLaps,labels);
			}
			GUI.EndGroup ();
			
			
			// Setting the time scale to 0 freezes time-scaled motion while IMGUI keeps taking
			// input, so the pause dialog stays usable.
			if (GUI.Button (pausePos,"",pauseStyle)) {
				audio.PlayOneShot (click);
				a=timeLeft;
				Time.timeScale = 0;
				race_mode = "Pause";
				}
            
            if (GUI.Button (BoosterRect,"",BoosterStyle))
            {
                
            }

            break;

		case "Pause":
			if(pauseBoolean)
				pauseBoolean = false;
			GUI.BeginGroup(grpRect);
			
			GUI.DrawTexture (pauseDialoguePos, pauseDialogue);
			if (GUI.Button (resumePos,"",resumeStyle)) {
                audio.PlayOneShot (click);
				race_mode = "Idle";
				Time.timeScale = 1;
				pauseBoolean=true;
				
				}
			
			// Time.timeScale is restored because it is global and would otherwise stay 0 in the
			// next scene.
			if (GUI.Button (menuPos,"",menuStyle)) {
                audio.PlayOneShot (click);
				Application.LoadLevel ("WorldSelectionScene");
				MainSceenScript.raceMode = true;
				MainSceenScript.world = false;
				MainSceenScript.mainSceen = false;
				Time.timeScale=1;
				
				}             
			
			if (GUI.Button (newGamePos,"",newGameStyle)) {

				audio.PlayOneShot (click);
				Application.LoadLevel (Application.loadedLevel);
				Time.timeScale=1;
				}
			
			GUI.EndGroup ();
			
			break;

		// Time.timeScale is not changed on this screen.
		case "LevelComplete":
            if(isDeathAds)
            {
                isDeathAds = false;
            }
			
			if(PlayerPrefs.GetInt("Knockout") == 0)
			{
				
				GUI.BeginGroup(grpRect);
				
				GUI.DrawTexture (pauseDialoguePos, completeDialogue);
				// Next is offered only below level 3. It re-reads the selected level from
				// PlayerPrefs and stores one more, so the reloaded scene's Start picks it up; for
				// example world 1, level 2 loads "Track1Scene" and writes Level1Selected=3.
				if(level < 3)
				if (GUI.Button (resumePos,"",nextStyle)) {
					audio.PlayOneShot (click);
					Application.LoadLevel ("Track"+worldNo+"Scene");
					level = PlayerPrefs.GetInt("Level"+worldNo+"Selected");
					PlayerPrefs.SetInt("Level"+worldNo+"Selected", level+1);
					
				}
				
				if (GUI.Button (menuPos,"",menuStyle)) {
					audio.PlayOneShot (click);
					Application.LoadLevel ("WorldSelectionScene");
					MainSceenScript.raceMode = true;
					MainSceenScript.world = false;
					MainSceenScript.mainSceen = false;
				}				
				
				if (GUI.Button (newGamePos,"",newGameStyle)) {
					audio.PlayOneShot (click);
					Application.LoadLevel (Application.loadedLevel);
				}
				
				GUI.EndGroup ();
				
			}
			else
			{
				GUI.BeginGroup(grpRect);
				GUI.DrawTexture (pauseDialoguePos, completeDialogue);
				// Any Knockout value other than 0 reaches this branch. Stages 1 and 2 load
				// "Track{klevel+1}Scene" and store klevel+1, and stage 3 shows the win message
				// instead.
				if(klevel <= 2)
				{
					if (GUI.Button (resumePos,"",nextStyle)) {
						audio.PlayOneShot (click);
						level = klevel;
						Application.LoadLevel ("Track"+(level+1)+"Scene");
						PlayerPrefs.SetInt("KnockOutLevel",level+1);
					}
				}
				else
				{
					labels.normal.textColor = Color.white;
					labels.fontSize = GetFontSize(24);
					// The rect is in the group's coordinates, so it starts at the group's corner
					// and is clipped to the group.
					GUI.Label(new Rect(Screen.width*0,Screen.height*0,Screen.width,Screen.height),"Congratulations! You Win",labels);
				}
				
				
				
				if (GUI.Button (menuPos,"",menuStyle)) {
					audio.PlayOneShot (click);
					Application.LoadLevel ("WorldSelectionScene");
					MainSceenScript.raceMode = true;
					MainSceenScript.world = false;
					MainSceenScript.mainSceen = false;
				}				
				
				if (GUI.Button (newGamePos,"",newGameStyle)) {
					audio.PlayOneShot (click);
					Application.LoadLevel (Application.loadedLevel);
				}
				
				GUI.EndGroup ();
			}
			break;
			
		case "GameOver":
			GUI.BeginGroup(grpRect);
			GUI.DrawTexture (pauseDialoguePos, overDialogue);
            if (isDeathAds)
            {
                isDeathAds = false;
            }

			if(PlayerPrefs.GetInt("Knockout") == 1 || PlayerPrefs.GetInt("Knockout") == 0)
			{
				labels.normal.textColor = Color.black;
				GUI.Label(new Rect(grpRect.width*0.35f,grpRect.height*0.4f,grpRect.width*0.1f,grpRect.width * 0.1f),"Position: "+Common.position,labels);
				// Distance is the waypoint index times 10 m; for example waypoint 37 of 120 gives
				// "370/1200 m".
				GUI.Label(new Rect(grpRect.width*0.13f,grpRect.height*0.48f,grpRect.width*0.1f,grpRect.width * 0.1f),"Distance Covered: "+MotoBike_01.currentWaypoint * 10+"/"+MotoBike_01.count * 10+" m",labels);
			}
			else if (PlayerPrefs.GetInt("Knockout") == 2)
			{
				labels.normal.textColor = Color.black;
				GUI.Label(new Rect(grpRect.width*0.22f,grpRect.height*0.4f,grpRect.width*0.1f,grpRect.width * 0.1f),"Remaining Time: "+MotoBike_01.timeStr,labels);
				GUI.Label(new Rect(grpRect.width*0.1f,grpRect.height*0.48f,grpRect.width*0.1f,grpRect.width * 0.1f),"Distance Covered: "+MotoBike_01.currentWaypoint * 10+"/"+MotoBike_01.count * 10+" m",labels);
			}			
			
			
			// x is 0.35 minus half the 0.35 width, so this button is centred at 35% of the group
			// width and the next one at 65%.
			if (GUI.Button (new Rect(grpRect.width*0.35f-(grpRect.width*0.175f),grpRect.height*0.5f,grpRect.width*0.35f,grpRect.width*0.25f),"",menuStyle)) {
				audio.PlayOneShot (click);
				Application.LoadLevel ("WorldSelectionScene");
				MainSceenScript.raceMode = true;
				MainSceenScript.world = false;
				MainSceenScript.mainSceen = false;
			}	
			
			if (GUI.Button (new Rect(grpRect.width*0.65f-(grpRect.width*0.175f),grpRect.height*0.5f,grpRect.width*0.35f,grpRect.width*0.25f),"",newGameStyle)) {
				audio.PlayOneShot (click);
				Application.LoadLevel (Application.loadedLevel);
			}
			
			GUI.EndGroup ();
			
			
			break;
			
		// Any unrecognised mode string falls back to "Idle".
		default:
			race_mode = "Idle";
			break;
		}



	}

	// Update is called once per frame
	public void Update () {
		
		// The sound setting is checked every frame, so toggling it elsewhere takes effect without
		// reloading; the click clip is also reloaded each frame while sound is on.
		if(PlayerPrefs.GetInt("SoundOff") == 0)
		{
			if(!audio.isPlaying)
			audio.Play ();
			click = (AudioClip)Resources.Load ("click");
		}else
			audio.Pause ();
	

		// Escape toggles only between Idle and Pause and has no effect on the end screens. Unlike
		// the pause button, it plays no click.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			if(race_mode == "Idle")
			{
                Time.timeScale = 0;
				race_mode = "Pause";
			}
			else if(race_mode.Equals("Pause"))
			{
				race_mode = "Idle";
				Time.timeScale = 1;
				pauseBoolean=true;
			}
		}

		// Once the player reaches lap 3 in knockout, stages 1, 2 and 3 need positions 3 or better,
		// 2 or better and 1 respectively. Each else binds to the inner position check, so another
		// stage number leaves the mode unchanged.
		if(PlayerPrefs.GetInt("Knockout") == 1)
		{
			if(Common.lap >= 3)
			{
				if(klevel == 1)
				
				if(Common.position <= 3)
				race_mode = "LevelComplete";
				else race_mode = "GameOver";
				if(klevel == 2)
				if(Common.position <= 2)
				race_mode = "LevelComplete";
				else race_mode = "GameOver";
				if(klevel == 3 )
				if(Common.position ==1)
				race_mode = "LevelComplete";
				else race_mode = "GameOver";

			}
		}

			else{


			
			// The player wins at lap 3, 5 or 7 by level, and a rival reaching that lap means game
			// over. The rival check runs second, so if both happen in the same frame, GameOver
			// wins.
			if(level == 1)
			{
				if(Common.lap >= 3)
				{
			
					race_mode = "LevelComplete";
					// The unlock key is only raised, never lowered; for example world 1 with
					// "Level1"=2 after beating level 2 becomes 3. Level 3 unlocks nothing.
					int lvl = PlayerPrefs.GetInt("Level"+worldNo);
					if(lvl < level+1)
					PlayerPrefs.SetInt("Level"+worldNo,level+1);
				}
				if(Common.OppLap >= 3)
					race_mode = "GameOver";
				
				
			}else if(level == 2)
			{
				if(Common.lap >= 5)
				{
		
					race_mode = "LevelComplete";
					int lvl = PlayerPrefs.GetInt("Level"+worldNo);
					if(lvl < level+1)
					PlayerPrefs.SetInt("Level"+worldNo,level+1);
				}
				if(Common.OppLap >= 5)
					race_mode = "GameOver";
			}
			else if(level == 3)
			{
				if(Common.lap >= 7)
				{
					race_mode = "LevelComplete";
				}
				if(Common.OppLap >= 7)
				{
					race_mode = "GameOver";
				}
			}
		}

	}

	public int GetFontSize(int Ratio) {
		// Integer division, so 800x480 with ratio 24 gives 20.
		return Mathf.Min(Screen.width,Screen.height) / Ratio;
		
	}
}
