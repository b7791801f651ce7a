/*
 * Each test opens the pause menu through SettingsOpen, opens one settings window, changes a
 * control, then checks that the value reached the live vehicle or input object, PlayerPrefs and
 * the HUD text. Two tests go back to the menu and start a new session to check the saved value is
 * read again at startup.
 */
using UnityEngine;
using Xunit;

// The pause menu's settings: sliders, control mode, heli tuning.
public class SettingsTests
{
	/// <summary>
	/// vehicle and pro go to StartGame's third and fourth arguments; the defaults give the plane in
	/// free flight.
	/// </summary>
	static PlayerSession SettingsOpen(int vehicle = 0, bool pro = false)
	{
		return new PlayerSession().StartGame(0, 0, vehicle, pro).Fly().Run("tap PauseButton\nframes 50");
	}

	[Fact]
	public void VolumeSliderDragSetsTheVolumeAndSavesIt()
	{
		PlayerSession p = SettingsOpen().Run("tap SettingsButton\nframes 50\ndrag VolumeSlider 60 0\nframes 10");
		float level = PlayerPrefs.GetFloat("slider_1");
		// A 60-unit drag lands the slider between 0.7 and 0.8; the same float is saved as slider_1
		// and set as the listener volume.
		Assert.InRange(level, 0.7f, 0.8f);
		Assert.Equal(level, AudioListener.volume);
		// The label shows the value cut to four characters, so 0.7512 reads "0.75".
		Assert.Contains("VolumeSlider_value: \"" + level.ToString().Substring(0, 4) + "\"", p.Out("hud"));
	}

	[Fact]
	public void ControlModeChangeRelabelsTheSticksAndIsKeptForTheNextSession()
	{
		PlayerSession p = SettingsOpen().Run("tap SettingsButton\nframes 50\ntap ControlModeButton\nframes 20");
		// One tap sets remote_mode to 3, and with it the left stick's vertical axis becomes the
		// elevator.
		Assert.Equal(3, p.Find<SceneController_game>().inputController.remote_mode);
		Assert.Contains("SettingsWindow/LeftStickY: \"ELEVATOR\"", p.Out("hud"));
		Assert.Equal(3, PlayerPrefs.GetInt("RemoteMode"));
		// back to the menu and into a new session: still mode 3
		p.Run("tap SettingsBack\nframes 50\ntap MenuButton\nframes 300").StartGame(0, 0, 0).Fly();
		Assert.Equal(3, p.Find<SceneController_game>().inputController.remote_mode);
	}

	[Fact]
	public void HeliTuningSliderSetsTheHeliAndItsDefaultsComeBack()
	{
		PlayerSession p = SettingsOpen(0, true).Run("tap AdvancedButton\nframes 50");
		HeliController2 heli = p.Find<SceneController_game>().heliScript2;
		// the first time, the sliders stand at the heli's own values
		Assert.Equal(3, heli.pitchTurnStabylizer, 2);
		p.Run("drag TuningSlider_0 80 0\nframes 10");
		Assert.True(heli.pitchTurnStabylizer > 5, "stabilizer at " + heli.pitchTurnStabylizer);
		// The saved pref is the slider position; the heli gets 0.5 + 6 × that, so a pref of 0.9
		// gives 5.9, and passing 5 needs a pref above 0.75.
		Assert.Equal(heli.pitchTurnStabylizer, 0.5f + 6 * PlayerPrefs.GetFloat("Heli_STABILIZER"), 2);
		p.Run("tap DefaultsButton\nframes 20");
		// Defaults put the heli back to its own value of 3.
		Assert.Equal(3, heli.pitchTurnStabylizer, 2);
	}

	[Fact]
	public void PlaneOptionToggleReachesThePlaneAndIsSavedForThatPlane()
	{
		PlayerSession p = SettingsOpen().Run("tap VehicleOptsButton\nframes 50");
		PlaneController plane = p.Find<SceneController_game>().planeScript;
		Assert.False(plane.autoElevatorSystem);
		p.Run("tap OptionToggle_0\nframes 20");
		Assert.True(plane.autoElevatorSystem);
		// The key is the plane's name, an underscore and the option's label; 1 means on.
		Assert.Equal(1, PlayerPrefs.GetInt("Cessna_AUTO ELEVATOR"));
		Assert.Contains("VehicleSettings/Option_0/Status: \"ON\"", p.Out("hud"));
		// the next session: that option kept, the one never touched left at the plane's own value
		p.Run("tap VehicleBack\nframes 50\ntap MenuButton\nframes 300").StartGame(0, 0, 0).Fly();
		plane = p.Find<SceneController_game>().planeScript;
		Assert.True(plane.autoElevatorSystem);
		// An option never toggled has no saved key, so the plane keeps its own false.
		Assert.False(plane.advRudder);
	}
}
