using System;

// One high-score board (one a track), made by MainGameSetup.HandleScoreboards from the tracks; its local
// scores are SubmitLocalScore's, under PlayerPrefs keys that start with boardId.
[Serializable]
public class scoreBoard
{
	public string title;

	public int boardId;

	public string gameCenter_id;

	// scores are times (MainGui's gameTime.intTime, lower is better) rather than points
	public bool times;

	public scoreBoard(string title, int board_id, string gameCenter_id, bool isTime)
	{
		this.title = title;
		boardId = board_id;
		this.gameCenter_id = gameCenter_id;
		times = isTime;
	}
}
