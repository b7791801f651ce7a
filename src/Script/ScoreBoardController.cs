using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The online high scores of the menu's track panel (SelectionPanelTrack).
// The local scores are SubmitLocalScore's, in PlayerPrefs: <boardId>Name<n>, <boardId>Score<n> and
// <boardId>Posted<n> ("true" or "false"), n = 1 .. maxScores, best first.
//
// The studio's score server, at serverURL; each request is an HTTP POST of form fields:
//   post a score:  action=post  board=<boardId>  name=<name>  score=<score>
//                  answer: the line "OK" once the score is stored; any other answer, or an HTTP error,
//                  means it is not stored (it stays unposted and is sent again next time).
//   get a board:   action=get   board=<boardId>  count=<n>  times=<1 or 0>
//                  answer: at most n lines "<score><TAB><name>", best first (times=1: lowest first,
//                  times=0: highest first). Scores are whole numbers: points, or times as MainGui's gameTime.intTime
//                  (minutes * 6000 + seconds * 100 + tenths).
[Serializable]
public class ScoreBoardController : MonoBehaviour
{
	public string serverURL;

	public SubmitLocalScore submitLocal;

	public static Score[] onlineScore;

	// waiting for the server's answer
	public bool connecting;

	public bool downloading;

	public bool uploadingScores;

	// posts the board's unposted local scores to the server and marks each one posted once stored;
	// with gameCenter, also reports the board's best local score to Game Center
	public virtual IEnumerator UploadLocalScores(int board_id, bool gameCenter)
	{
		if (gameCenter)
		{
			scoreBoard board = submitLocal.boards[submitLocal.FindBoard(board_id)];
			string best = PlayerPrefs.GetString(board_id + "Score1", "0");
			if (!string.IsNullOrEmpty(board.gameCenter_id) && best != "0")
				GameCenterBinding.reportScore(long.Parse(best), board.gameCenter_id);
		}
		for (int n = 1; n <= submitLocal.maxScores; n++)
		{
			if (PlayerPrefs.GetString(board_id + "Posted" + n, "true") != "false")
				continue;
			WWWForm form = new WWWForm();
			form.AddField("action", "post");
			form.AddField("board", board_id);
			form.AddField("name", PlayerPrefs.GetString(board_id + "Name" + n, "---"));
			form.AddField("score", PlayerPrefs.GetString(board_id + "Score" + n, "0"));
			connecting = true;
			WWW w = new WWW(serverURL, form);
			yield return w;
			connecting = false;
			if (!string.IsNullOrEmpty(w.error) || w.text.Trim() != "OK")
			{
				Debug.Log("ScoreBoardController   UploadLocalScores()   score not stored : " + (string.IsNullOrEmpty(w.error) ? w.text : w.error));
				break;
			}
			PlayerPrefs.SetString(board_id + "Posted" + n, "true");
		}
		uploadingScores = false;
	}

	// fetches the board's best count scores from the server into onlineScore (null when it cannot be had);
	// Game Center's own list is shown by Game Center (SelectionPanelTrack.ActivateGameCenter), so gameCenter
	// changes nothing here
	public virtual IEnumerator GetOnlineScores(int board_id, int count, bool isTime, bool gameCenter)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "get");
		form.AddField("board", board_id);
		form.AddField("count", count);
		form.AddField("times", isTime ? 1 : 0);
		connecting = true;
		WWW w = new WWW(serverURL, form);
		yield return w;
		connecting = false;
		if (!string.IsNullOrEmpty(w.error))
		{
			Debug.Log("ScoreBoardController   GetOnlineScores()   error : " + w.error);
			onlineScore = null;
		}
		else
			onlineScore = ParseScores(w.text, count, isTime);
		downloading = false;
	}

	private Score[] ParseScores(string txt, int count, bool isTime)
	{
		List<Score> list = new List<Score>();
		int val;
		foreach (string line in txt.Split('\n'))
		{
			string[] parts = line.TrimEnd('\r').Split(new char[] { '\t' }, 2);
			if (parts.Length < 2 || !int.TryParse(parts[0], out val))
				continue;
			Score s = new Score();
			s.score = parts[0];
			s.name = parts[1];
			s.posted = "true";
			if (isTime)
				s.times = submitLocal.ConvertTime(s.score);
			list.Add(s);
			if (list.Count == count)
				break;
		}
		return list.ToArray();
	}
}
