using Player;
using UnityEngine;
using Xunit;

// The loader picks the device profile from the screen, sets its quality and splash, posts the
// device's details to the message server and goes on to the menu, the music and the poster kept.
public class LoaderTests
{
	[Fact]
	public void AFiveByFourScreenGetsTheFirstProfileOnTheWayToTheMenu()
	{
		using (LocalServer server = new LocalServer((path, body) => "Welcome"))
		{
			// The loader posts to the local server. The finally puts the URL and screen back so
			// later tests don't inherit them.
			LoaderScene.MessageUrl = server.Url + "message";
			Screen.width = 1280;
			Screen.height = 1024;
			try
			{
				PlayerSession p = new PlayerSession();
				p.Run("frames 5");
				// 5:4 is profile 0 (iPhone 3GS): resolution set-up 0, quality 1, its splash
				Assert.Equal("device_settings_real_ = 0", p.Out("prefs device_settings_real_"));
				Assert.Equal("device_settings = 0", p.Out("prefs device_settings"));
				Assert.Equal(1, (int)QualitySettings.currentLevel);
				Assert.Equal("splash_iphone", GameObject.Find("Splash").renderer.sharedMaterial.name);
				// The device's details go in the request body, which LocalServer records after the
				// path and a '?'.
				Assert.Contains(server.Requests, r => r.StartsWith("/message?") && r.Contains("Device="));
				p.Run("frames 100");
				Assert.Equal("scene 1 \"MainMenu\"", p.Out("scene"));
				Assert.True(p.Logged("Server Message: Welcome"));
				Assert.NotNull(p.Find<MusicController>());
				Assert.NotNull(p.Find<MessageTest>());
				Assert.Equal(0, p.Errors);
			}
			finally
			{
				Screen.width = 1024;
				Screen.height = 768;
				LoaderScene.MessageUrl = "http://127.0.0.1:1/message";
			}
		}
	}
}
