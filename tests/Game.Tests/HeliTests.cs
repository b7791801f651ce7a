using UnityEngine;
using Xunit;

// The helicopter climbs on its battery and recharges on the pad.
public class HeliTests
{
	static PlayerSession HeliOnThePad()
	{
		return new PlayerSession().StartGame(0, 0, 0, true).Fly();
	}

	[Fact]
	public void HeliClimbsUnderThrustWhileItsBatteryDrains()
	{
		PlayerSession p = HeliOnThePad();
		SceneController_game sc = p.Find<SceneController_game>();
		// The helicopter is vehicle type 2.
		Assert.Equal(2, sc.v_type);
		p.Run("stick left 0 0.4\nframes 100");
		Assert.True(sc.heliScript2.transform.position.y > 3, "the heli climbed to " + sc.heliScript2.transform.position.y);
		Assert.False(sc.heliScript2.landed);
		Assert.InRange(sc.playerInfo.battery, 95, 99.5f);
		// battery_normalized is the battery over 100. At 97 the needle below sits at 90 - 174.6 =
		// -84.6 degrees. DeltaAngle reports it in the -180..180 range, not as 275.4.
		Assert.Equal(sc.playerInfo.battery / 100, sc.playerInfo.battery_normalized, 3);
		// the gauge shows the battery: its needle turns from 90 degrees (empty) by 180 for a full one
		Assert.Equal(90 - 180 * sc.playerInfo.battery_normalized, Mathf.DeltaAngle(0, GameObject.Find("Needle").transform.localEulerAngles.z), 0);
	}

	[Fact]
	public void PadLandingRechargesTheBattery()
	{
		PlayerSession p = HeliOnThePad();
		SceneController_game sc = p.Find<SceneController_game>();
		p.Run("stick left 0 0.2\nframes 600");
		float drained = sc.playerInfo.battery;
		// The drain must be large enough that a recharge of more than 4 points stands out.
		Assert.True(drained < 95, "the battery is at " + drained);
		p.Run("stick left 0 -0.4\nframes 250\nstick left 0 -1\nframes 50");
		Assert.True(sc.heliScript2.landed);
		Assert.True(sc.playerInfo.battery > drained + 4, "the pad recharged the battery from " + drained + " to " + sc.playerInfo.battery);
	}

	[Fact]
	public void ThrustTooLowToLiftOffDrainsTheBatteryOnThePad()
	{
		PlayerSession p = HeliOnThePad();
		SceneController_game sc = p.Find<SceneController_game>();
		// a quarter thrust: the rotor turns (taken off), the heli stays on the pad, not landed again and recharged
		p.Run("stick left 0 -0.5\nframes 100");
		Assert.InRange(sc.heliScript2.transform.position.y, 0, 1);
		Assert.False(sc.heliScript2.landed);
		// Without lifting off, the battery still drains, but by less than a point.
		Assert.InRange(sc.playerInfo.battery, 99, 99.9f);
	}
}
