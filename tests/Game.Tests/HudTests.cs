/*
 * Starts sessions through the menu, runs frame scripts and checks the race timers, the mini-map
 * pointer, the pause map's camera and the music. Most checks read the "hud" text dump through
 * Line; others read scene objects and saved prefs.
 */
using UnityEngine;
using Xunit;

// The HUD's texts, the overhead map, the music.
public class HudTests
{
	/// <summary>
	/// Finds the first "name: " line in the HUD dump and returns its value, or null if there is
	/// none. The substring also skips the opening quote, and Trim drops the closing one, so
	/// `ScorePanel/Score1_info: "19"` gives 19.
	/// </summary>
	static string Line(PlayerSession p, string name)
	{
		foreach (string l in p.Out("hud").Split('\n')) if (l.StartsWith(name + ": ")) return l.Substring(name.Length + 3).Trim('"');
		return null;
	}

	[Fact]
	public void TimerTextsFollowTheRacesCountdownAndClock()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(2, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// Mode 2 is the race, and its countdown starts near 20 seconds.
		int left = int.Parse(Line(p, "ScorePanel/Score1_info"));
		Assert.InRange(left, 18, 20);
		p.Run("frames 250");
		// 250 frames take exactly 5 seconds off the countdown and put 5 seconds on the clock, so
		// the session runs at 50 frames a second.
		Assert.Equal(left - 5, int.Parse(Line(p, "ScorePanel/Score1_info")));
		Assert.StartsWith("00 : 05", Line(p, "ScorePanel/Score2_info"));
	}

	[Fact]
	public void MiniMapPointerMovesUpTheScreenAsThePlaneRunsNorth()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly();
		MiniMap map = p.Find<MiniMap>();
		Transform plane = p.Find<SceneController_game>().smoothedTarget;
		float z = plane.position.z, y = map.pointer.position.y;
		p.Run("stick left 0 1\nframes 300");
		Assert.True(plane.position.z > z + 50);
		// The expected pointer shift is the distance run north scaled from scenario metres to map
		// units. For example, 60 m on a map 200 high for a side of 1200 m gives 10; the range
		// allows 5% either way.
		float expected = (plane.position.z - z) * map.mapSize.y / map.realScenarioSide.y;
		Assert.InRange(map.pointer.position.y - y, expected * 0.95f, expected * 1.05f);
	}

	[Fact]
	public void PauseOpensTheMapWhichPansAndZoomsAndClosesOnResume()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly().Run("tap PauseButton\nframes 50");
		Camera mapCam = GameObject.Find("MapCamera").camera, mainCam = GameObject.Find("Main Camera").camera;
		Transform plane = p.Find<SceneController_game>().planeScript.transform, sign = GameObject.Find("PlayerSign").transform;
		Assert.False(mainCam.enabled);
		Assert.Equal(plane.position.x, sign.position.x, 2);
		Assert.Equal(plane.position.z, mapCam.transform.position.z, 2);
		Vector3 centred = mapCam.transform.position;
		// A drag of (100, 50) moves the camera by twice that and the other way: -200 on x and -100
		// on z.
		p.Run("drag BlackScreen 100 50\nframes 5");
		Assert.Equal(centred.x - 200, mapCam.transform.position.x, 1);
		Assert.Equal(centred.z - 100, mapCam.transform.position.z, 1);
		// a small pinch moves the camera a little from where it was centred
		p.Run("pinch -20\nframes 5");
		Assert.Equal(centred.y + 100, mapCam.transform.position.y, 1);
		// A large pinch leaves the camera at a height of 200, with the player sign scaled to 5.
		p.Run("pinch 800\nframes 5");
		Assert.Equal(200, mapCam.transform.position.y, 1);
		Assert.Equal(5, sign.localScale.x, 1);
		p.Run("tap ResumeButton\nframes 50");
		Assert.True(mainCam.enabled);
		Assert.False(mapCam.gameObject.activeInHierarchy);
	}

	[Fact]
	public void MusicMovesToTheNextTrackThePauseThemeAndTheSlidersVolume()
	{
		PlayerSession p = new PlayerSession();
		p.StartGame(0, 0, 0).Fly();
		AudioSource music = p.Find<MusicController>().audio_source;
		string first = music.clip.name;
		// 1800 frames, 36 seconds at 50 a second, are enough for the next track to start.
		p.Run("frames 1800");
		Assert.NotEqual(first, music.clip.name);
		p.Run("tap PauseButton\nframes 100");
		Assert.Equal("pause_theme", music.clip.name);
		p.Run("tap SettingsButton\nframes 50\ndrag MusicSlider -60 0\nframes 10");
		// The slider drag lowers the volume and saves it under slider_2, and the music takes the
		// saved value.
		Assert.Equal(PlayerPrefs.GetFloat("slider_2"), music.volume);
		Assert.InRange(music.volume, 0.2f, 0.3f);
	}
}
