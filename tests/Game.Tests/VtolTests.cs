using UnityEngine;
using Xunit;

// The VTOL jet set down slowly on each pad in turn.
public class VtolTests
{
	// a short push on the nozzles' thrust, then none: the jet rolls onto the first pad and stops; a longer one to the second
	const string FirstPad = "stick left 0 -0.6\nframes 100\nstick left 0 -1\nframes 150", SecondPad = "stick left 0 -0.6\nframes 120\nstick left 0 -1\nframes 300";

	[Fact]
	public void SettingDownOnBothPadsCompletesTheTrack()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		p.Run(FirstPad);
		VTOLModeController mode = p.Find<VTOLModeController>();
		// The first pad credited: the second is next.
		Assert.Equal(1, mode.actual_destination);
		p.Run(SecondPad);
		Assert.Contains("gameEnd_window/Title: \"ALL PADS DONE\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_VTOL Landing_unlock"));
	}

	[Fact]
	public void CompletingTheFirstTrackAgainKeepsTheLaterTracksUnlocked()
	{
		PlayerSession p = new PlayerSession();
		// Already two tracks unlocked; completing track 0 must leave it at 2, not lower it to 1.
		PlayerPrefs.SetInt("Airfield_VTOL Landing_unlock", 2);
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260\n" + FirstPad + "\n" + SecondPad);
		Assert.Contains("gameEnd_window/Title: \"ALL PADS DONE\"", p.Out("hud"));
		Assert.Equal(2, PlayerPrefs.GetInt("Airfield_VTOL Landing_unlock"));
	}

	[Fact]
	public void SettingDownOnTheSecondPadFirstIsNotCredited()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// a longer push: over the first pad and onto the second, which is still off
		p.Run("stick left 0 -0.6\nframes 170\nstick left 0 -1\nframes 200");
		// Past the first pad, which lies between -107 and -101 in z.
		Assert.True(p.Find<SceneController_game>().planeScript.transform.position.z > -97);
		Assert.Equal(0, p.Find<VTOLModeController>().actual_destination);
		// Commands.Find, as GameObject.Find does not find inactive objects; the second pad is
		// still off.
		Assert.False(Player.Commands.Find("Pad_1").activeSelf);
	}

	[Fact]
	public void AHoverOverThePadIsNotCreditedUntilTheJetSetsDown()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// the nozzle control, set up once at its device's scale
		Assert.Equal(1.2f, GameObject.Find("VtolInput").transform.localScale.x, 3);
		Assert.Equal("0", GameObject.Find("NozzleAngle").GetComponent<TextMesh>().text);
		// nozzles down, lift off and drift slowly over the first pad at 2 m
		for (int i = 0; i < 9; i++) p.Run("tap NozzleDown\nframes 5");
		p.Run("stick left 0 0.45\nstick right 0 0.3\nframes 135\nstick left 0 0.3\nframes 50");
		PlaneController jet = p.Find<SceneController_game>().planeScript;
		Assert.InRange(jet.transform.position.z, -107, -101);
		// Hovering over the pad, above 2 m and slower than 3, counts for nothing yet.
		Assert.True(jet.transform.position.y > 2 && jet.rigidbody.velocity.magnitude < 3);
		Assert.Equal(0, p.Find<VTOLModeController>().actual_destination);
		// throttle off: it sets down on the pad
		p.Run("stick right 0 0\nstick left 0 -1\nframes 200");
		Assert.Equal(1, p.Find<VTOLModeController>().actual_destination);
	}
}
