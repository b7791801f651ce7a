/*
 * Drives the main menu with sent messages and keys, then reads panel texts from the HUD dump,
 * saved prefs and the loaded scene. The tests cover a locked track and its unlocking, the back
 * key, a store purchase that is answered unpaid, and news fetched from a LocalServer. Static URLs
 * and the internet setting are put back in finally blocks, because later sessions read them.
 */
using Player;
using UnityEngine;
using Xunit;

// The menu's panels, the store that answers unpaid, the news.
public class MenuTests
{
	[Fact]
	public void PanelsGoBackAndForthRefuseALockedTrackAndStartTheChosenOne()
	{
		PlayerSession p = new PlayerSession();
		// 150 frames let the menu come up; then the scenario and the first game mode are chosen,
		// which opens the track panel.
		p.Run("frames 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20\nsend GameModeSelect MySelect\nframes 20");
		p.Run("send TrackSelect MyNext\nframes 5");
		Assert.Contains("TrackSelect/SelectText: \"LOCKED\"", p.Out("hud"));
		// Selecting the locked track does not start it: the panel shows Lake.
		p.Run("send TrackSelect MySelect\nframes 20");
		Assert.Contains("TrackSelect/Title: \"Lake\"", p.Out("hud"));
		p.Run("key escape\nframes 30");
		Assert.Contains("GameModeSelect/Title: \"Free Flight\"", p.Out("hud"));

		// progress unlocks the track: the next time the menu is set up, it can be chosen
		PlayerPrefs.SetInt("Airfield_Free Flight_unlock", 1);
		p.Run("send GameModeSelect MySelect\nframes 20");
		// Reloading scene 1 sets the menu up again, so it reads the unlock pref that was just
		// saved.
		Application.LoadLevel(1);
		p.Run("frames 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20\nsend GameModeSelect MySelect\nframes 20");
		Assert.Contains("TrackSelect/Title: \"Lake\"", p.Out("hud"));
		Assert.Contains("TrackSelect/SelectText: \"SELECT\"", p.Out("hud"));
		// One MyNext on the vehicle panel picks the drone; 400 frames give the game scene time to
		// load.
		p.Run("send TrackSelect MySelect\nframes 100\nsend HeliSelect MyNext\nsend HeliSelect MySelect\nframes 400");
		Assert.Equal("scene 2 \"Airfield\"", p.Out("scene"));
		// The menu's choices reach the game scene through the PersistanceController.
		PersistanceController persis = p.Find<PersistanceController>();
		Assert.Equal("Drone", persis.vehicle_resource);
		Assert.Equal("FreeFlight", persis.gameMode_resource);
		Assert.Contains("BlackPanel/Title2: \"Lake\"", p.Out("hud"));
		Assert.True(p.Find<SceneController_game>().planeScript.isDrone);
	}

	[Fact]
	public void BackPressedTwiceQuicklyFromTheGameModesReachesTheMainPanel()
	{
		PlayerSession p = new PlayerSession();
		p.Run("frames 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20");
		// Two escapes only 2 frames apart must still land on the main panel without logging an
		// error.
		p.Run("key escape\nframes 2\nkey escape\nframes 20");
		Assert.Equal("MainPanel", p.Find<UIPanelManager>().CurrentPanel.name);
		Assert.Equal(0, p.Errors);
	}

	[Fact]
	public void TheStoreAnswersUnpaidAndTheItemStaysLocked()
	{
		PlayerSession p = new PlayerSession();
		p.Run("internet on\nframes 150\nsend PanelManager BringIn ScenarioSelect\nframes 20\nsend ScenarioSelect MySelect\nframes 20\nsend GameModeSelect MySelect\nframes 20\nsend TrackSelect MySelect\nframes 100");
		// With the pro filter on, the third vehicle is a paid one, and its button reads "BUY"
		// followed by two spaces.
		p.Run("send HeliSelect ProFilterButtonPress\nsend HeliSelect MyNext\nsend HeliSelect MyNext\nframes 5");
		Assert.Contains("HeliSelect/SelectText: \"BUY  \"", p.Out("hud"));
		p.Run("send HeliSelect MySelect\nframes 20");
		Assert.Contains("HeliSelect/LoadText: \"Something went wrong...\"", p.Out("hud"));
		// Restoring transactions and selecting again still unlocks nothing, and the session stays
		// in the menu scene.
		p.Run("frames 150\nsend SceneController RestoreTransactions\nframes 20\nsend HeliSelect MySelect\nframes 20");
		Assert.False(p.Find<dlcmanager>().unlockables[0].unlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("com.rcflight.spitfire"));
		Assert.Equal("scene 1 \"MainMenu\"", p.Out("scene"));
	}

	[Fact]
	public void NewsComeFromTheNewsServerOnlyWithAConnection()
	{
		// Paths ending in /message get a news record split by "$": a number, the message, the
		// button text and a link. Every other path gets "OK".
		using (LocalServer news = new LocalServer((path, body) => path.EndsWith("/message") ? "2.5$Big update: the Harrier is out!$Read more$http://example.com/harrier" : "OK"))
		{
			MenuScene.NewsUrl = news.Url + "news";
			try
			{
				PlayerSession offline = new PlayerSession();
				offline.Run("frames 200");
				// With the internet setting at its default, the menu makes no request to the news
				// server at all.
				Assert.Empty(news.Requests);

				appstore.internetSetting = 1;
				PlayerSession p = new PlayerSession();
				p.Run("frames 200\nsend NewsWindow Display\nframes 10");
				Assert.Contains("NewsWindow/Message: \"Big update: the Harrier is out!\"", p.Out("hud"));
				Assert.Contains("NewsButtonText: \"Read more\"", p.Out("hud"));
				// The menu fetches its news from NewsUrl with "/message" appended.
				Assert.Contains("/news/message", news.Requests);
				p.Run("send NewsWindow CloseButton");
				Assert.False(GameObject.Find("NewsWindow"));
			}
			finally
			{
				// Port 1 on the loopback address leaves the URLs pointing at nothing for later
				// tests.
				appstore.internetSetting = 0;
				MenuScene.NewsUrl = "http://127.0.0.1:1/news";
			}
		}
	}
}
