/*
 * Starts a free flight from the menu and follows it through the scene load, the start panel, two
 * info pages and the countdown, then holds the sticks and checks the plane moved forward along z
 * and climbed. Positions are compared as differences from the start, so the spawn point itself
 * does not matter.
 */
using UnityEngine;
using Xunit;

// The start: the loader reaches the menu, the menu starts a game, the session counts down and flies.
public class StartTests
{
	[Fact]
	public void MenuStartsAFreeFlightThatFliesUnderTheSticks()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0);
		Assert.Equal("scene 2 \"Airfield\"", p.Out("scene"));
		Assert.Contains("BlackPanel/Title: \"Free Flight\"", p.Out("hud"));
		p.Run("tap StartButton\nframes 60\ntap InGameInfoNext\nframes 30\ntap InGameInfoNext\nframes 60");
		// The countdown shows 3 first; the next 200 frames carry it through to start2.
		Assert.Contains("OnScreenMessage_0: \"3\"", p.Out("hud"));
		p.Run("frames 200");
		Assert.True(p.Find<SceneController_game>().start2);
		Vector3 before = GameObject.Find("Plane").transform.position;
		p.Run("stick left 0 1\nframes 300\nstick right 0 -0.5\nframes 40");
		Vector3 after = GameObject.Find("Plane").transform.position;
		Assert.True(after.z - before.z > 50, "the plane rolled " + (after.z - before.z));
		Assert.True(after.y > before.y + 1, "the plane climbed " + (after.y - before.y));
		Assert.Equal(0, p.Errors);
	}
}
