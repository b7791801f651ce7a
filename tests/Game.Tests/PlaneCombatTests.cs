using Player;
using UnityEngine;
using Xunit;

// J11: plane combat down the runway: the truck, then the convoy; or the time runs out.
public class PlaneCombatTests
{
	// The mode's own tips come after the game's: one more page, then the countdown.
	static PlayerSession RaidOnTheHarrier()
	{
		PlayerSession p = new PlayerSession();
		return p.StartGame(6, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void ShootingTheTargetsInOrderCompletesTheTrack()
	{
		PlayerSession p = RaidOnTheHarrier();
		CombatModeController_plane mode = p.Find<CombatModeController_plane>();
		// the mode handed its AA gun the player
		Assert.Same(p.Find<SceneController_game>().planeScript.transform, Commands.Find("AAGun").GetComponent<TurretController>().target);
		p.Run("hold FireButton_1 4\nframes 200");
		Assert.Equal(300, mode.actual_score);
		Assert.Contains("gameEnd_window/Title: \"TRACK COMPLETED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Plane Combat_unlock"));
	}

	[Fact]
	public void TheTimeRunningOutEndsTheRaid()
	{
		PlayerSession p = RaidOnTheHarrier();
		p.Run("frames 3100");
		Assert.Contains("gameEnd_window/Title: \"TIME OVER... the targets got", p.Out("hud"));
		Assert.True(p.Find<CombatModeController_plane>().crashed);
		// a minute of AA fire and reloaded missiles on the plane in its safe area
		Assert.True(p.Logged("Missile DETONATE") && p.Logged("simple Hit(dmg = 2)"));
		Assert.Equal(0, p.Errors);
	}
}
