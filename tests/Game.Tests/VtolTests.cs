using UnityEngine;
using Xunit;

// J15: the VTOL jet set down slowly on each pad in turn.
public class VtolTests
{
	[Fact]
	public void SettingDownOnBothPadsCompletesTheTrack()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// a short push on the nozzles' thrust, then none: the jet rolls onto the first pad and stops; again for the second
		string hop = "stick left 0 -0.6\nframes 100\nstick left 0 -1\nframes 150\n";
		p.Run(hop);
		VTOLModeController mode = p.Find<VTOLModeController>();
		Assert.Equal(1, mode.actual_destination);
		p.Run(hop + "frames 150");
		Assert.Contains("gameEnd_window/Title: \"ALL PADS DONE\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_VTOL Landing_unlock"));
	}

	[Fact]
	public void SettingDownOnTheSecondPadFirstIsNotCredited()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(10, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// a longer push: over the first pad and onto the second, which is still off
		p.Run("stick left 0 -0.6\nframes 150\nstick left 0 -1\nframes 200");
		Assert.True(p.Find<SceneController_game>().planeScript.transform.position.z > -100);
		Assert.Equal(0, p.Find<VTOLModeController>().actual_destination);
		Assert.False(Player.Commands.Find("Pad_1").activeSelf);
	}
}
