using System;
using UnityEngine;

// One line of the score list in the menu's track panel (SelectionPanelTrack.scoreLine_prefab).
[Serializable]
public class ScorelineController : MonoBehaviour
{
	public TextMesh pos_disp;

	public TextMesh name_disp;

	public TextMesh score_disp;

	public virtual void Setup(string pos, string name_, string score, string times, bool isTime)
	{
		pos_disp.text = pos;
		name_disp.text = name_;
		score_disp.text = isTime ? times : score;
	}
}
