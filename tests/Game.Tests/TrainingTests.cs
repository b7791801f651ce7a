using UnityEngine;
using Xunit;

// The menu's training button starts the first lesson: its pages, the rings in order, the completion and Next.
public class TrainingTests
{
	[Fact]
	public void TheFirstLessonFromTheMenusTrainingButtonIsCompletedThroughItsRings()
	{
		PlayerSession p = new PlayerSession();
		// The menu's training button, sent straight after boot: no panels, the first lesson.
		p.Run("frames 150\nsend SceneController StartTraining\nframes 400\ntap StartButton\nframes 60\ntap InGameInfoNext\nframes 30\ntap InGameInfoNext\nframes 60");
		TrainingModeController lesson = p.Find<TrainingModeController>();
		Assert.Equal(0, lesson.chosen_track);
		Assert.Contains("InfoWindow/Title: \"TAKE OFF\"", p.Out("hud"));
		Assert.NotNull(GameObject.Find("Picture_sticks(Clone)"));
		Assert.NotNull(GameObject.Find("Model_sticks(Clone)"));
		// the second page (the first one's model gone), then the take-off run with the right stick locked
		p.Run("tap InfoWindowNext\nframes 60");
		Assert.Null(GameObject.Find("Model_sticks(Clone)"));
		p.Run("tap InfoWindowNext\nframes 260\nstick left 0 1\nframes 170");
		// The right stick is hidden through the take-off run, until the first ring's page.
		Assert.Null(GameObject.Find("RightStick"));
		// the first ring's page, then the right stick it opens
		Assert.Contains("InfoWindow/Title: \"PULL UP\"", p.Out("hud"));
		Assert.NotNull(GameObject.Find("Model_sticks(Clone)"));
		p.Run("tap InfoWindowNext\nframes 30");
		Assert.Null(GameObject.Find("Model_sticks(Clone)"));
		p.Run("stick right 0 -0.3\nframes 40\nstick right 0 0\nframes 300");
		// 2: both rings flown through in order.
		Assert.Equal(2, lesson.actual_trigger);
		Assert.Contains("gameEnd_window/Title: \"LESSON COMPLETED\"", p.Out("hud"));
		// the completed lesson's unlock saved under the Training mode's name, not Free Flight's
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Training_unlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("Airfield_Free Flight_unlock"));
		p.Run("tap EndNextButton\nframes 400");
		// Next started the second lesson.
		Assert.Equal(1, p.Find<TrainingModeController>().chosen_track);
	}

	[Fact]
	public void TheLastLessonCanBeChosenInTheMenu()
	{
		PlayerSession p = new PlayerSession();
		// Track 2 is the third and last lesson in the panel.
		p.StartGame(5, 2, 0);
		Assert.Equal(2, p.Find<TrainingModeController>().chosen_track);
	}
}
