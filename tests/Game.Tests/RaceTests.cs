using UnityEngine;
using Xunit;

// The race's coins in order, its finish and its time-out.
public class RaceTests
{
	// The race's own tips come after the game's: one more page, then the countdown.
	static PlayerSession OnTheRunwayDash()
	{
		return new PlayerSession().StartGame(2, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void FlyingThroughEveryCoinCompletesTheRaceAndUnlocksTheNextTrack()
	{
		PlayerSession p = OnTheRunwayDash();
		// the take-off run goes through the first coin, the climb-out through the other two
		p.Run(PlayerSession.TakeOff + "frames 500");
		Assert.Contains("gameEnd_window/Title: \"TRACK COMPLETED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Race_unlock"));
		// each coin added its 10 seconds to the 20 the track starts with
		Assert.True(p.Find<MainGui>().countdownTimer.time_left > 20, "time left " + p.Find<MainGui>().countdownTimer.time_left);
		Assert.Equal(100, PlayerPrefs.GetFloat("runway_dash_60s_perc"));
		// a time high score: the name is asked for and the time kept under it
		p.Run("type Ace\nframes 20");
		Assert.Equal("Ace", PlayerPrefs.GetString("300Name1"));
		// Times are stored as intTime's digits, hundredths of a second as the seeded board reads
		// them: 900 for 9.00 s.
		Assert.Equal(p.Find<MainGui>().gameTime.intTime.ToString(), PlayerPrefs.GetString("300Score1"));
		p.Run("tap EndNextButton\nframes 400");
		// Next loaded the track the win unlocked.
		Assert.Equal(1, p.Find<RaceModeController>().chosen_track);
	}

	[Fact]
	public void TheTimeRunningOutEndsTheRace()
	{
		PlayerSession p = OnTheRunwayDash();
		// No input, so no coin adds time and the starting 20 seconds run out within these frames.
		p.Run("frames 1100");
		Assert.Contains("gameEnd_window/Title: \"TIME OVER... try again!\"", p.Out("hud"));
		Assert.True(p.Find<GuiController>().gamePaused);
		Assert.Equal(0, PlayerPrefs.GetInt("Airfield_Race_unlock"));
	}
}
