using System;

// One line of a score board, local (SubmitLocalScore) or online (ScoreBoardController.onlineScore);
// all text, as kept in PlayerPrefs.
[Serializable]
public class Score
{
	public string name;

	public string score;

	// "true" once the score is on the studio's score server
	public string posted;

	// the score shown as a time, for boards of times
	public string times;
}
