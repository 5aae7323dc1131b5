/*
 * Runs the in-race screen and part of the race rules for a driving game. Each frame, Update drains
 * a fuel timer, checks the coin goal for the current track, reads touch and Space input to set
 * boost and clamp speed, and, once GameControl reports a crash, starts BikeCrashed to switch to
 * the OVER state. OnGUI draws one of four screens chosen by GameState: the HUD, the pause dialog,
 * the game-over dialog or the loading text. Dialogs slide in with LeanTween, and OnAnimEnd, run
 * when a tween finishes, either freezes time or returns play to RUNNING. Start must run first: it
 * loads every texture, sizes rectangles from the screen and resets static flags that outlive scene
 * reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class GameGUI : MonoBehaviour
{
	/// <summary>
	/// Shows a video ad each time the HUD pause button is pressed, so it must be assigned in the
	/// scene before pause can be used.
	/// </summary>
	public AdManager _Ads;
	
	/// <summary>
	/// Fills the static instance field on the first call and returns that same object on later
	/// calls.
	/// </summary>
	public static GameGUI GetInstance()
    {
        if (instance == null)
            instance = new GameGUI();

        return instance;
    }

    private static GameGUI instance;
	
	public GUIStyle MainGUI;
	public GUIStyle CoinsCollected;
    /// <summary>
    /// Screen size cached once in Start; every rectangle built from w and h in Start keeps that
    /// size for the rest of the scene.
    /// </summary>
    public int w;
    public int h;
	public GameObject AdShower;
	
	/// <summary>
	/// Selects the screen OnGUI draws; it is changed by BikeCrashed, the pause button, OnAnimEnd
	/// and the scene-loading buttons.
	/// </summary>
	private GameStates GameState = GameStates.RUNNING;
	
	public bool isPauseAds = true;
	
	private Texture2D pop_up;
	
	private GameObject target;
	private string PlayerName = "Player 1";
	
	private bool ShowDialog = false;
	private bool MainDialog = false;
	private bool PauseDialog = false;
	private bool isLoading = false;
	
	private string lblString = "Enter Name";
	
	private int currentSpeed = 0;
	
	private Texture2D LoadingTex;
	private Texture2D DialogBgTex;
	private Texture2D PauseDlgTex;
	private Texture2D PauseBgTex;
	
	/// <summary>
	/// Fuel-gauge styles; ShowHUD picks one from the value of myTimer.
	/// </summary>
	public GUIStyle tank100;
	public GUIStyle tank90;
	public GUIStyle tank80;
	public GUIStyle tank70;
	public GUIStyle tank60;
	public GUIStyle tank50;
	public GUIStyle tank40;
	public GUIStyle tank30;
	public GUIStyle tank20;
	public GUIStyle tank10;
	public bool cond;
	public GUIStyle tank00;
	/// <summary>
	/// Choose the game-over background, tested in order from 1 to 4: crash1 is set when fuel runs
	/// out and crash4 when the track's coin goal is met, while crash2 and crash3 are static so
	/// other scripts can set them.
	/// </summary>
	public bool crash1 = false;
	public static bool crash2 = false;
	public static bool crash3 = false;
	public bool crash4 = false;

	private Texture2D BigFrameTex;
    private Texture2D SmallFrameTex;
	
	private Texture2D GameOverBgTex1;
	private Texture2D GameOverBgTex2;
	private Texture2D GameOverBgTex3;
	private Texture2D LevelCompleted;
	public Texture2D CoinsCollectedTex;
	private Texture2D OverallTopScoreTex;
	private Texture2D PlayerTopScoreTex;
	private Texture2D PlayerScoreTex;
	private Texture2D NameDlgTex;
	
	public GUIStyle ResumeBtnStyle;
	public GUIStyle MenuBtnStyle;
	public GUIStyle RestartBtnStyle;
	
	public GUIStyle GOMenuBtnStyle;
	public GUIStyle GORestartBtnStyle;
	
	public GUIStyle SubmitBtnStyle;
	
	public GUIStyle NameTfStyle;
	public GUIStyle LeaderBoardsStyle;
	
	public GUIStyle PauseBtnStyle;
	public GUIStyle CameraBtnStyle;
	public Texture2D BoostBtnTex;
	private Texture2D SpeedMeterNeedle;
	private Texture2D SpeedOMeter;
	private Texture2D HudBg1;
	private Texture2D HudBg2;

	/// <summary>
	/// Held in GUI coordinates with the origin at the top left; Update flips each touch's y before
	/// testing it against this rectangle.
	/// </summary>
	public Rect BoostBtnRect;
	public Rect BarFrameRect;
	public Rect BarInnerRect;
	public Texture2D BoostBtnSelectedTex;
	public Texture2D BoostBarFrameTex;
	public Texture2D BoostBarRedTex;
	public Texture2D BoostBarBrownTex;
	public Texture2D BoostBarGreenTex;
	public GameObject mainCamera;
	public CameraSmoothFollow cameraScript;
	/// <summary>
	/// CrashTimeNoted lets the crash setup in BikeCrashed run only once, although that coroutine is
	/// started on every frame while the crash flag stays set.
	/// </summary>
	float StartTime = 0;
	bool CrashTimeNoted = false;
	
	/// <summary>
	/// Tweenable rectangles: LeanTween changes their alpha and position, and the dialogs read .rect
	/// on every GUI pass, so drawing follows the animation.
	/// </summary>
	LTRect DialogsBgRect;
	LTRect PauseDlgRect;
	
	private LTRect GOBigFrameRect;
    private LTRect GOSmallFrameRect;
	
	/// <summary>
	/// One-shot flag: whichever dialog first sees it true starts its entry tweens and clears it.
	/// </summary>
	private bool StartAnimation = true;
	private bool EndAnimation = false;
	
	bool ShowAds = false;
	public bool isDeathAds = true;
	public bool isDeathchartboostAds = true;
	
	/// <summary>
	/// Together with executedTime, records when the game-over dialog was first drawn, so isDeathAds
	/// can be cleared one second later.
	/// </summary>
	public bool isCarCrashed = true;
	public float executedTime;

	public static bool gamePaused = false;

	public GUIStyle health_bg;
	public GUIStyle health_color;
	public GUIStyle health_low_color;

	public static int tank_pos;
	public bool check1=false;
	/// <summary>
	/// Remaining fuel in seconds; it starts at 100 and drops by Time.deltaTime, so it stops
	/// draining while timeScale is 0 during a pause.
	/// </summary>
	public static float myTimer;
	public int BoostBarCount;
	public float t;
	public float ww;
    
/// <summary>
/// Static fields keep their values when the same level is reloaded for a restart, so they are reset
/// here before the HUD reads them.
/// </summary>
public void Start()
	{ 
		isDeathAds = true;
		cond = true;
		crash1 = false;
		crash2 = false;
		crash3 = false;
		crash4 = false;
		tank_pos =  0;
		myTimer =100;
		gamePaused = false;
		check1 = false;
		// The pause freezes time by setting timeScale to 0, and that value carries across scene
		// loads, so it is set back to 1 here.
		Time.timeScale = 1;
		w = Screen.width;   
        h = Screen.height;
		// The player car is found by name; Update reads its rigidbody every frame, so it must
		// exist when this runs.
		target = GameObject.Find(GameControl.PlayerCar);	
		pop_up = Resources.Load("pop up msg 3") as Texture2D;
		isCarCrashed = true;
        StartCoroutine("GetBestScore");

		health_bg.normal.background = (Texture2D)Resources.Load("healthBar_bg");
		health_color.normal.background = (Texture2D)Resources.Load("health_color");
		health_low_color.normal.background = (Texture2D)Resources.Load("health_low");
		tank100.normal.background = (Texture2D)Resources.Load("boost_button_inner_01");
		tank90.normal.background = (Texture2D)Resources.Load("boost_button_inner_02");
		tank80.normal.background = (Texture2D)Resources.Load("boost_button_inner_03");
		tank70.normal.background = (Texture2D)Resources.Load("boost_button_inner_04");
		tank60.normal.background = (Texture2D)Resources.Load("60_percent");
		tank50.normal.background = (Texture2D)Resources.Load("50_percent");
		tank40.normal.background = (Texture2D)Resources.Load("40_percent");
		tank30.normal.background = (Texture2D)Resources.Load("30_percent");
		tank20.normal.background = (Texture2D)Resources.Load("20_percent");
		tank10.normal.background = (Texture2D)Resources.Load("10_percent");
		tank00.normal.background = (Texture2D)Resources.Load("00_percent");

		SpeedMeterNeedle = Resources.Load("Needle") as Texture2D;
		SpeedOMeter = Resources.Load("SpeedMeter") as Texture2D;
		HudBg1 = Resources.Load("HUD1") as Texture2D;
		HudBg2 = Resources.Load("HUD2") as Texture2D;

		PauseBtnStyle.normal.background = Resources.Load("Pause") as Texture2D;
		PauseBtnStyle.hover.background = Resources.Load("Pause") as Texture2D;
		PauseBtnStyle.active.background = Resources.Load("Pause") as Texture2D;
		CameraBtnStyle.normal.background = Resources.Load("Camera") as Texture2D;
		CameraBtnStyle.hover.background = Resources.Load("Camera") as Texture2D;
		CameraBtnStyle.active.background = Resources.Load("Camera") as Texture2D;

		LoadingTex = Resources.Load("LoadingBg") as Texture2D;
		DialogBgTex = Resources.Load("DialogBackground") as Texture2D;
		PauseBgTex = Resources.Load("PauseBg") as Texture2D;
		GameOverBgTex1 = Resources.Load("fuel_ended_db") as Texture2D;
		GameOverBgTex2 = Resources.Load("car_expired") as Texture2D;
		GameOverBgTex3 = Resources.Load("severe_accident") as Texture2D;
		LevelCompleted = Resources.Load("level completed") as Texture2D;
		CoinsCollectedTex = Resources.Load("CoinsCollected") as Texture2D;
		OverallTopScoreTex = Resources.Load("OverallTopScore") as Texture2D;
		PlayerTopScoreTex = Resources.Load("PlayerTopScore") as Texture2D;
		PlayerScoreTex = Resources.Load("PlayerScore") as Texture2D;
		NameDlgTex = Resources.Load("PopupNameBg") as Texture2D;

		ResumeBtnStyle.normal.background = Resources.Load("ResumeOff") as Texture2D;
		ResumeBtnStyle.hover.background = Resources.Load("ResumeOn") as Texture2D;
		ResumeBtnStyle.active.background = Resources.Load("ResumeOn") as Texture2D;
		MenuBtnStyle.normal.background = Resources.Load("GOMenuOff") as Texture2D;
		MenuBtnStyle.hover.background = Resources.Load("GOMenuOn") as Texture2D;
		MenuBtnStyle.active.background = Resources.Load("GOMenuOn") as Texture2D;
		RestartBtnStyle.normal.background = Resources.Load("GoRestartOff") as Texture2D;
		RestartBtnStyle.hover.background = Resources.Load("GoRestartOn") as Texture2D;
		RestartBtnStyle.active.background = Resources.Load("GoRestartOn") as Texture2D;
		SubmitBtnStyle.normal.background = Resources.Load("SubmitOff") as Texture2D;
		SubmitBtnStyle.hover.background = Resources.Load("SubmitOn") as Texture2D;
		SubmitBtnStyle.active.background = Resources.Load("SubmitOn") as Texture2D;
		NameTfStyle.normal.background = Resources.Load("TextBg") as Texture2D;
		GOMenuBtnStyle.normal.background = Resources.Load("GOMenuOff") as Texture2D;
		GOMenuBtnStyle.hover.background = Resources.Load("GOMenuOn") as Texture2D;
		GOMenuBtnStyle.active.background = Resources.Load("GOMenuOn") as Texture2D;
		GORestartBtnStyle.normal.background = Resources.Load("GORestartOff") as Texture2D;
		GORestartBtnStyle.hover.background = Resources.Load("GORestartOn") as Texture2D;
		GORestartBtnStyle.active.background = Resources.Load("GORestartOn") as Texture2D;
		LeaderBoardsStyle.normal.background = Resources.Load("LeaderOff") as Texture2D;
		LeaderBoardsStyle.hover.background = Resources.Load("LeaderOn") as Texture2D;
		LeaderBoardsStyle.active.background = Resources.Load("LeaderOn") as Texture2D;

		// For a 1280x720 screen this gives x 1004.8, y 504 and a 224x224 square, because both
		// sides use the width.
		BoostBtnRect = new Rect(0.785f*w, 0.7f*h, 0.175f*w, 0.175f*w);
		BoostBtnTex = Resources.Load("Boost") as Texture2D;
		BoostBtnSelectedTex = Resources.Load("BoostSelected") as Texture2D;
		BoostBarFrameTex = Resources.Load("BarFrame") as Texture2D;
		BoostBarRedTex = Resources.Load("BarRed") as Texture2D;
		BoostBarBrownTex = Resources.Load("BarBrown") as Texture2D;
		BoostBarGreenTex = Resources.Load("BarGreen") as Texture2D;

		mainCamera = GameObject.Find("Camera");
		cameraScript = mainCamera.transform.GetComponent<CameraSmoothFollow>();

		DialogsBgRect = new LTRect(0, 0, w, h);
		// Starts at x = w, just past the right edge; ShowPauseDialog slides it in to w - 0.98h.
		PauseDlgRect = new LTRect(w,0,0.98f*h,h);
		
		// The big frame starts one screen height above the view and slides down to y 0; the small
		// frame starts past the right edge and slides to x 0.74h.
		GOBigFrameRect = new LTRect(0.1f*h,  -h, 0.99f*h, h);
        GOSmallFrameRect = new LTRect(w,0.2f*h, 0.67f*h, 0.6f*h);
		
		ShowAds = false;
	}

	/// <summary>
	/// Started on every frame while GameControl.isCrashed is true, so several copies can be running
	/// at once; only the first switches the state, and each one pauses all audio one second later.
	/// </summary>
	public IEnumerator BikeCrashed(){
		if(!CrashTimeNoted){
			StartAnimation = true;
			GameState = GameStates.OVER;
			StartTime = Time.time;
			CrashTimeNoted = true;
		}
		yield return new WaitForSeconds(1);
		AudioListener.pause = true;
	}

	public void bool_func() {
		cond=false;
	}

public void Update () 
	{ 
		myTimer -=  Time.deltaTime;
		
		// Track 0 ends at 100 coins and track 1 at 200: the run is marked as a level completion
		// through crash4, a 1 is saved under Track1 or Track2, and the shared crash flag then ends
		// the race. Other tracks have no coin goal.
		if (PlayerPrefs.GetInt("currentTrack") == 0) {
			if (GameControl.coins >= 100) {
				crash4= true;
				PlayerPrefs.SetInt("Track1",1);
				PlayerPrefs.Save();
				GameControl.GetInstance().isCrashed= true;
			}
		}else if (PlayerPrefs.GetInt("currentTrack") == 1) {
			if(GameControl.coins >= 200){
				crash4= true;
				PlayerPrefs.SetInt("Track2",1);
				PlayerPrefs.Save();
				GameControl.GetInstance().isCrashed= true;
			}
		}

		if(GameControl.GetInstance().isCrashed){
			StartCoroutine(BikeCrashed());
		}
		// Speed in units per second, truncated; for example 23.7 becomes 23. The speedometer
		// needle uses this value.
		currentSpeed = (int)target.rigidbody.velocity.magnitude;
		// Any touch held inside the boost rectangle turns boost on, and any touch ending or
		// cancelled anywhere turns it off. Input gives y from the bottom of the screen, so it is
		// flipped to match the GUI rectangle.
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if(BoostBtnRect.Contains(touchPos))			
				{
					GameControl.isBoosted = true;
				}
			}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				 GameControl.isBoosted = false;
			}
		}
		// Boost sets Speed to TopSpeed. Without boost, a car faster than NormalSpeed is clamped:
		// its velocity is replaced by a pure forward (z) vector at NormalSpeed, which drops any x
		// or y motion.
		if(GameControl.isBoosted)
		{
			GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
			
		}else if(currentSpeed > GameControl.GetInstance().NormalSpeed)
		{
			GameControl.GetInstance().Speed = GameControl.GetInstance().NormalSpeed;
			target.rigidbody.velocity = new Vector3(0,0,GameControl.GetInstance().NormalSpeed);
		}
		
		// The Space key does the same as the touch boost, and releasing it turns boost off.
		if ((Input.GetKey(KeyCode.Space)) || (Input.GetKeyDown(KeyCode.Space)))
		{
			GameControl.isBoosted = true;
			GameControl.GetInstance().Speed = GameControl.GetInstance().TopSpeed;
		}
		else if (Input.GetKeyUp(KeyCode.Space))
			GameControl.isBoosted = false;
	}

	/// <summary>
	/// Alpha is forced back to 1 on each GUI pass before the screen for the current state is drawn.
	/// </summary>
	public void OnGUI() 
	{
		float alpha = 1.0f;
      	Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
		switch(GameState)
		{
			case GameStates.RUNNING:
				ShowHUD();
				break;
			case GameStates.PAUSED:
				ShowPauseDialog();
				break;
			case GameStates.OVER:
				ShowGameOverDialog();
				break;
			case GameStates.LOADING:
				ShowLoading();
				break;
		}
	}
	
	
	public void ShowGameOverDialog()
	{ 
		if (isCarCrashed) {
			executedTime=Time.time ;
			isCarCrashed=false;
		}
		if(StartAnimation)
		{
			StartAnimation = false;
			// The background is made transparent almost at once and then fades in over 0.5 s after
			// a 0.5 s delay. When the small frame's tween finishes, OnAnimEnd(PAUSED) freezes
			// time.
			LeanTween.alpha(DialogsBgRect,  0, 0.001f);
			LeanTween.alpha(DialogsBgRect, 1, 0.5f).setDelay(0.5f);
			LeanTween.move(GOBigFrameRect, new Vector2(GOBigFrameRect.rect.x,0), 1f).setEase(LeanTweenType.easeOutQuad);
			LeanTween.move(GOSmallFrameRect, new Vector2(0.74f*h,GOSmallFrameRect.rect.y), 1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(param => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);			
		}
		
		// If no best score is saved yet, the current score is stored and LastPlayerScore stays 0,
		// so any positive score also takes the branch below. Example: saved 500 and current 650
		// stores 650. This runs on every GUI event while the dialog is shown.
		int LastPlayerScore = 0;
		int curScore = GameControl.score;
		if(PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY))
		{
			LastPlayerScore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
		}else
		{
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, GameControl.score);
			PlayerPrefs.Save();
		}
		
		if(LastPlayerScore < curScore)
		{
			PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, curScore);

			CheckInternet();
		}
		
		string CoinText = "Coins :  " + GameControl.coins;
		string ScoreText = "Score :  " + curScore;
		string OverallScore = string.Format("{0}", (LastPlayerScore <= curScore ? curScore : LastPlayerScore));
		string PlayerScore = string.Format("{0}", PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
		
			
		// Only the first crash flag that is true picks the background; if none is set, no
		// background is drawn.
		if(crash1)
		{
		GUI.DrawTexture(DialogsBgRect.rect, GameOverBgTex1);	
		}else if(crash2)
		{
		GUI.DrawTexture(DialogsBgRect.rect, GameOverBgTex2);
		}else if(crash3)
		{
		GUI.DrawTexture(DialogsBgRect.rect, GameOverBgTex3);
		}else if(crash4)
		{
		GUI.DrawTexture(DialogsBgRect.rect, LevelCompleted);
		}
		// Positions inside the group are relative to the big frame, so the buttons move with its
		// slide-in tween.
		GUI.BeginGroup(GOBigFrameRect.rect);
			int BigFramewidth = (int)GOBigFrameRect.rect.width;
			int BigFrameheight = (int)GOBigFrameRect.rect.height;
		

			MainGUI.fontSize = GameControl.GetFontSize(15);
			MainGUI.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(0.23f* Screen.width, 0.21f* Screen.height, 0.4f*Screen.width,0.5f*Screen.height),CoinText, MainGUI);
			GUI.Label(new Rect(0.43f* BigFramewidth, 0.31f* BigFrameheight, 0.4f*BigFramewidth,0.1f*BigFrameheight),ScoreText, MainGUI);
		
			
		// Time is unfrozen before the reload because OnAnimEnd set it to 0. SaveCoins runs before
		// ResetGameData so this run's coins are added to the stored total first.
		if(GUI.Button(new Rect(0.8f*BigFramewidth,0.52f*BigFrameheight,0.2f*BigFramewidth,0.2f*BigFramewidth), "", GORestartBtnStyle))
		{
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// Goes back to the scene at build index 0 after saving coins and resetting the game data.
		if(GUI.Button(new Rect(0.4f*BigFramewidth,0.52f*BigFrameheight,0.2f*BigFramewidth,0.2f*BigFramewidth), "", GOMenuBtnStyle))
		{
				if(!ShowAds)
					ShowAds = true;
			GameState = GameStates.LOADING;
			SaveCoins();
			GameControl.GetInstance().ResetGameData();
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(GOSmallFrameRect.rect);
		GUI.EndGroup();
		// Cleared once more than one second has passed since executedTime was recorded.
		if(isDeathAds)
        {
            if(Time.time - executedTime > 1.0f)
            {
				isDeathAds = false;
            }
        }
	}
	
	/// <summary>
	/// The entry tween slides the panel from x = w to w - 0.98h; on a 1280x720 screen that is 1280
	/// to 574.4. When it finishes, OnAnimEnd(PAUSED) sets timeScale to 0.
	/// </summary>
	public void ShowPauseDialog()
	{
		if(StartAnimation)
		{
			gamePaused = true;
			StartAnimation = false;
			LeanTween.alpha(DialogsBgRect,  1, 0.5f);
			LeanTween.move(PauseDlgRect, new Vector2(w-0.98f*h,PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(param => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.PAUSED);			
		}
		
		GUI.DrawTexture(new Rect(Screen.width*0.17f,Screen.height*0.19f,Screen.width*0.66f,Screen.height*0.66f), PauseBgTex);		
		
		// Resume unfreezes time and sets EndAnimation. Audio resumes only when VolumeOn is set.
		// The pause screen keeps drawing until the exit tween completes.
		if(GUI.Button(new Rect(0.62f*Screen.width,0.47f*Screen.height, 0.15f*Screen.width, 0.15f*Screen.width), "", ResumeBtnStyle))
		{
		    Time.timeScale = 1;
			EndAnimation = true;
			if(GameControl.GetInstance().VolumeOn)
				AudioListener.pause = false;
			
			gamePaused = false;
		}
			
		if(GUI.Button(new Rect(0.42f*Screen.width,0.47f*Screen.height, 0.15f*Screen.width, 0.15f*Screen.width), "", MenuBtnStyle))
		{			
			Time.timeScale = 1;
			Application.LoadLevel(0);
			GameState = GameStates.LOADING;
			GameControl.GetInstance().ResetGameData();
		}
		
		if(GUI.Button(new Rect(0.22f*Screen.width,0.47f*Screen.height, 0.15f*Screen.width, 0.15f*Screen.width), "", RestartBtnStyle))
		{
			Time.timeScale = 1;
			GameState = GameStates.LOADING;
			GameControl.GetInstance().ResetGameData();
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// Slides the panel back to x = w and fades the background out; on completion
		// OnAnimEnd(RUNNING) returns OnGUI to the HUD.
		if(EndAnimation)
		{
			EndAnimation = false;
			LeanTween.alpha(DialogsBgRect,  0, 0.5f);
			LeanTween.move(PauseDlgRect, new Vector2(w,PauseDlgRect.rect.y), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(param => OnAnimEnd((GameStates)param)).setOnCompleteParam(GameStates.RUNNING);			
		}
	}
	
	/// <summary>
	/// RUNNING only changes the state. PAUSED leaves the state as it is, so the game-over screen
	/// stays OVER, but it freezes time and sets ShowAds. Any other value is ignored.
	/// </summary>
	public void OnAnimEnd(GameStates state)
	{
		switch(state)
		{
			case GameStates.RUNNING:
				GameState = state;
				break;
			case GameStates.PAUSED:
				Time.timeScale = 0;
				if(!ShowAds)
					ShowAds = true;
				break;
		}
		
	}
	/// <summary>
	/// The label is 0.5w wide and 0.1w high, centred on the screen: x = 0.25w and y = 0.5h - 0.05w.
	/// </summary>
	public void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0,0,w,h), LoadingTex);
		MainGUI.fontSize = GameControl.GetFontSize(10);
	    MainGUI.normal.textColor = Color.white;
        MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0.5f*w-0.5f*w*0.5f,0.5f*h-0.1f*w*0.5f,0.5f*w,0.1f*w),"Loading...", MainGUI);
	}
	/// <summary>
	/// Adds this run's coins to the stored total and saves; for example, a stored 300 plus 45 this
	/// run gives 345.
	/// </summary>
	public void SaveCoins()
	{
		int CurCoins = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
		PlayerPrefs.SetInt(GameControl.COINS_KEY, CurCoins);
		PlayerPrefs.Save();
	}
	
	
	public void ShowHUD()
	{
		bool isBoosted = GameControl.isBoosted;
		MainGUI.fontSize = GameControl.GetFontSize(20);
		MainGUI.fontStyle = FontStyle.Italic;
		MainGUI.alignment = TextAnchor.MiddleCenter;
		GUI.DrawTexture(new Rect(Screen.width*0f,Screen.height*0.001f,0.4f*w,0.1f*h),HudBg1);
		GUI.DrawTexture(new Rect(Screen.width*0f,Screen.height*0.087f,0.4f*w,0.1f*h),HudBg2);
		GUI.Label(new Rect(Screen.width *0.17f,Screen.height*0.005f,0.22f*w,0.1f*h), "  "+GameControl.score, MainGUI);
		GUI.Label(new Rect(Screen.width *0.19f,Screen.height*0.085f,0.2f*w,0.1f*h), "  "+GameControl.coins, MainGUI);
		
		if(GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.1f,0.08f*w,0.08f*w), "", PauseBtnStyle))
		{
            _Ads.ShowAd("video");
			AudioListener.pause = true;
			StartAnimation = true;
			GameState = GameStates.PAUSED;
			LeanTween.alpha(DialogsBgRect,  0, 0.5f);
			isPauseAds = true;
		}
		
		// The health bar is 0.4w * (1 - total_collision / maxCollision) wide. Once that width
		// reaches 0 or less, total_collision is pinned to maxCollision. Example: w 1280, max 100
		// and 30 collisions give 512 - 153.6 = 358.4.
		if((0.4f*Screen.width- (((0.4f*Screen.width)*PlayerCar_Script.total_collision) / PlayerCar_Script.maxCollision)) <= 0 )
		{
			PlayerCar_Script.total_collision = PlayerCar_Script.maxCollision;
		}

		   GUI.Box(new Rect(0.218f*Screen.width,0.89f*Screen.height,0.45f*Screen.width,0.091f*Screen.height),"", health_bg);
		   // The bar switches to the low-health style once total_collision goes above 70, an
		   // absolute count rather than a share of maxCollision.
		   if(PlayerCar_Script.total_collision <= 70)
		    GUI.Box(new Rect(0.26f*Screen.width,0.9f*Screen.height,0.4f*Screen.width-((0.4f*Screen.width*PlayerCar_Script.total_collision)/PlayerCar_Script.maxCollision),0.07f*Screen.height),"", health_color);
		    else
			GUI.Box(new Rect(0.26f*Screen.width,0.9f*Screen.height,0.4f*Screen.width-((0.4f*Screen.width*PlayerCar_Script.total_collision)/PlayerCar_Script.maxCollision),0.07f*Screen.height),"", health_low_color);

		   if(isBoosted)
			GUI.DrawTexture(BoostBtnRect, BoostBtnSelectedTex);
		   else GUI.DrawTexture(BoostBtnRect, BoostBtnTex);		   
		   
		   // Gauge bands by remaining seconds: 75 and up, 50 to 75, 25 to 50, and 0 to 25. Below
		   // 0, fuel has run out, which sets crash1 and the shared crash flag. This check lives in
		   // OnGUI, so it runs only while the HUD is shown.
		   if(myTimer >=75 )
		   GUI.Box(new Rect(0.813f*Screen.width ,0.745f*Screen.height,0.12f*Screen.width,0.18f*Screen.height),"", tank100);
		   else if((myTimer >= 50) && (myTimer < 75) )
		   GUI.Box(new Rect(0.813f*Screen.width ,0.745f*Screen.height,0.12f*Screen.width,0.18f*Screen.height),"", tank90);
		   else if((myTimer >= 25) && (myTimer < 50) )
		   GUI.Box(new Rect(0.813f*Screen.width ,0.745f*Screen.height,0.12f*Screen.width,0.18f*Screen.height),"", tank80);
           else  if((myTimer < 25) && (myTimer >= 0))
		   GUI.Box(new Rect(0.813f*Screen.width ,0.745f*Screen.height,0.12f*Screen.width,0.18f*Screen.height),"", tank70);
		   else{
			
			crash1 = true;
			GameControl.GetInstance().isCrashed = true;
		   }

		    // The speedometer is a fixed 200x200-pixel group; its pivot, 99.5, is the centre of
		    // that square.
		    GUI.BeginGroup(new Rect(0.01f* w, 0.65f* h, 200, 200));
		   Rect OuterRect = new Rect(0,0,200,200);
		   GUI.DrawTexture(OuterRect, SpeedOMeter);
		   
		   Rect NeedleRect = new Rect(94,25,12,80);
		   Vector2 pivot = new Vector2(99.5f,99.5f);
		   // Needle angle is speed * 0.78 - 140 degrees: 0 gives -140 and 180 gives about 0.4,
		   // close to upright.
		   GUIUtility.RotateAroundPivot(currentSpeed*0.78f-140,pivot);
		   Matrix4x4 oldMatrix = GUI.matrix;
		   GUI.DrawTexture(NeedleRect, SpeedMeterNeedle);
		   GUI.matrix = oldMatrix;
		   GUI.EndGroup();
	}

	/// <summary>
	/// Asks the leaderboard service for the single best score as XML, then caches that player's
	/// name and score in PlayerPrefs.
	/// </summary>
	public IEnumerator GetBestScore ()
	{
		string url = "https://api.scoreoid.com/v1/getBestScores";
	    WWWForm form = new WWWForm();
	    form.AddField("api_key", "YOUR_SCOREOID_API_KEY");
	    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
	    form.AddField("response", "xml");
	    form.AddField("order_by", "score");
	    form.AddField("limit", "1");

	    WWW www = new WWW(url, form);

		yield return www;

		// On a network error nothing is stored, and the cached values from an earlier run remain.
		if (www.error == null) {

			Debug.Log("request completed!: " + www.text);
			XmlDocument xml = new XmlDocument();
			// With no resolver, external DTDs and entities in the response are not fetched while
			// it is parsed.
			xml.XmlResolver = null;
			xml.LoadXml (www.text);
			
			// The request asks for limit 1, so the first player and score elements are the top
			// entry, whose score is an integer. An error or an empty list leaves the cached top
			// score as it was.
			XmlNodeList players = xml.GetElementsByTagName ("player"), scores = xml.GetElementsByTagName ("score");
			if (players.Count > 0 && scores.Count > 0) {
				string game_player = players [0].Attributes.GetNamedItem ("username").Value;
				int game_bestscore = Int32.Parse (scores [0].Attributes.GetNamedItem ("score").Value);

				PlayerPrefs.SetString (GameControl.GAME_BESTSCORED_PLAYER_KEY, game_player);
				PlayerPrefs.SetInt (GameControl.GAME_BESTSCORE_KEY, game_bestscore);
				PlayerPrefs.Save ();
			}
		}
	}

	/// <summary>
	/// Returns true whenever the local network address is anything other than 0.0.0.0.
	/// </summary>
	public bool CheckInternet()
	{
		if(Network.player.ipAddress.ToString() != "0.0.0.0") return true;
		else return false;
	}

	/// <summary>
	/// Adds 25 seconds with no upper limit; for example, 40 becomes 65, which moves the gauge to
	/// the 50 to 75 band, and 90 becomes 115.
	/// </summary>
	public void Refuel() {
		myTimer +=25;
	}
	
   /// <summary>
   /// If the first error element holds the exact duplicate-username text, the name dialog is
   /// flagged with a retry message and other error texts are ignored. With no error element, the
   /// name and an exists flag are saved and MainDialog is set.
   /// </summary>
   public virtual void CreatePlayer(string PName) {
            XmlDocument xmlDoc = new XmlDocument();
    		XmlNodeList errorList = xmlDoc.GetElementsByTagName("error");
			if(errorList.Count >0)
			{
                string error_text = errorList[0].InnerText;
                if (error_text.Equals("A player with that username already exists")) {
                    ShowDialog = true;
                    lblString = PName + " already exists enter another name.";
                }
			}
			else{
				PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PName);
                PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);
                PlayerPrefs.Save();
                MainDialog = true;
			}
	}

	public virtual void SendScore(string PName) {
				  Debug.Log("Sending Score");
                    WWWForm form = new WWWForm();
                    form.AddField("game_id", "YOUR_SCOREOID_GAME_ID");
                    form.AddField("response", "xml");
                    form.AddField("username", PName);
                    form.AddField("score", GameControl.score);
    }

	public virtual void GetPlayer() {
         WWWForm form = new WWWForm();
         form.AddField("username", "DefaultPlayer");
    }
}
