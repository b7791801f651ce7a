using System;
using UnityEngine;

// The game scene's achievements: the general ones (raised by AchievementCollider) and those of the
// track being played (handed over by the game mode); shows the popup of a completed one.
[Serializable]
public class AchievementManager : MonoBehaviour
{
	public Achievement[] general_achievements;

	// debug: start the general achievements (and the AchievementColliders) from nothing
	public bool reset_general;

	// the popup, with an AchievementDisplay, made at display_pos
	public GameObject display_prefab;

	public Transform display_pos;

	private SceneController_game sceneController;

	private GameObject tmp_obj;

	private int i;

	public virtual void StartSetup()
	{
		sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
		// The reset must come after this call, which gives each general achievement its save_name.
		StartSetup(general_achievements);
		if (reset_general)
		{
			for (i = 0; i < general_achievements.Length; i++)
				PlayerPrefs.SetFloat(general_achievements[i].save_name, 0);
		}
	}

	public virtual void StartSetup(Achievement[] achievements)
	{
		for (i = 0; i < achievements.Length; i++)
		{
			achievements[i].manager = this;
			// The PlayerPrefs key: gameCenter_id "lap1" is kept under "lap1_perc".
			achievements[i].save_name = achievements[i].gameCenter_id + "_perc";
		}
	}

	// before a track's achievements are checked: asks Game Center to sign the player in when there is
	// a connection and the player is not signed in yet, so that the reports that follow reach it
	public virtual void CheckLoginAndConnection()
	{
		if (appstore.internet_available() > 0 && GameCenterBinding.isGameCenterAvailable() && !GameCenterBinding.isPlayerAuthenticated())
			GameCenterBinding.authenticateLocalPlayer();
	}

	public virtual void ShowAchievement(string txt)
	{
		// display_prefab must carry an AchievementDisplay. sceneController is looked up only in
		// StartSetup(), not in StartSetup(Achievement[]).
		tmp_obj = (GameObject)Instantiate(display_prefab, display_pos.position, display_pos.rotation);
		((AchievementDisplay)tmp_obj.GetComponent(typeof(AchievementDisplay))).Setup(txt, sceneController);
	}
}
