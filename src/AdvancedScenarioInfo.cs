/*
 * Serializable scenario grouping game modes and a tutorial; DeAssign cascades into each game mode.
 */
using System;

[Serializable]
public class AdvancedScenarioInfo
{
	public string title;

	public AdvancedGameModeInfo[] gameModes;

	public TutorialInfo tutorial;

	public virtual void DeAssign()
	{
		for (int i = 0; i < gameModes.Length; i++)
		{
			gameModes[i].DeAssign();
		}
	}
}
