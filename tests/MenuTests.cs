using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void SplashShowsItsArtThenLoadsTheRaceMenu () {
		Play.Scene("Splash");
		Play.Frames(1);
		Assert.True(Play.Shows("SplashArt"));
		Play.Frames(2);
		Assert.Equal("WorldSelectionScene", Play.Scene());
	}

	[Fact]
	public void MainMenuPlayHelpSoundAndExitDialog () {
		Play.Scene("MainMenu");
		Play.Frames(1);
		Play.Click("help_btn");
		Play.Frames(1);
		Assert.True(Play.Shows("help_final"));
		Play.Click("btnPlay");
		Assert.Equal("MainMenu", Play.Scene());
		Play.Click("ok_button");
		Play.Frames(1);
		Assert.False(Play.Shows("help_final"));

		Play.Click("btnSound");
		Play.Frames(2);
		Assert.False(GameControl.GetInstance().VolumeOn);
		Assert.True(AudioListener.pause);
		Assert.True(Play.Shows("btnSoundPressed"));
		Play.Click("btnSoundPressed");
		Play.Frames(2);
		Assert.True(GameControl.GetInstance().VolumeOn);
		Assert.False(AudioListener.pause);

		Play.Key(KeyCode.Escape);
		Assert.True(Play.Shows("exit-bg"));
		Play.Click("exit-cancel-off");
		Play.Frames(1);
		Assert.False(Play.Shows("exit-bg"));
		Play.Key(KeyCode.Escape);
		Play.Click("exit-yes-off");
		Assert.True(Engine.quit);

		Play.Scene("MainMenu");
		Play.Frames(1);
		Play.Click("btnPlay");
		Assert.True(Play.Shows("LoadingBg"));
		Assert.Equal("WorldSelectionScene", Play.Scene());
	}

	[Fact]
	public void RaceMenuModesStoreLinkSoundAndQuitDialog () {
		Play.Scene("WorldSelectionScene");
		Play.Frames(1);
		Assert.True(Play.Shows("title"));
		Play.Click("moreGames");
		Assert.Contains(Engine.log, l => l.StartsWith("url: https://play.google.com/store/apps/developer"));
		Play.Click("soundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
		Assert.False(Play.Obj("bike").audio.isPlaying);

		Play.Click("play");
		Play.Frames(1);
		Assert.True(Play.Shows("RaceMenu"));
		Play.Key(KeyCode.Escape);
		Play.Frames(1);
		Assert.False(Play.Shows("RaceMenu"));
		Assert.True(Play.Shows("title"));

		Play.Key(KeyCode.Escape);
		Assert.True(Play.Shows("OverMenu"));
		Play.Click("play");
		Assert.False(Play.Shows("RaceMenu"));
		Play.Click("NoBtn");
		Play.Frames(1);
		Assert.False(Play.Shows("OverMenu"));
		Play.Key(KeyCode.Escape);
		Play.Click("YesBtn");
		Assert.True(Engine.quit);

		Play.Scene("WorldSelectionScene");
		Play.Frames(1);
		Play.Click("play");
		Play.Click("knockout");
		Assert.Equal("Track1Scene", Play.Scene());
		Assert.Equal(1, PlayerPrefs.GetInt("Knockout"));
		Assert.Equal(1, PlayerPrefs.GetInt("KnockOutLevel"));
	}

	[Fact]
	public void SingleRaceLevelsUnlockByProgressAndBeatTheTimeGoesStraightToTheTrack () {
		Play.Scene("WorldSelectionScene");
		Play.Frames(1);
		Play.Click("play");
		Play.Click("singleRace");
		Play.Click("world1");
		Play.Frames(1);
		Assert.True(Play.Shows("level 2locked"));
		Play.Click("level 2locked");
		Play.Frames(1);
		Assert.Equal("WorldSelectionScene", Play.Scene());
		Play.Key(KeyCode.Escape);
		Assert.True(Play.Shows("WorldMenu"));
		Play.Click("world1");
		Play.Click("level1");
		Assert.Equal("Track1Scene", Play.Scene());
		Assert.Equal(1, PlayerPrefs.GetInt("World"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Selected"));
		Assert.Equal(0, PlayerPrefs.GetInt("Knockout"));

		Play.Scene("WorldSelectionScene", ("Level2", 3));
		Play.Frames(1);
		Play.Click("play");
		Play.Click("singleRace");
		Play.Click("world2");
		Play.Frames(1);
		Play.Click("level3");
		Assert.Equal("Track2Scene", Play.Scene());
		Assert.Equal(3, PlayerPrefs.GetInt("Level2Selected"));

		Play.Scene("WorldSelectionScene");
		Play.Frames(1);
		Play.Click("play");
		Play.Click("beatTime");
		Play.Click("world3");
		Assert.Equal("Track3Scene", Play.Scene());
		Assert.Equal(2, PlayerPrefs.GetInt("Knockout"));
	}
}
