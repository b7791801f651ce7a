using UnityEngine;
using Xunit;

// The rocket launch: ignition, boosters away, the shuttle handed back to the player, the landing.
public class RocketTests
{
	// The launch screen's button, then the climb, the separation and the shuttle's five seconds alone.
	static PlayerSession Launched(out RocketController rocket, out PlaneController shuttle)
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(9, 0, 0).Fly();
		rocket = p.Find<RocketController>();
		// Taken before the launch, while the shuttle is the scene's plane; the same object is
		// checked after separation.
		shuttle = p.Find<SceneController_game>().planeScript;
		p.Run("tap LaunchButton\nframes 500");
		Assert.True(rocket.transform.position.y > 20, "the rocket is at " + rocket.transform.position.y);
		// During the climb the shuttle is switched off and carried under the rocket's
		// shuttleHolder.
		Assert.False(shuttle.enabled);
		Assert.Same(rocket.shuttleHolder, shuttle.transform.parent);
		p.Run("frames 300");
		return p;
	}

	[Fact]
	public void LaunchSeparatesTheBoostersAndHandsControlToTheShuttle()
	{
		RocketController rocket; PlaneController shuttle;
		PlayerSession p = Launched(out rocket, out shuttle);
		foreach (Rigidbody tank in rocket.fuelTanks)
		{
			// Each booster is detached and handed to the physics.
			Assert.Null(tank.transform.parent);
			Assert.False(tank.isKinematic);
		}
		Assert.True(shuttle.enabled);
		// The shuttle flies on its own: no parent, physics on, the game camera back and the launch
		// panel gone.
		Assert.Null(shuttle.transform.parent);
		Assert.False(shuttle.rigidbody.isKinematic);
		Assert.True(p.Find<SceneController_game>().guiController.camera.enabled);
		Assert.False(p.Find<RocketModeController>().launchGUI.active);
	}

	[Fact]
	public void ShuttleLandingOnTheRunwayCompletesTheLaunch()
	{
		RocketController rocket; PlaneController shuttle;
		PlayerSession p = Launched(out rocket, out shuttle);
		// pull out of the dive, cruise to the runway, glide, flare, throttle off
		p.Run("stick left 0 1\nstick right 0 -0.5\nframes 100\nstick right 0 0\nframes 750\nstick left 0 -0.2\nframes 420\n"
			+ "stick right 0 -0.6\nframes 25\nstick left 0 -1\nframes 25\nstick right 0 0\nframes 450");
		Assert.True(shuttle.landed);
		Assert.Contains("gameEnd_window/Title: \"MISSION ACCOMPLISHED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Rocket Launch_unlock"));
	}
}
