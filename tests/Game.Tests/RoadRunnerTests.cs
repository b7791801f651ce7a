using UnityEngine;
using Xunit;

// Road Runner scores low flight; the time running out ends it, unlocks the next track, and Next plays it.
public class RoadRunnerTests
{
	[Fact]
	public void LowFlightScoresAndTheTimeOutEndsTheRunWithTheNextTrackUnlocked()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(8, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// the take-off run and the climb-out, low, through the two time coins
		p.Run(PlayerSession.TakeOff + "frames 100");
		string hud = p.Out("hud");
		Assert.Contains("top_right_text_0: \"SCORE MOD : ", hud);
		Assert.True(p.Find<RoadRunnerController>().actual_score > 0, hud);
		Assert.True(p.Find<MainGui>().countdownTimer.time_left > 20, "the coins added no time");
		p.Run("frames 1900");
		// The hud prints a line break as " / ", as the free-flight panel text shows.
		Assert.Contains("FINAL SCORE : / " + p.Find<RoadRunnerController>().actual_score, p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Road Runner_unlock"));
		p.Run("type Ace\nframes 10\ntap EndNextButton\nframes 400");
		// Next played the second track, the one the time-out unlocked.
		Assert.Equal(1, p.Find<RoadRunnerController>().actual_track);
	}
}
