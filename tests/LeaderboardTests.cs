using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LeaderboardTests {

	static int FreePort () {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static void RunUntilDone () {
		for (int i = 0; i < 200 && !Engine.log.Exists(l => l.StartsWith("log: request completed")); i++) {
			System.Threading.Thread.Sleep(20);
			Play.Frames(1);
		}
	}

	[Fact]
	public void TopScoreIsFetchedIntoPrefsAndKeptWhenTheServerIsDown () {
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, new[] { "ann 900", "bob 1200", "cy 300" });
		int port = FreePort();
		HttpListener server = Leaderboard.Start(port, file);
		try {
			Play.Scene("Highway", "http://127.0.0.1:" + port);
			RunUntilDone();
			Assert.Equal("bob", PlayerPrefs.GetString(GameControl.GAME_BESTSCORED_PLAYER_KEY));
			Assert.Equal(1200, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
			Play.Obj("GameGUI").GetComponent<GameGUI>().CreatePlayer("cy");
			Assert.Equal("cy", PlayerPrefs.GetString(GameControl.PLAYER_NAME_KEY));
		} finally {
			server.Close();
			File.Delete(file);
		}

		Play.Scene("Highway", "http://127.0.0.1:" + port, ("game_bestscore", 700));
		for (int i = 0; i < 50; i++) {
			System.Threading.Thread.Sleep(20);
			Play.Frames(1);
		}
		Assert.Equal(700, PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY));
		Assert.False(PlayerPrefs.HasKey(GameControl.GAME_BESTSCORED_PLAYER_KEY));
	}
}
