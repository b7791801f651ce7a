using Player;
using UnityEngine;
using Xunit;

// Plane combat down the runway: the truck, then the convoy; or the time runs out.
public class PlaneCombatTests
{
	// The mode's own tips come after the game's: one more page, then the countdown.
	static PlayerSession RaidOnTheHarrier()
	{
		return new PlayerSession().StartGame(6, 0, 0).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void ShootingTheTargetsInOrderCompletesTheTrack()
	{
		PlayerSession p = RaidOnTheHarrier();
		CombatModeController_plane mode = p.Find<CombatModeController_plane>();
		// the mode handed its AA gun the player
		Assert.Same(p.Find<SceneController_game>().planeScript.transform, Commands.Find("AAGun").GetComponent<TurretController>().target);
		p.Run("hold FireButton_1 4\nframes 200");
		// The first targets make 300; the warehouse adds 150 to reach 450.
		Assert.Equal(300, mode.actual_score);
		// the shots play the mode's own clip
		Assert.NotNull(p.Find<WeaponController>().shotAudio.lastOneShot);
		// the truck's fall turned the music to its second mood and track
		Assert.Equal(1, mode.musicController.actual_mood);
		Assert.Equal("flight_2", mode.musicController.audio_source.clip.name);
		// the warehouse beside the runway: locked with a click, the jet's turret turns to it and its shots hit
		p.Run("click Warehouse_Left\nframes 60");
		Assert.Equal("Warehouse_Left", Commands.Find("ChinTurret").GetComponent<TurretController>().target.name);
		Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
		p.Run("frames 400");
		Assert.True(Commands.Find("Warehouse").GetComponent<TargetController>().destroyed);
		Assert.Equal(450, mode.actual_score);
		Assert.Contains("gameEnd_window/Title: \"TRACK COMPLETED\"", p.Out("hud"));
		Assert.Equal(1, PlayerPrefs.GetInt("Airfield_Plane Combat_unlock"));
	}

	[Fact]
	public void TheBunkerFallsToGunFireAndItsWreckLeavesTheExplorerSpotUnfound()
	{
		PlayerSession p = new PlayerSession();
		// Track 1 only starts once the mode is unlocked.
		PlayerPrefs.SetInt("Airfield_Plane Combat_unlock", 1);
		p.StartGame(6, 1, 0).Fly().Run("tap InGameInfoNext\nframes 260");
		// fired from the take-off spot: the wreck is thrown ahead, toward the spot on the runway
		p.Run("hold FireButton_1 3\nframes 200");
		Assert.Equal(0, Commands.Find("Bunker").GetComponent<Target_obj_2>().life);
		// The bunker alone scores 150.
		Assert.Equal(150, p.Find<CombatModeController_plane>().actual_score);
		// The thrown wreck doesn't set off the spot on the runway.
		Assert.False(GameObject.Find("ExplorerSpot_Threshold").GetComponent<AchievementCollider>().triggered);
	}

	[Fact]
	public void TheTimeRunningOutEndsTheRaid()
	{
		PlayerSession p = RaidOnTheHarrier();
		p.Run("frames 3100");
		Assert.Contains("gameEnd_window/Title: \"TIME OVER... the targets got", p.Out("hud"));
		// A timeout marks the raid crashed.
		Assert.True(p.Find<CombatModeController_plane>().crashed);
		// a minute of AA fire and reloaded missiles on the plane in its safe area
		Assert.True(p.Logged("Missile DETONATE") && p.Logged("simple Hit(dmg = 2)"));
		Assert.Equal(0, p.Errors);
	}
}
