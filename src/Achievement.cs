using System;
using UnityEngine;

// One achievement. A track's achievements (the tracks of RaceModeController, CombatModeController_plane,
// TrainingModeController, PlaneCombatController) are set up by AchievementManager.StartSetup(Achievement[])
// when the track starts and checked when it is finished; the general ones (AchievementManager.general_achievements)
// grow each time an AchievementCollider is first reached.
// Its progress, in percent, is kept in PlayerPrefs under gameCenter_id + "_perc"; each rise is reported to
// Game Center, and reaching 100 shows the AchievementDisplay popup.
[Serializable]
public class Achievement
{
	public string gameCenter_id;

	// the text the popup shows
	public string description;

	// completed by finishing the track in at most target (in the units of MainGui's gameTime.intTime: minutes * 6000 + seconds * 100 + tenths)
	public bool isTime;

	// completed by finishing the track with a score of at least target
	public bool isScore;

	// finishing the track brings it to its fixed percentage
	public bool isFixedPercentage;

	public int target;

	// the percentage Completed() brings it to, or that AddPerc() adds
	public float percentage = 100;

	/// <summary>
	/// Set by AchievementManager.StartSetup and null until then, so Report needs that setup first.
	/// </summary>
	[NonSerialized]
	public string save_name;

	[NonSerialized]
	public AchievementManager manager;

	public virtual void CheckTimeScore(int val)
	{
		// A time is met at or under target, a score at or over it; with isTime and target 3000,
		// 2950 completes and 3050 does not.
		if (isTime ? val <= target : val >= target)
			Completed();
	}

	public virtual void Completed()
	{
		Report(percentage);
	}

	public virtual void AddPerc()
	{
		// Adds to the stored value, and Report caps the sum, so 80 stored plus 30 stores 100.
		Report(PlayerPrefs.GetFloat(save_name) + percentage);
	}

	private void Report(float perc)
	{
		perc = Mathf.Min(perc, 100);
		// Only a rise is stored and reported. Once 100 is stored every later call returns here, so
		// the popup shows once.
		if (perc <= PlayerPrefs.GetFloat(save_name))
			return;
		PlayerPrefs.SetFloat(save_name, perc);
		GameCenterBinding.reportAchievement(gameCenter_id, perc);
		if (perc >= 100)
			manager.ShowAchievement(description);
	}
}
