using Player;
using Xunit;

// In the heli combat mode the gun and the bombs hit the track's targets, which report to the mode.
public class WeaponTests
{
	// The mode's own tips come after the game's: one more page, then the countdown.
	static PlayerSession RaidFromThePad(bool coaxial)
	{
		// the vehicle panel opens on the Heli 450 with the pro filter on; pressed, it shows the coaxial
		return new PlayerSession().StartGame(1, 0, 0, coaxial).Fly().Run("tap InGameInfoNext\nframes 260");
	}

	[Fact]
	public void GunFireDestroysTheBunkerAhead()
	{
		PlayerSession p = RaidFromThePad(false);
		CombatModeController mode = p.Find<CombatModeController>();
		Target_obj bunker = Commands.Find("Bunker_1").GetComponent<Target_obj>();
		p.Run("hold FireButton_1 3\nframes 10");
		// Resistance can overshoot below zero, so the check is <= 0.
		Assert.True(bunker.resistance <= 0, "the bunker has " + bunker.resistance + " left");
		Assert.Equal(100, mode.actual_score);
		Assert.Equal(1, mode.killed_important);
	}

	[Fact]
	public void BombBlastHitsOnlyWhatIsInRange()
	{
		PlayerSession p = RaidFromThePad(true);
		// Climb at 0.5 for 150 frames, ease to 0.2, then tap fire once and let 200 frames pass.
		p.Run("stick left 0 0.5\nframes 150\nstick left 0 0.2\ntap FireButton_1\nframes 200");
		CombatModeController mode = p.Find<CombatModeController>();
		Assert.True(Commands.Find("Bunker_2").GetComponent<Target_obj>().resistance <= 0, "the bunker by the pad is standing");
		// Bunker_1 keeps exactly 30, so the blast that flattened Bunker_2 stopped short of it.
		Assert.Equal(30, Commands.Find("Bunker_1").GetComponent<Target_obj>().resistance);
		Assert.Equal(1, mode.killed_important);
	}
}
