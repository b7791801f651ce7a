using Player;
using UnityEngine;
using Xunit;

// Cargo, the magnet, the areas, the fan.
public class WorldTests
{
	[Fact]
	public void SeaplaneOpensItsCargoDoorAndDropsTheCrate()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 2).Fly();
		PlaneController plane = p.Find<SceneController_game>().planeScript;
		GameObject crate = GameObject.Find("CargoCrate(Clone)");
		Assert.Same(plane.GetComponent<CargoBay>().cargo_holder, crate.transform.parent);
		// the buttons above the sticks: the release does nothing while the door is shut
		p.Run("tap CargoReleaseButton(Clone)\nframes 10");
		Assert.NotNull(crate.transform.parent);
		// in the air: the open door shakes the plane, but it stays upright hands off
		p.Run(PlayerSession.TakeOff + "frames 100");
		p.Run("tap CargoDoorButton(Clone)\nframes 100");
		Assert.True(plane.GetComponent<CargoBay>().opened);
		Assert.True(plane.turbolence);
		p.Run("frames 100\ntap CargoReleaseButton(Clone)\nframes 100");
		// Checked after the release, while the shaking door is still open.
		Assert.True(plane.transform.up.y > 0.5f, "the plane is turned over: " + plane.transform.eulerAngles);
		p.Run("frames 100");
		Assert.Null(crate.transform.parent);
		Assert.False(crate.rigidbody.isKinematic);
		// Free of the bay and no longer kinematic, it has fallen to within 0.4 of height zero.
		Assert.InRange(crate.transform.position.y, 0, 0.4f);
	}

	[Fact]
	public void SeaplanesTwoCargoDoorsOpenAndCloseAllTheWay()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 2).Fly();
		CargoBay bay = p.Find<SceneController_game>().planeScript.GetComponent<CargoBay>();
		// the front door gets there first; the bay is open when the slower rear one is too
		p.Run("tap CargoDoorButton(Clone)\nframes 150");
		Assert.True(bay.opened);
		// Precision 0 rounds both sides, so 79.6 passes as 80.
		foreach (CargoDoor door in bay.cargoDoors) Assert.Equal(80, door.tr.localEulerAngles.z, 0);
		p.Run("tap CargoDoorButton(Clone)\nframes 150");
		Assert.False(bay.opened);
		// localEulerAngles wraps, so a shut door may read 359.8; DeltaAngle turns that into -0.2
		// before rounding to 0.
		foreach (CargoDoor door in bay.cargoDoors) Assert.Equal(0, Mathf.DeltaAngle(0, door.tr.localEulerAngles.z), 0);
		// With both doors shut, the bay must also have stopped moving.
		Assert.False(bay.move);
	}

	[Fact]
	public void QuadsMagnetPicksUpTheCrateAndLetsItGoOnTheButton()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 3, true).Fly();
		GameObject crate = GameObject.Find("Crate");
		CargoHook magnet = p.Find<CargoHook>();
		// up, a slide toward the crate on the grass, down onto it, and up again
		p.Run("stick left 0 0.4\nframes 60\nstick right -0.02 0.5\nframes 209\nstick right 0 0\nstick left 0 0\nframes 100\nstick left 0 -0.3\nframes 120\nstick left 0 0.6\nframes 100");
		Assert.True(magnet.hooked);
		Assert.True(crate.transform.position.y > 1, "the crate is at " + crate.transform.position.y);
		Assert.NotNull(GameObject.Find("MagnetButton"));
		p.Run("tap MagnetButton\nframes 20");
		Assert.False(magnet.hooked);
		// A downward speed past 1 after 20 frames shows the crate really dropped.
		Assert.True(crate.rigidbody.velocity.y < -1, "the crate is not falling");
		// re-armed two seconds later, its button gone
		p.Run("frames 140");
		Assert.True(magnet.magnetOn);
		Assert.Null(GameObject.Find("MagnetButton"));
	}

	[Fact]
	public void FlyingIntoTheLakeAreaSwitchesTheAreas()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly().Run(PlayerSession.TakeOff + "frames 1500");
		SceneController_game sc = p.Find<SceneController_game>();
		Assert.Equal(1, sc.areaController.actual_area);
		Assert.False(Commands.Find("Windsock").activeSelf);
		Assert.Equal(1.5f, sc.radio_signal_modifier);
		Assert.Equal("LakeCameraPos", sc.cameraController.fixedScript.holder.name);
	}

	[Fact]
	public void TheWindyTracksFanPushesTheClimbingHeli()
	{
		PlayerSession p = new PlayerSession();
		// Written before StartGame so the windy track is unlocked when it is picked.
		PlayerPrefs.SetInt("Airfield_Heli Combat_unlock", 1);
		p.StartGame(1, 1, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		HeliController2 heli = p.Find<SceneController_game>().heliScript2;
		Assert.Equal(0, heli.transform.position.x, 2);
		p.Run("stick left 0 0.4\nframes 200");
		// Only the left stick was moved, straight up, so the drift past -3 on x is the fan's push.
		Assert.True(heli.transform.position.x < -3, "the heli is at x " + heli.transform.position.x);
	}
}
