using System.Globalization;
using System.Text;
using UnityEngine;
using Xunit;

// The two-player duel over the local link; the test is the other device (peer 2002).
public class TwoPlayerTests
{
	// From the menu's two-player button to a started duel in the Harrier: the local link, the peer's
	// answers as its game sends them (the peer throws 10, so it orders the players: it is 0, we are 1,
	// unless its order says otherwise), the peer in its Spitfire unless it names another plane.
	static PlayerSession Duel(string order = "2002,1001", string plane = "Spitfire", int id = 0)
	{
		PlayerSession p = new PlayerSession();
		// Multiplayer is switched on in the menu, before the game is started.
		p.Run("frames 150\nsend SceneController MultiplayerOn");
		p.StartGame(0, 0, 0).Fly();
		p.Run("tap FindMatchButton\nframes 10\ntap LocalButton\nframes 10\npeer connect 2002\nframes 30");
		// Messages are fields joined by '#'; FinalPlayerOrder lists device ids, each one's place
		// its player number.
		p.Run("peer say Connected#2002#0\nframes 30\npeer say DiceDecisionFromPlayer#2002#10\nframes 30\npeer say FinalPlayerOrder#" + order + "\nframes 30");
		// PlayerSetupData: player number, device id, plane, then 0.
		p.Run("peer say PlayerSetupData#" + id + "#2002#" + plane + "#0\npeer say RemotePlayerReady1#" + id + "\nframes 200\npeer say GameReady#" + id + "\nframes 320");
		Assert.True(MultiplayerModeController.multiplayerGameModeStarted);
		return p;
	}

	static string Sent()
	{
		StringBuilder s = new StringBuilder();
		foreach (PeerLink.Message m in PeerLink.sent) s.Append(Encoding.UTF8.GetString(m.bytes)).Append('\n');
		return s.ToString();
	}

	[Fact]
	public void TheDuelIsWonAtTheKillLimit()
	{
		PlayerSession p = Duel();
		string sent = Sent();
		// Our own setup: player 1, device 1001, plane Vtol.
		Assert.Contains("PlayerSetupData#1#1001#Vtol#0", sent);
		Assert.Contains("GameReady#1", sent);
		// the peer's plane flies where its messages put it: just ahead of our nose, and our gun hits it
		p.Run("peer pos 0,0,0.3,490,0,0,0,1,0.5,0,0,0,0,0\nframes 50");
		Assert.True(Vector3.Distance(new Vector3(0, 0.3f, 490), GameObject.Find("Spitfire_Multiplayer(Clone)").transform.position) < 0.01f);
		// Our own position line: player 1 and a field of 499.9 with a decimal point.
		Assert.Matches("\n1,[^\n]*,499\\.9", Sent());
		p.Run("hold FireButton_1 0.5");
		// HitSimple: target, shooter, damage; we are 1 hitting 0 for 10.
		Assert.Contains("HitSimple#0#1#10", Sent());
		// the peer reports three times that we shot it down
		p.Run("peer say ReportKill#1#0\nframes 20\npeer say ReportKill#1#0\nframes 20\npeer say ReportKill#1#0\nframes 400");
		// Score2 is player 1's, ours.
		Assert.Contains("ScorePanel/Score2_info: \"3\"", p.Out("hud"));
		Assert.Contains("DuelEndScreen/DuelResult: \"VICTORY !\"", p.Out("hud"));
		Assert.Equal(1, p.Find<MultiplayerModeController>().gameSession_info.total_matches_won);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void LeavingTheLostDuelReturnsToFreeFlight()
	{
		PlayerSession p = Duel();
		// the peer shoots us down three times
		p.Run("peer say ReportKill#0#1\nframes 20\npeer say ReportKill#0#1\nframes 20\npeer say ReportKill#0#1\nframes 400");
		Assert.Contains("DuelEndScreen/DuelResult: \"DEFEAT...\"", p.Out("hud"));
		p.Run("tap DisconnectButton\nframes 300");
		SceneController_game sc = p.Find<SceneController_game>();
		Assert.True(sc.inputController.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Spitfire_Multiplayer(Clone)"));
		Assert.NotNull(GameObject.Find("FindMatchButton"));
		Assert.Empty(PeerLink.peers);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void HitsCountOutsideTheSafeAreaOnlyAndTheShotDownPlaneRespawns()
	{
		PlayerSession p = Duel();
		p.Run("peer say HitSimple#1#0#60\nframes 10");
		// Over the runway we are in the safe area: a 60 hit kills nobody.
		Assert.DoesNotContain("ReportKill", Sent());
		// take off, out of the safe area over the runway
		p.Run("stick left 0 1\nframes 300\nstick right 0 -0.6\nframes 150\npeer say HitSimple#1#0#60\nframes 50");
		string sent = Sent();
		Assert.Contains("ReportKill#0#1", sent);
		Assert.Contains("ReportDeath#1#1", sent);
		Assert.Contains("ScorePanel/Score1_info: \"1\"", p.Out("hud"));
		p.Run("stick left off\nstick right off\nframes 300");
		Assert.Contains("RespawnRemote#1", Sent());
		// Respawned on the ground.
		Assert.True(p.Find<SceneController_game>().planeScript.transform.position.y < 1);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void ADuelGoesOnPastAnEmptyPlayerSlotAndThePanelPastAMissingPlane()
	{
		// the peer's order names a third player, so the peer's id (2) has no slot in this two-player match
		PlayerSession p = Duel("1001,3003,2002", "Spitfire", 2);
		p.Run("peer say ReportDeath#0#1\nframes 20\npeer say ReportDeath#0#3\nframes 400");
		Assert.Contains("DuelEndScreen/DuelResult: \"DEFEAT...\"", p.Out("hud"));
		Assert.Equal(0, p.Errors);
		// the peer flies a plane this game lacks: no remote plane, and the debug panel's damping passes it by
		p = Duel(plane: "Harrier");
		p.Run("send MultiplayerDebug Setup\nsend MultiplayerDebug IncreaseSendRate");
		Assert.Equal("0.15", GameObject.Find("SendRate").GetComponent<TextMesh>().text);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void PositionsGoBothWaysOnADeviceWithADecimalComma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// A decimal comma: positions must still be written and read with a point.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PlayerSession p = Duel();
			p.Run("peer pos 0,0,0.3,490,0,0,0,1,0.5,0,0,0,0,0\nframes 50");
			Assert.True(Vector3.Distance(new Vector3(0, 0.3f, 490), GameObject.Find("Spitfire_Multiplayer(Clone)").transform.position) < 0.01f);
			// 499,9 would break the comma-separated fields; the point is still sent.
			Assert.Matches("\n1,[^\n]*,499\\.9", Sent());
			Assert.Equal(0, p.Errors);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}
}
