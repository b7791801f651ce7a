/*
 * Takes a helicopter session through pause, resume, camera change, retry and the way back to the
 * menu, checking Time.timeScale, the pause flag and scene objects at each step. A second test
 * checks that the pause menu's NextTrackButton in free flight also returns to the menu scene.
 */
using UnityEngine;
using Xunit;

// The game session's buttons, with a helicopter.
public class SessionTests
{
	[Fact]
	public void HeliSessionPausesResumesRetriesAndGoesBackToTheMenu()
	{
		PlayerSession p = new PlayerSession();
		// With the fourth argument true the session is a helicopter one, as the briefing text
		// checked next shows.
		p.StartGame(0, 0, 0, true);
		Assert.Contains("BlackPanel/Content: \"Fly your helicopter freely around the / airfield.\"", p.Out("hud"));
		p.Fly();
		SceneController_game sc = p.Find<SceneController_game>();
		Assert.True(sc.start2 && sc.inputController.enabled);
		p.Run("stick left 0 1\nframes 50\nstick left off\ntap PauseButton\nframes 50");
		Assert.True(sc.guiController.gamePaused);
		// Pausing stops time by setting timeScale to 0; resuming sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("ResumeButton"));
		p.Run("tap ResumeButton\nframes 50\ntap CameraButton\nframes 10");
		Assert.False(sc.guiController.gamePaused);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, sc.cameraController.cameraMode);
		float height = sc.heliScript2.transform.position.y;
		Assert.True(height > 2, "the heli climbed to " + height);
		// the retry loads the game scene again, up to its start panel
		p.Run("tap PauseButton\nframes 50\ntap RetryButton\nframes 400");
		// The retry reloads the scene, so the old controller reference is stale and must be found
		// again.
		sc = p.Find<SceneController_game>();
		Assert.True(sc.heliScript2.transform.position.y < 1, "the retry put the heli back on the ground");
		Assert.NotNull(GameObject.Find("StartButton"));
		p.Fly().Run("tap PauseButton\nframes 50\ntap MenuButton\nframes 300");
		Assert.Equal("scene 1 \"MainMenu\"", p.Out("scene"));
		Assert.NotNull(p.Find<MusicController>());
		// No errors are allowed across both scene loads.
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void PauseMenuNextInFreeFlightGoesBackToTheMenu()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly().Run("tap PauseButton\nframes 50\ntap NextTrackButton\nframes 300");
		Assert.Equal("scene 1 \"MainMenu\"", p.Out("scene"));
		Assert.Equal(0, p.Errors);
	}
}
