/*
 * A menu debug hook: Test1 applies debug_matchData to the scene controller's selection, and the
 * reference is cleared on destroy.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuDebugFunctions : MonoBehaviour
{
	public SceneController_menu sceneController;

	public MatchData debug_matchData;

	public virtual void Test1()
	{
		sceneController.SetSelectionBasedOnMatchInfo(debug_matchData);
	}

	public virtual void OnDestroy()
	{
		sceneController = null;
	}

	public virtual void Main()
	{
	}
}
