using UnityEngine;
using Xunit;

// The airbus route and carrier ops, both ending on the carrier's deck at the lake's far end.
public class LandingModeTests
{
	// take-off run, climb-out, cruise for the given frames, glide, flare, throttle off
	static string Flight(int cruise)
	{
		// Only the cruise length varies. The glide, flare and roll-out are fixed, so the cruise
		// decides where the plane comes down.
		return PlayerSession.TakeOff + "frames " + cruise + "\n"
			+ "stick left 0 -0.2\nframes 400\nstick right 0 -0.6\nframes 25\nstick left 0 -1\nframes 25\nstick right 0 0\nframes 500";
	}

	// over the coins and the lake to the carrier's deck
	static readonly string ToTheCarrier = Flight(1971);

	// from the deck's far end, facing the airfield, back to the runway
	static readonly string BackToTheRunway = "tap Land_op_button\nframes 10\ntap Land_op_button\nframes 50\n" + Flight(1560);

	// The mode's own tips come after the game's: one more page, then the countdown.
	static PlayerSession Mode(int mode)
	{
		return new PlayerSession().StartGame(mode, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void AirbusRouteEndsWithTheLandingOnTheCarrier()
	{
		PlayerSession p = Mode(3).Run(ToTheCarrier);
		Assert.Contains("gameEnd_window/Title: \"FLIGHT COMPLETED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Airbus Route_unlock"));
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void LandingOnAnotherStripThanTheNextDoesNotCount()
	{
		PlayerSession p = Mode(3);
		p.Run(PlayerSession.TakeOff + "frames 100");
		// A short cruise and a shorter glide bring it down on a strip before the carrier.
		p.Run("stick left 0 -0.2\nframes 350\nstick right 0 -0.6\nframes 25\nstick left 0 -1\nframes 25\nstick right 0 0\nframes 300");
		Assert.True(p.Find<SceneController_game>().planeScript.landed);
		Assert.True(p.Logged("Wrong Airstrip"));
		AirbusModeController mode = p.Find<AirbusModeController>();
		Assert.Equal(0, mode.next_airstrip);
		// The wrong strip neither moves the route on nor ends it.
		Assert.Equal(0, mode.endStatus);
	}

	[Fact]
	public void RoundTripsCarrierLandingAddsTheSecondsItShows()
	{
		PlayerSession p = new PlayerSession();
		// Track 1 only starts once the mode is unlocked.
		PlayerPrefs.SetInt("Airfield_Airbus Route_unlock", 1);
		p.StartGame(3, 1, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		MainGui gui = p.Find<MainGui>();
		float endTime = gui.countdownTimer.endTime;
		p.Run(ToTheCarrier);
		Assert.Equal(1, p.Find<AirbusModeController>().next_airstrip);
		Assert.Contains("+ 60 SECONDS", Player.Commands.Find("OnScreenMessage_0").GetComponent<TextMesh>().text);
		// The seconds shown are the ones added to the countdown's end.
		Assert.Equal(endTime + 60, gui.countdownTimer.endTime);
	}

	[Fact]
	public void CarrierOpsOpensTheDeckOnceTheCoinsAreTaken()
	{
		PlayerSession p = Mode(4).Run(ToTheCarrier);
		Assert.Contains("gameEnd_window/Title: \"FLIGHT COMPLETED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Carrier Ops_unlock"));
		// a time high score: the name is asked for
		p.Run("type Top\nframes 10");
		Assert.Equal("Top", PlayerPrefs.GetString("500Name1"));
	}

	[Fact]
	public void CarrierOpsSecondTrackLandsOnTheDeckThenBackOnTheRunway()
	{
		PlayerSession p = new PlayerSession();
		// Track 1 only starts once the mode is unlocked.
		PlayerPrefs.SetInt("Airfield_Carrier Ops_unlock", 1);
		p.StartGame(4, 1, 0).Fly().Run("tap InGameInfoNext\nframes 260\n" + ToTheCarrier);
		CarrierOpsController mode = p.Find<CarrierOpsController>();
		Assert.Equal(1, mode.actual_track);
		// the deck counted, the runway is next: not finished yet
		Assert.Equal(1, mode.next_airstrip);
		Assert.DoesNotContain("FLIGHT COMPLETED", p.Out("hud"));
		p.Run(BackToTheRunway);
		Assert.Contains("gameEnd_window/Title: \"FLIGHT COMPLETED\"", p.Out("hud"));
	}
}
