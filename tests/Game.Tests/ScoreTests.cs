/*
 * Checks the local high-score board, the score server round trip and the explorer achievement by
 * driving a PlayerSession and reading PlayerPrefs keys. The seeded board is written into
 * PlayerPrefs before the session starts a game, so the game reads it as its existing list. The
 * server test points MenuScene.ScoreUrl at a LocalServer and restores it, with
 * appstore.internetSetting, in a finally block, since both are static and outlive the test.
 */
using Player;
using UnityEngine;
using Xunit;

// Local high scores, the score server, achievements.
public class ScoreTests
{
	// a board with two times already on it: 9.00 s by Top and 20.00 s by Slow, both posted
	static void SeedRunwayDash()
	{
		// Each slot N is three strings, 300NameN, 300ScoreN and 300PostedN, numbered from 1; the
		// score is the time in hundredths, so 2000 is 20.00 s.
		PlayerPrefs.SetString("300Name1", "Top"); PlayerPrefs.SetString("300Score1", "900"); PlayerPrefs.SetString("300Posted1", "true");
		PlayerPrefs.SetString("300Name2", "Slow"); PlayerPrefs.SetString("300Score2", "2000"); PlayerPrefs.SetString("300Posted2", "true");
	}

	[Fact]
	public void ARaceTimeGoesInBetweenTheBoardsTimesUnderTheNameTyped()
	{
		PlayerSession p = new PlayerSession();
		SeedRunwayDash();
		PlayerPrefs.SetString("LastName", "Ace");
		p.StartGame(2, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		p.Run(PlayerSession.TakeOff + "frames 500");
		// the keyboard offers the last name; another is typed
		Assert.True(p.Logged("[keyboard] open: \"Ace\""));
		p.Run("type Bee\nframes 10");
		Assert.False(GameObject.Find("HighScoreGUI"));
		// The new time takes slot 2 and pushes Slow down to slot 3, so it lies between 900 and
		// 2000.
		Assert.Equal(new[] { "Top", "Bee", "Slow" }, new[] { PlayerPrefs.GetString("300Name1"), PlayerPrefs.GetString("300Name2"), PlayerPrefs.GetString("300Name3") });
		Assert.Equal(p.Find<MainGui>().gameTime.intTime.ToString(), PlayerPrefs.GetString("300Score2"));
		// A newly placed entry starts unposted; that flag is what the server test uses to choose
		// what to send.
		Assert.Equal("false", PlayerPrefs.GetString("300Posted2"));
		Assert.Equal("2000", PlayerPrefs.GetString("300Score3"));
		// The typed name replaces LastName, so the next keyboard opens on it.
		Assert.Equal("Bee", PlayerPrefs.GetString("LastName"));
	}

	[Fact]
	public void UnpostedScoresReachTheScoreServerWhoseListTheTrackPanelShows()
	{
		// Requests carrying action=post get "OK"; any other request gets a score list of
		// tab-separated score and name lines.
		using (LocalServer server = new LocalServer((path, body) => body.Contains("action=post") ? "OK" : "850\tServerAce\n1500\tBee\n"))
		{
			MenuScene.ScoreUrl = server.Url + "scores";
			try
			{
				PlayerSession p = new PlayerSession();
				SeedRunwayDash();
				// Only Slow's entry is unposted, so exactly one post is expected below.
				PlayerPrefs.SetString("300Posted2", "false");
				p.Run("internet on\nframes 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20");
				p.Run("send GameModeSelect MyNext\nsend GameModeSelect MyNext\nsend GameModeSelect MySelect\nframes 50");
				// the local list first
				Assert.Contains("Slow", p.Out("hud"));
				p.Run("send TrackSelect SelectorButtonPress\nframes 100");
				Assert.Single(server.Requests.FindAll(r => r.Contains("action=post")));
				Assert.Contains(server.Requests, r => r.Contains("action=post") && r.Contains("name=Slow") && r.Contains("score=2000"));
				Assert.Equal("true", PlayerPrefs.GetString("300Posted2"));
				// ServerAce exists only in the server's answer, so finding it means the panel now
				// shows the server list.
				Assert.Contains("ServerAce", p.Out("hud"));
			}
			finally
			{
				appstore.internetSetting = 0;
				MenuScene.ScoreUrl = "http://127.0.0.1:1/scores";
			}
		}
	}

	[Fact]
	public void ExplorerAchievementCompletesOnceBothSpotsAreFlownThroughAndIsKept()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly().Run("stick left 0 1\nframes 200");
		// One of the two spots flown through gives half.
		Assert.Equal(50, PlayerPrefs.GetFloat("explorer_perc"));
		p.Run("stick right 0 -0.3\nframes 40\nstick right 0 0\nframes 100");
		Assert.Equal(100, PlayerPrefs.GetFloat("explorer_perc"));
		Assert.Contains("Explorer: you found every", p.Out("hud"));
		// a new session over the same spots adds nothing: they were found
		p.Run("tap PauseButton\nframes 50\ntap RetryButton\nframes 400");
		Assert.True(GameObject.Find("ExplorerSpot_Threshold").GetComponent<AchievementCollider>().triggered);
	}
}
