using UnityEngine;
using Xunit;

// The seaplane scoops water on the lake and drops it on the fire; or the time runs out.
public class FirefighterTests
{
	// The mode's own tips come after the game's: one more page, then the countdown; the tank fills on the water.
	static PlayerSession SeaplaneOnTheLake()
	{
		// StartGame(7, 0, 0) with 260 frames after the last tip page leaves the seaplane on the
		// water with its tank filled, which the first test checks before moving.
		return new PlayerSession().StartGame(7, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void WaterDroppedOnTheFirePutsItOutAndScores()
	{
		PlayerSession p = SeaplaneOnTheLake();
		Assert.Contains("InfoPanel/Info1_info: \"FULL\"", p.Out("hud"));
		// taxi up the lake and drop the water beside the fire on the shore
		p.Run("stick left 0 -0.5\nframes 230\ntap FireButton_1\nframes 100");
		Firefighter_gameMode mode = p.Find<Firefighter_gameMode>();
		Assert.True(p.Logged("[FIRE CONTROLLER] FIRE OFF"));
		Assert.InRange(mode.actual_score, 1, 200);
		// The message carries the same score as the field, so this holds for whatever amount
		// between 1 and 200 the drop earned.
		Assert.Contains("FIRE OFF !!!  /  + " + mode.actual_score + " POINTS", p.Out("hud"));
		// the next fire burns elsewhere, with the time for it added
		Assert.Equal(1, mode.level);
		Assert.NotEqual(0, mode.actual_fire);
		// More than 100 seconds left right after the drop shows the next fire's time was added.
		Assert.True(p.Find<MainGui>().countdownTimer.time_left > 100);
	}

	[Fact]
	public void WaterOnAFireAlreadyPutOutCountsNothing()
	{
		PlayerSession p = SeaplaneOnTheLake();
		// drift up to the fire, drop, and drop again once the tank is full, before the fire is taken away
		p.Run("stick left 0 -0.5\nframes 100\nstick left 0 -1\nframes 220\ntap FireButton_1\nframes 150\ntap FireButton_1\nframes 20");
		Firefighter_gameMode mode = p.Find<Firefighter_gameMode>();
		// Both drops reach the fire, but only the first puts it out; level and score stay where
		// that one left them.
		Assert.Equal(2, p.Log.FindAll(l => l.Contains("WaterHit()")).Count);
		Assert.Single(p.Log.FindAll(l => l.Contains("[FIRE CONTROLLER] FIRE OFF")));
		Assert.Equal(1, mode.level);
		Assert.InRange(mode.actual_score, 1, 200);
	}

	[Fact]
	public void TheTimeRunningOutEndsTheSession()
	{
		PlayerSession p = SeaplaneOnTheLake();
		p.Run("frames 3200");
		Assert.Contains("gameEnd_window/Title: \"Session Completed, was it good", p.Out("hud"));
		// The end window leaves the game paused.
		Assert.True(p.Find<GuiController>().gamePaused);
	}
}
