using System;
using UnityEngine;

// Signs the player in to Game Center when the menu starts, so that the achievements and
// leaderboards the menu shows (AchievementPanel.gameCenterSetup) can reach it.
[Serializable]
public class GameCenterSetup : MonoBehaviour
{
	virtual public void Start()
	{
		GameCenterBinding.authenticateLocalPlayer();
	}
}
