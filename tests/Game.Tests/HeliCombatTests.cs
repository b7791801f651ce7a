using UnityEngine;
using Xunit;

// The heli combat raid: the bunkers down, then the pad; or the time runs out.
public class HeliCombatTests
{
	// The mode's own tips come after the game's: one more page, then the countdown.
	static PlayerSession RaidOnTheHeli450()
	{
		return new PlayerSession().StartGame(1, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void DestroyingTheBunkersThenLandingOnThePadCompletesTheMission()
	{
		PlayerSession p = RaidOnTheHeli450();
		CombatModeController mode = p.Find<CombatModeController>();
		// the bunker ahead, then a slow turn on the pad with the gun firing: the flag, the bunker behind
		p.Run("hold FireButton_1 3\nstick left 0.3 0.1\nhold FireButton_1 10\nstick left 0 0.1\nframes 10");
		Assert.True(mode.objective_completed);
		Assert.True(p.Logged("Missile DETONATE"), "the turret fired no missile");
		// up and back down on the pad
		p.Run("stick left 0 0.4\nframes 100\nstick left 0 -0.4\nframes 250\nstick left 0 -1\nframes 50");
		int timeLeft = mode.time_left;
		// The landing came before the time ran out, so at least one second counts.
		Assert.InRange(timeLeft, 1, 89);
		// The bunkers and pad give 225, and each second left adds 10: with 30 seconds left the
		// score is 525.
		Assert.Equal(225 + timeLeft * 10, mode.actual_score);
		Assert.Contains("MISSION ACCOMPLISHED", p.Out("hud"));
		// Winning unlocks this mode's next entry.
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Heli Combat_unlock"));
	}

	[Fact]
	public void TheTimeRunningOutEndsTheMission()
	{
		PlayerSession p = RaidOnTheHeli450();
		p.Run("frames 4600");
		Assert.Contains("gameEnd_window/Title: \"TIME OVER... the targets are", p.Out("hud"));
		Assert.True(p.Find<GuiController>().gamePaused);
		// A timeout ends the mission without marking it finished.
		Assert.False(p.Find<CombatModeController>().finished);
	}
}
