/*
 * Runs a menu with four screens (main, race mode, world and level), each drawn by OnGUI when its
 * static flag is set. Buttons move forward through the screens, and Escape in Update steps back
 * one screen at a time. The race mode choice is stored in PlayerPrefs under Knockout, and the
 * world screen reads it back to decide whether to open level selection or load a track. Per-world
 * progress keys such as Level2 lock or unlock levels 2 and 3. The SoundOff preference controls the
 * bike's audio source and the sound button image.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class MainSceenScript : MonoBehaviour
{
	/// <summary>
	/// The four static flags select the screen. Because they are static, they outlive scene loads,
	/// so Awake resets them to the main screen.
	/// </summary>
	[NonSerialized]
	public static bool mainSceen = true;
	[NonSerialized]
	public static bool world;
	[NonSerialized]
	public static bool level;
	[NonSerialized]
	public static bool raceMode;
	/// <summary>
	/// Mirrors the saved SoundOff preference; true means the bike's audio plays.
	/// </summary>
	public bool soundBool = true;
	public GameObject bike;
	public GUIStyle play;
	public GUIStyle sound;
	public GUIStyle moreGames;
	public GUIStyle knockout;
	public GUIStyle singleRace;
	public GUIStyle beatTime;
	public GUIStyle speedCap;
	public GUIStyle world1;
	public GUIStyle world2;
	public GUIStyle world3;
	public GUIStyle level1;
	public GUIStyle level2;
	public GUIStyle level3;
	public GUIStyle levelMenu;
	public GUIStyle WorldMenu;
	public GUIStyle RaceMenu;
	public GUIStyle OverMenu;
	public GUIStyle YesBtn;
	public GUIStyle NoBtn;
	public Texture2D loading;
	/// <summary>
	/// Set after a scene load is requested; while true, the loading image is shown in the lower
	/// right.
	/// </summary>
	public bool loadingBool;
	/// <summary>
	/// Toggled by Escape on the main screen. While true, the other menus' buttons are disabled.
	/// </summary>
	public bool QuitMenu;
	public Texture2D Title;
	public int levelNo;
	/// <summary>
	/// Set by the world buttons. It selects which LevelN progress key and TrackNScene scene are
	/// used.
	/// </summary>
	public int worldNo;
	public bool isMenuAds = true;
	public virtual void  Start ()
	{
		loadingBool = false;
		// GetInt yields 0 for a missing key, so a first run seeds each world's progress to 1. That
		// unlocks only level 1: level 2 needs a value above 1 and level 3 a value above 2.
		if (PlayerPrefs.GetInt("Level1") <= 0)
		{
			PlayerPrefs.SetInt("Level1", 1);
		}
		if (PlayerPrefs.GetInt("Level2") <= 0)
		{
			PlayerPrefs.SetInt("Level2", 1);
		}
		if (PlayerPrefs.GetInt("Level3") <= 0)
		{
			PlayerPrefs.SetInt("Level3", 1);
		}
		Title = (Texture2D) Resources.Load("title");
		if (isMenuAds)
		{
			loadDisplayAd();
			isMenuAds = false;
		}
	}
	
	public virtual void  Awake ()
	{
		world = false;
		level = false;
		mainSceen = true;
		raceMode = false;
		// A missing key reads as 0, so sound starts on until the player turns it off.
		if (PlayerPrefs.GetInt("SoundOff") == 0)
		{
			soundBool = true;
			sound.normal.background = (Texture2D) Resources.Load("soundOn");
			bike.audio.Play();
		}
		else
		{
			soundBool = false;
			bike.audio.Pause();
			sound.normal.background = (Texture2D) Resources.Load("soundOff");
		}
	}
	
	public virtual void  Update ()
	{
		// Order matters here. Each check comes before the check that would see the flag it sets,
		// so one press moves back exactly one screen. For example, on the level screen, world is
		// set only after the world check has already run.
		if (Input.GetKeyDown(KeyCode.Escape) && mainSceen)
		{
			// Only the main screen opens the quit dialog. Escape from race mode reaches main after
			// this check has run, so the same press does not also open the dialog.
			QuitMenu = !QuitMenu;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && raceMode)
		{
			mainSceen = true;
			raceMode = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && world)
		{
			raceMode = true;
			world = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && level)
		{
			level = false;
			world = true;
		}
		// Refreshed every frame for the current world: a progress value of 2 shows level 2
		// unlocked and level 3 locked. Before any world is picked, worldNo is 0 and the key read
		// is Level0.
		if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Level", worldNo)) <= 1)
		{
			level2.normal.background = (Texture2D) Resources.Load("level 2locked");
		}
		else
		{
			level2.normal.background = (Texture2D) Resources.Load("level2");
		}
		if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Level", worldNo)) <= 2)
		{
			level3.normal.background = (Texture2D) Resources.Load("level-3-lock");
		}
		else
		{
			level3.normal.background = (Texture2D) Resources.Load("level3");
		}
	}
	
	public virtual void  OnGUI ()
	{
		// The menus' buttons take no click while the quit dialog lies over them.
		GUI.enabled = !QuitMenu;
		if (loadingBool)
		{
			GUI.DrawTexture(new Rect((Screen.width - Screen.width * 0.25f), (Screen.height * 0.9f), (Screen.width * 0.2f), (Screen.height * 0.05f)), loading);
		}
		if (mainSceen)
		{
			GUI.DrawTexture(new Rect(((Screen.width * 0.5f) - Screen.width * 0.4f), (Screen.height * 0.015f), (Screen.width * 0.8f), (Screen.height * 0.25f)), Title);
			// Play moves to the race mode screen by clearing the other screen flags.
			if (GUI.Button(new Rect(0, (Screen.height * 0.6f - Screen.height * 0.05f), (Screen.width * 0.3f), (Screen.height * 0.15f)), string.Empty, play))
			{
				world = false;
				level = false;
				mainSceen = false;
				raceMode = true;
			}
			if (GUI.Button(new Rect(0, (Screen.height * 0.75f - Screen.height * 0.05f), (Screen.width * 0.25f), (Screen.height * 0.15f)), string.Empty, moreGames))
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			// The choice is saved to SoundOff (1 for off, 0 for on), which Awake reads on the next
			// load.
			if (GUI.Button(new Rect(0, (Screen.height * 0.9f - Screen.height * 0.05f), (Screen.width * 0.2f), (Screen.height * 0.15f)), string.Empty, sound))
			{
				if (soundBool)
				{
					soundBool = false;
					bike.audio.Pause();
					sound.normal.background = (Texture2D) Resources.Load("soundOff");
					PlayerPrefs.SetInt("SoundOff", 1);
				}
				else
				{
					soundBool = true;
					bike.audio.Play();
					sound.normal.background = (Texture2D) Resources.Load("soundOn");
					PlayerPrefs.SetInt("SoundOff", 0);
				}
			}
		}
		if (raceMode)
		{
			GUI.Box(new Rect(((0.5f * Screen.width) - Screen.width * 0.425f), ((0.5f * Screen.height) - Screen.height * 0.4f), (Screen.width * 0.85f), (Screen.height * 0.8f)), string.Empty, RaceMenu);
			// Knockout starts at once on the first track, skipping the world and level screens.
			if (GUI.Button(new Rect((Screen.width * 0.75f - Screen.width * 0.125f), (Screen.height * 0.6f - Screen.height * 0.125f), (Screen.width * 0.25f), (Screen.height * 0.25f)), string.Empty, knockout))
			{
				PlayerPrefs.SetInt("KnockOutLevel", 1);
				PlayerPrefs.SetInt("Knockout", 1);
				Application.LoadLevel("Track1Scene");
				loadingBool = true;
			}
			// Single race stores mode 0 and beat time stores mode 2. Both go on to the world
			// screen, which reads Knockout back from PlayerPrefs.
			if (GUI.Button(new Rect((Screen.width * 0.25f - Screen.width * 0.125f), (Screen.height * 0.6f - Screen.height * 0.125f), (Screen.width * 0.25f), (Screen.height * 0.25f)), string.Empty, singleRace))
			{
				world = true;
				level = false;
				mainSceen = false;
				raceMode = false;
				PlayerPrefs.SetInt("KnockOutLevel", 0);
				PlayerPrefs.SetInt("Knockout", 0);
			}
			if (GUI.Button(new Rect((Screen.width * 0.5f - Screen.width * 0.125f), (Screen.height * 0.6f - Screen.height * 0.125f), (Screen.width * 0.25f), (Screen.height * 0.25f)), string.Empty, beatTime))
			{
				world = true;
				level = false;
				mainSceen = false;
				raceMode = false;
				PlayerPrefs.SetInt("KnockOutLevel", 0);
				PlayerPrefs.SetInt("Knockout", 2);
			}
		}
		if (world)
		{
			GUI.Box(new Rect(((0.5f * Screen.width) - Screen.width * 0.425f), ((0.5f * Screen.height) - Screen.height * 0.4f), (Screen.width * 0.85f), (Screen.height * 0.8f)), string.Empty, WorldMenu);
			// Buttons 0.3 of the width wide are centred at 25%, 50% and 75% across. On a 1280-wide
			// screen they start at x 128, 448 and 768.
			if (GUI.Button(new Rect((Screen.width * 0.25f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, world1))
			{
				worldNo = 1;
				// Mode 0 goes on to level selection. Any other stored mode loads the world's track
				// straight away, for example Track2Scene for world 2.
				if (PlayerPrefs.GetInt("Knockout") == 0)
				{
					world = false;
					level = true;
				}
				else
				{
					Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
					loadingBool = true;
				}
			}
			if (GUI.Button(new Rect((Screen.width * 0.5f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, world2))
			{
				worldNo = 2;
				if (PlayerPrefs.GetInt("Knockout") == 0)
				{
					world = false;
					level = true;
				}
				else
				{
					Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
					loadingBool = true;
				}
			}
			if (GUI.Button(new Rect((Screen.width * 0.75f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, world3))
			{
				worldNo = 3;
				if (PlayerPrefs.GetInt("Knockout") == 0)
				{
					world = false;
					level = true;
				}
				else
				{
					Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
					loadingBool = true;
				}
			}
		}
		if (level)
		{
			GUI.Box(new Rect(((0.5f * Screen.width) - Screen.width * 0.425f), ((0.5f * Screen.height) - Screen.height * 0.4f), (Screen.width * 0.85f), (Screen.height * 0.8f)), string.Empty, levelMenu);
			if (GUI.Button(new Rect((Screen.width * 0.25f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, level1))
			{
				levelNo = 1;
				// World and a key such as Level2Selected are written before the track scene is
				// loaded.
				PlayerPrefs.SetInt("World", worldNo);
				PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", worldNo), "Selected"), levelNo);
				Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
				loadingBool = true;
			}
			if (GUI.Button(new Rect((Screen.width * 0.5f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, level2))
			{
				levelNo = 2;
				// A locked level ignores the click; nothing is saved or loaded.
				if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Level", worldNo)) > 1)
				{
					PlayerPrefs.SetInt("World", worldNo);
					PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", worldNo), "Selected"), levelNo);
					Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
					loadingBool = true;
				}
			}
			if (GUI.Button(new Rect((Screen.width * 0.75f - Screen.width * 0.15f), (Screen.height * 0.6f - Screen.height * 0.15f), (Screen.width * 0.3f), (Screen.height * 0.3f)), string.Empty, level3))
			{
				levelNo = 3;
				if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("Level", worldNo)) > 2)
				{
					PlayerPrefs.SetInt("World", worldNo);
					PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level", worldNo), "Selected"), levelNo);
					Application.LoadLevel(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Track", worldNo), "Scene"));
					loadingBool = true;
				}
			}
		}
		// Re-enabled so the quit dialog's own buttons take clicks.
		GUI.enabled = true;
		if (QuitMenu)
		{
			// Screen.width / 3 is integer division. On a 1280x720 screen the box starts at (214,
			// 120) and is about 853x480.
			GUI.Box(new Rect(((0.5f * Screen.width) - Screen.width / 3), ((0.5f * Screen.height) - Screen.height / 3), (Screen.width / 1.5f), (Screen.height / 1.5f)), string.Empty, OverMenu);
			if (GUI.Button(new Rect((Screen.width * 0.35f - Screen.width * 0.075f), (Screen.height * 0.55f), (Screen.width * 0.15f), (Screen.height * 0.09f)), string.Empty, YesBtn))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect((Screen.width * 0.65f - Screen.width * 0.075f), (Screen.height * 0.55f), (Screen.width * 0.15f), (Screen.height * 0.09f)), string.Empty, NoBtn))
			{
				QuitMenu = false;
			}
		}
	}
	
	public virtual void loadDisplayAd ()
	{
	}
}
