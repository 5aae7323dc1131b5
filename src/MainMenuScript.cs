/*
 * Draws the start menu with Unity's immediate-mode GUI: a play button that loads scene index 1, a
 * help button that shows a full-screen help image, and a button that toggles sound. Start loads
 * the button textures from Resources and computes layout rectangles from the screen size once.
 * OnGUI redraws the menu on each GUI event and layers the exit dialog, the loading screen or the
 * help screen over it. MapMenu pushes the sound flag into GameControl's VolumeOn, and Update turns
 * that setting into AudioListener.pause each frame.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuScript : MonoBehaviour {
   /// <summary>
   /// Screen size captured once in Start. Every layout rectangle and the loading screen are scaled
   /// from these values, so a later resolution change does not move them.
   /// </summary>
   private int w;
   private int h;
   public Texture BackgroundTexture;
   Texture HelpTexture;
   Texture AboutTex;
   Texture LoadingTex;
   public static bool isMenuAds=true;
   
   bool showAbout;
   
   public Texture HelpButtonTexture;
   public GUIStyle HelpButtonStyle;
   
   public Texture OkButtonTexture;
   public GUIStyle OkButtonStyle;
   
    
   //Theme
    
    public GUIStyle MainGUI;
    public GUIStyle AboutMoreAppsStyle;
    public GUIStyle BackButtonStyle;
    public GUIStyle PlayBtnStyle;
    public GUIStyle RateBtnStyle;
    public GUIStyle MoreAppsStyle;
    public GUIStyle SoundBtnStyle;
    
    bool firstStart = true;
    bool isLoading;
    
    LTRect AboutWindowRect;
    /// <summary>
    /// Area for the button group, placed 6% across and 40% down. Its width and height are both half
    /// the screen width, so the group is square: on a 1280x720 screen it is 640x640 starting at
    /// (76.8, 288).
    /// </summary>
    LTRect LevelButton;
    LTRect SoundBtnRect;
    LTRect TileRect;
    /// <summary>
    /// PlayBtnRect, HelpBtnRect and RateBtnRect are rebuilt on every MapMenu call from the group's
    /// size, so they are relative to the group, not the screen.
    /// </summary>
    LTRect PlayBtnRect, AboutBtnRect, RateBtnRect, MoreAppsBtnRect, HelpBtnRect, ExitBtnRect;
    
    Texture SoundOn;
    Texture SoundOff;

	/// <summary>
	/// Holds the sound setting; MapMenu copies it into GameControl's VolumeOn on every pass.
	/// </summary>
	public bool sound = true;
	/// <summary>
	/// Set by Escape. While true, the exit dialog is shown and the menu buttons beneath it are
	/// disabled.
	/// </summary>
	public bool backKeyPressed = false;
    
    public GUIStyle exit_bg;
    public GUIStyle exit_no;
    public GUIStyle exit_yes;
    
    public float rotationangle=0;

    /// <summary>
    /// True while the help screen is up. It stops Escape from opening the exit dialog and disables
    /// the menu buttons.
    /// </summary>
    public bool help;
    
    
	 public virtual void  Start ()
	{
         print("Ad is running");
        Time.timeScale = 1;
        help = false;
        backKeyPressed = false;
        w = Screen.width;
        h = Screen.height;
		sound = true;
        AboutTex = Resources.Load("aboutus") as Texture ;
        LoadingTex = Resources.Load("LoadingBg") as Texture ;
        SoundOn = Resources.Load("btnSound") as Texture ;
        SoundOff = Resources.Load("btnSoundPressed") as Texture;

        //Theme
        
        AboutMoreAppsStyle.normal.background = Resources.Load("moreApps") as Texture2D;
        AboutMoreAppsStyle.hover.background = Resources.Load("moreAppsPressed") as Texture2D;
        AboutMoreAppsStyle.active.background = Resources.Load("moreAppsPressed") as Texture2D;
        BackButtonStyle.normal.background = Resources.Load("BackOff") as Texture2D;
        BackButtonStyle.hover.background = Resources.Load("BackOn") as Texture2D;
        BackButtonStyle.active.background = Resources.Load("BackOn") as Texture2D;

		HelpButtonStyle.normal.background = Resources.Load("help_btn") as Texture2D;
		HelpButtonStyle.hover.background = Resources.Load("help_btn_hov") as Texture2D;
		HelpButtonStyle.active.background = Resources.Load("help_btn_hov") as Texture2D;
		
		OkButtonStyle.normal.background = Resources.Load("ok_button") as Texture2D;
		OkButtonStyle.hover.background = Resources.Load("ok_button_hov") as Texture2D;
		OkButtonStyle.active.background = Resources.Load("ok_button_hov") as Texture2D;
        
        PlayBtnStyle.normal.background = Resources.Load("btnPlay") as Texture2D;
        PlayBtnStyle.hover.background = Resources.Load("btnPlayPressed") as Texture2D;
        PlayBtnStyle.active.background = Resources.Load("btnPlayPressed") as Texture2D;
        
        RateBtnStyle.normal.background = Resources.Load("btnRate") as Texture2D;
        RateBtnStyle.hover.background = Resources.Load("btnRatePressed") as Texture2D;
        RateBtnStyle.active.background = Resources.Load("btnRatePressed") as Texture2D;
        
        MoreAppsStyle.normal.background = Resources.Load("moregames_btn") as Texture2D;
        MoreAppsStyle.hover.background = Resources.Load("moregames_hov_btn") as Texture2D;
        MoreAppsStyle.active.background = Resources.Load("moregames_hov_btn") as Texture2D;
        
        // Only the normal state is set here; MapMenu swaps this background between SoundOn and
        // SoundOff on every pass.
        SoundBtnStyle.normal.background = Resources.Load("btnSound") as Texture2D;
        
        HelpTexture = Resources.Load("help_final")as Texture2D;
        AboutWindowRect = new LTRect(0, 0, w, h);
        LevelButton = new LTRect(0.06f * w, 0.4f * h, 0.5f * w, 0.5f * w);
        
        SoundBtnRect = new LTRect(0.9f * w, 0.03f * h , 0.06f * w, 0.05f * w);
        TileRect = new LTRect(-0.04f * w, -0.04f * h, 0.9f * w, 0.6f * h);
        AboutBtnRect = new LTRect(0.01f * w, h - 0.07f * w, 0.06f * w , 0.06f * w);
        

        //exit theme
        exit_bg.normal.background = Resources.Load("exit-bg") as Texture2D;
        exit_no.normal.background = Resources.Load("exit-cancel-off") as Texture2D;
        exit_no.active.background = Resources.Load("exit-cancel-on") as Texture2D;
        exit_yes.normal.background = Resources.Load("exit-yes-off") as Texture2D;
        exit_yes.active.background = Resources.Load("exit-yes-on") as Texture2D;

    }
    
    
    public virtual void  OnGUI (){
        
        // The menu's buttons take no click while the exit dialog or the help screen lies over them.
        GUI.enabled = !help && !backKeyPressed;
        MapMenu();
        GUI.enabled = true;
        

		// Escape is read only while help is hidden, so pressing it on the help screen does
		// nothing. Once set, the flag stays until the No button clears it.
		if (!help)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
				backKeyPressed = true;

			if (backKeyPressed)
			{
				GUI.Label(new Rect(0 * w, 0 * h, 1.0f * w, 1.0f * h), string.Empty, exit_bg);
				if (GUI.Button(new Rect(0.16f * w, 0.86f * h, 0.25f * w, 0.125f * h), string.Empty, exit_yes))
				{
					Application.Quit();
				}
				if (GUI.Button(new Rect(0.6f * w, 0.86f * h, 0.25f * w, 0.125f * h), string.Empty, exit_no))
				{
					backKeyPressed = false;
				}
				// Returning here skips the loading and help layers while the exit dialog is shown.
				return;
			}
		}
        if (isLoading)
        {
            // Update runs before OnGUI in a frame and may unpause the listener, so this line
            // pauses it again on each GUI pass while loading.
            AudioListener.pause = true;
            ShowLoading();
        }
        if (help)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), HelpTexture);
            // The OK image is drawn under a button with the same rectangle; the button's style
            // supplies the hover and active images.
            GUI.DrawTexture(new Rect(Screen.width * 0.40f, Screen.height * 0.87f, Screen.width * 0.15f, Screen.width * 0.08f), OkButtonTexture);
            if ( GUI.Button (new Rect (Screen.width*0.40f,Screen.height*0.87f,Screen.width*0.15f,Screen.width*0.08f), "",OkButtonStyle))
            {
                help = false;
            }
        }
       
    }
    
    public virtual void  Update (){
        // Copies VolumeOn, which MapMenu writes from the sound flag, into the global audio pause.
        if (GameControl.GetInstance().VolumeOn == false)
            AudioListener.pause = true;
        else
            AudioListener.pause = false;
    }
    
    public virtual void  MapMenu (){
        float w,h ;
        // Sets the GUI colour's alpha to 1 so the menu is drawn at full opacity.
        float opacity = 1;
        Color opacitycolor = GUI.color;
        opacitycolor.a=opacity;
        GUI.color = opacitycolor;


        
        GUI.BeginGroup(LevelButton.rect);
        
        // These locals hide the screen-size fields and hold the group's size. With a 640x640
        // group, play sits at (160, 0), the sound toggle at y 105.6 and help at y 211.2, each
        // 320x96.
        w = LevelButton.rect.width;
        h = LevelButton.rect.height;
        PlayBtnRect = new LTRect(0.25f * w, 0f, 0.5f * w, 0.15f * h);
        HelpBtnRect = new LTRect(0.25f * w, 0.33f * h, 0.5f * w, 0.15f * h);
        RateBtnRect = new LTRect(0.25f * w, 0.165f * h, 0.5f * w, 0.15f * h);
        
        
        //play button
        if (GUI.Button(PlayBtnRect.rect, "", PlayBtnStyle)){
            isLoading = true;
			// Loads scene index 1 in the build settings. isLoading is set first so the loading
			// screen covers the menu.
			Application.LoadLevel(1);
        }
        //help btn
        if (GUI.Button(HelpBtnRect.rect, "", HelpButtonStyle)){
         help = true  ;
        }
        // VolumeOn is overwritten from sound on every pass, so any change made to it elsewhere
        // lasts only until the menu redraws.
        if (sound)
        {
            SoundBtnStyle.normal.background = SoundOn as Texture2D;
            GameControl.GetInstance().VolumeOn = true;

        }
        else
        {
            SoundBtnStyle.normal.background = SoundOff as Texture2D;
            GameControl.GetInstance().VolumeOn = false;
        }

        // The button in RateBtnRect is drawn with SoundBtnStyle and flips the sound flag. The new
        // value reaches VolumeOn and the button image on the next pass.
        if (GUI.Button(RateBtnRect.rect, "", SoundBtnStyle))
		{
			if (sound)
				sound = false;
			else
				sound = true;
		}
        
        GUI.EndGroup();
        
    }
   
    public virtual void  loadDisplayAd (){
    }

    public virtual void  ShowLoading (){
        GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
        MainGUI.fontSize = GameControl.GetFontSize(10);
        MainGUI.normal.textColor = Color.white;
        MainGUI.alignment = TextAnchor.MiddleCenter;
        // The label is half the screen wide and a tenth of the width tall, offset by half its size
        // from the centre. On 1280x720 it spans x 320 to 960 and y 296 to 424.
        GUI.Label(new Rect(0.5f * w - 0.5f * w * 0.5f, 0.5f * h - 0.1f * w * 0.5f, 0.5f * w, 0.1f * w), "Loading...", MainGUI);
       
    }
}
