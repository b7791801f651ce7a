/*
 * Flies the first vehicle of free flight: a plane's take-off, landing on the runway, the
 * take-off-spot button and a crash, then the drone's hover, turn and return home. AirborneCessna
 * leaves the plane 100 frames into its climb.
 */
using UnityEngine;
using Xunit;

// A plane takes off, lands on the strip and crashes.
public class PlaneTests
{
	/// <summary>
	/// Mode, track and vehicle 0 pick free flight on the first track with the first plane.
	/// </summary>
	static PlayerSession AirborneCessna()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly();
		return p.Run(PlayerSession.TakeOff + "frames 100");
	}

	[Fact]
	public void PlaneTakesOffUnderThrottleAndItsLandingOnTheStripCounts()
	{
		PlayerSession p = AirborneCessna();
		PlaneController plane = p.Find<SceneController_game>().planeScript;
		LandingStrip strip = GameObject.Find("Runway").GetComponent<LandingStrip>();
		Assert.True(plane.transform.position.y > 10, "the plane climbed to " + plane.transform.position.y);
		// it started on the runway, landed there (a landing counted) and took off: the take-off-spot button is gone
		Assert.False(strip.landed);
		Assert.Null(GameObject.Find("Land_op_button"));
		// throttle back, glide down, flare, throttle off
		p.Run("stick left 0 -0.2\nframes 350\nstick right 0 -0.6\nframes 25\nstick left 0 -1\nframes 25\nstick right 0 0\nframes 300");
		Assert.True(plane.landed);
		// This landing makes the runway's count 2. The count is also saved under a pref keyed by
		// the scenario and the runway.
		Assert.Equal(2, strip.runway.landing_counter);
		Assert.Equal(2, PlayerPrefs.GetInt("Airfield_/main_runway_/_total_landings"));
		// A landing this soft takes no life from the plane.
		Assert.Equal(plane.maxLife, plane.life);
		// the take-off spot button moves the landed plane to the strip's next take-off spot
		Vector3 landedAt = plane.transform.position;
		p.Run("tap Land_op_button\nframes 20");
		// The plane must end within 2 m of StartPos_0.
		Assert.True(Vector3.Distance(plane.transform.position, GameObject.Find("StartPos_0").transform.position) < 2, "the plane is at " + plane.transform.position + ", it landed at " + landedAt);
	}

	[Fact]
	public void PlaneDivingIntoTheGroundCrashesAndTheEndWindowShows()
	{
		PlayerSession p = AirborneCessna();
		// Full right stick forward pitches the nose down, and 120 frames bring the plane into the
		// ground.
		p.Run("stick right 0 1\nframes 120");
		Assert.Contains("OnScreenMessage_0: \"CRASH !!!\"", p.Out("hud"));
		// The end window only shows 150 frames after the crash message, and the game is then
		// paused.
		p.Run("frames 150");
		Assert.Contains("gameEnd_window/Title: \"You crashed your plane.... / better luck next time :) \"", p.Out("hud"));
		Assert.True(p.Find<GuiController>().gamePaused);
	}

	[Fact]
	public void DroneHoldsStillTurnsOnTheRudderAndGoesHomeToItsTakeOffSpot()
	{
		PlayerSession p = new PlayerSession();
		// Vehicle 1 in free flight is the drone.
		p.StartGame(0, 0, 1).Fly();
		PlaneController drone = p.Find<SceneController_game>().planeScript;
		Vector3 home = drone.transform.position;
		// Measures only the horizontal distance from the take-off spot, so climbing or sinking
		// does not count.
		float fromHome() { Vector3 away = drone.transform.position - home; away.y = 0; return away.magnitude; }
		Assert.True(drone.rigidbody.angularVelocity.magnitude < 0.1f, "at rest it spins at " + drone.rigidbody.angularVelocity);
		// Climb for 200 frames, then give full yaw for 100 frames; the heading must end between 10
		// and 90 degrees.
		p.Run("stick left 0 0.3\nframes 200\nstick left 1 0\nframes 100\nstick left 0 0");
		Assert.InRange(drone.transform.eulerAngles.y, 10, 90);
		p.Run("stick right 0 1\nframes 200\nstick right 0 0\nframes 50");
		Assert.True(fromHome() > 8, "full pitch took it " + fromHome() + " m");
		// Go-home gets 1500 frames, 30 seconds at 50 frames a second, to bring the drone within 4
		// m.
		p.Run("send SceneController Drone_ToggleGoHome\nframes 1500");
		Assert.True(fromHome() < 4, "it came home to " + fromHome() + " m from its take-off spot");
	}
}
