/*
 * Keeps per-board local high score tables in `PlayerPrefs` under the keys `boardId+"Name"+rank`,
 * `boardId+"Score"+rank` and `boardId+"Posted"+rank`, with ranks running from 1 to `maxScores`. A
 * board ranks either points, where higher is better, or times, where lower is better and a stored
 * 0 means empty. `AddLocalScore` asks the player for a name with the on-screen keyboard and then
 * inserts the entry. The `GetLocalScores` methods read a board back into the shared `localScore`
 * array. `Awake` must run first so that array exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SubmitLocalScore : MonoBehaviour 
{
	public scoreBoard[]           boards              = null;
	public int                    maxScores           = 10;
	public Score[]                localScore          = null;
	private bool                  virgin              = true;
	private string                tempName;
	private string                tempName2;
	private string                tempScore;
	private string                tempScore2;
	private string                tempPosted;
	private string                tempPosted2;
	public Score[]                onlineScore         = null;
	public GameObject             highScoreGUI        = null;
	private string                lastName;
	private int                   i;

	/// <summary>
	/// //////////////
	/// Awake
	/// /////////////////
	/// </summary>
	public virtual void Awake()
	{
		// initial the localscore arrays
		localScore = new Score[maxScores];
		// Entries of `onlineScore` stay null; only `localScore` gets `Score` objects.
		onlineScore = new Score[maxScores];
		
		for (int i = 0; i < maxScores; i ++)
			localScore[i] = new Score();
	}
	
	/// <summary>
	/// /////////////// ConvertTime
	/// </summary>
	// Convert time back from string
	public virtual string ConvertTime(string score)
	{
		// time needs converting
		string time;
		// Strings longer than nine characters are shown as dashes without being parsed.
		if (score.Length > 9) // error
		{
			time = "-----";
		}
		else if (int.Parse(score) == 0) // no score
		{
			time = "-----";
		}
		else
		{
			// The score is read as hundredths. For example, "12345" gives hsecs 45 and secs 123,
			// so mins is 3, hours is 2, and the result is "02 : 03 : 45".
			int secs = int.Parse(score);
			int hsecs = secs % 100;
			secs = (secs - hsecs) / 100;
			int mins = secs % 60;
			secs = (secs - mins) / 60;
			int hours = secs;
			time = string.Format("{0:00} : {1:00} : {2:00}", hours, mins, hsecs);
		}
		return time;
	}
	
	/// <summary>
	/// /////////////// isHighScore
	/// </summary>
	public virtual bool IsHighScore(int board, int score)
	{
		bool isHighScore = false;
		bool times = true;
		string name = null;
		// Compares against the entry stored at the last rank, `maxScores`. The score qualifies if
		// it beats that entry.
		int boardNum = boards[board].boardId;
		
		if (!boards[board].times && // if wanting points
			score > int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores, "0")))
			isHighScore = true;
		//highscore
		else if (boards[board].times == times && // if wanting time
			(score<int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores, "999999999")) ||
    	       int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores)) == 0))
			isHighScore = true;
		//first time playing
		return isHighScore;
	}
	
	/// <summary>
	/// /////////////// AddLocalScore
	/// </summary>
	public virtual IEnumerator AddLocalScore(int board, int score)
	{
		bool times = true;
		string name = null;
		int boardNum = boards[board].boardId;
		
		// check score is high score
		if ((!boards[board].times && // if wanting points
			score > int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores, "0"))) ||
			(boards[board].times == times && // if wanting time
			(score<int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores, "999999999")) ||
    	       int.Parse(PlayerPrefs.GetString(boardNum+"Score"+maxScores)) == 0)))
		{
			// Pre-fills the keyboard with the last name entered, if one was saved.
			if (PlayerPrefs.HasKey("LastName"))
				lastName = PlayerPrefs.GetString("LastName");
			
			// Load up keyboard and get user name
			iPhoneKeyboard keyboard = iPhoneKeyboard.Open(lastName, iPhoneKeyboardType.ASCIICapable);
			
		
			// wait until keyboard has finished
			while (keyboard.done == false)
			{
				// Waits one frame per loop until the player closes the keyboard, then hides
				// `highScoreGUI`.
				yield return null;
				if (keyboard.done == true)
				{
					highScoreGUI.active = false;
					break;
				}
			}
			
			name = keyboard.text;
			if (name == string.Empty) name = "Anonymous";
			
			PlayerPrefs.SetString("LastName", name);
			tempName = name;
			tempScore = score.ToString();
			tempPosted = "false";
			
			// Inserts the entry by carrying it down the ranks. At each rank the carried entry
			// beats, it swaps places with the stored one, which then becomes the carried entry, so
			// everything below shifts down and the last entry drops out. For example, with points
			// 500, 300, 100, a new 400 swaps at rank 2 and carries 300. That then swaps at rank 3
			// and carries 100, which is dropped.
			for (int i = 1; i <= maxScores; i ++)
			{
				if (!boards[board].times && // if wanting points
					int.Parse(tempScore) > int.Parse(PlayerPrefs.GetString(boardNum+"Score"+i, "0")))
				{
					tempName2 = PlayerPrefs.GetString(boardNum+"Name" +i, "---");
					tempScore2 = PlayerPrefs.GetString(boardNum+"Score"+i, "0");
					tempPosted2 = PlayerPrefs.GetString(boardNum+"Posted"+i, "true");
					PlayerPrefs.SetString(boardNum+"Name" +i, tempName);
					PlayerPrefs.SetString(boardNum+"Score"+i, tempScore);
					PlayerPrefs.SetString(boardNum+"Posted"+i, tempPosted);
					tempName = tempName2;
					tempScore = tempScore2;
					tempPosted = tempPosted2;
				}
				//highscore
				if (boards[board].times == times && // if wanting time
					(int.Parse(tempScore)<int.Parse(PlayerPrefs.GetString(boardNum+"Score"+i, "999999999")) ||
    	    	   int.Parse(PlayerPrefs.GetString(boardNum+"Score"+i)) == 0))
				{
					tempName2 = PlayerPrefs.GetString(boardNum+"Name" +i, "---");
					tempScore2 = PlayerPrefs.GetString(boardNum+"Score"+i, "0");
					tempPosted2 = PlayerPrefs.GetString(boardNum+"Posted"+i, "true");
					PlayerPrefs.SetString(boardNum+"Name" +i, tempName);
					PlayerPrefs.SetString(boardNum+"Score"+i, tempScore);
					PlayerPrefs.SetString(boardNum+"Posted"+i, tempPosted);
					tempName = tempName2;
					tempScore = tempScore2;
					tempPosted = tempPosted2;
				}
				//first time playing
			}
		}
	}
	
	///<summary>
	///FindBoard
	///</summary>
	public virtual int FindBoard(int id)
	{
		// Uses the field `i` as the loop counter. It returns the index of the board with `id`, or
		// 0 when none matches.
		for(i = 0; i < boards.Length; i ++)
			if(boards[i].boardId == id)
				return i;
		return 0;
	}
	
	/// <summary>
	/// /////////////// GetLocalScores
	/// </summary>
	public virtual void GetLocalScores(int board)
	{
		bool times = true;
		int boardNum = boards[board].boardId;
		
		// Rank `i+1` in `PlayerPrefs` fills `localScore[i]`. Missing ranks read as "---", "0" and
		// "true".
		for (int i = 0; i < maxScores; i ++)
		{
			localScore[i].name = PlayerPrefs.GetString(boardNum+"Name" +(i+1), "---");
			localScore[i].score = PlayerPrefs.GetString(boardNum+"Score"+(i+1), "0");
			localScore[i].posted = PlayerPrefs.GetString(boardNum+"Posted"+(i+1), "true");
			if (boards[board].times == times) // if times
				localScore[i].times = ConvertTime(localScore[i].score);
		}
	}
	
	/// <summary>
	/// Fills and returns the shared `localScore` array itself, so a later call overwrites results
	/// already handed out.
	/// </summary>
	public virtual Score[] GetLocalScores2(int board_id,bool isTime){
		int boardNum = board_id;
		for (int i = 0; i < maxScores; i ++)
		{
			localScore[i].name = PlayerPrefs.GetString(boardNum+"Name" +(i+1), "---");
			localScore[i].score = PlayerPrefs.GetString(boardNum+"Score"+(i+1), "0");
			localScore[i].posted = PlayerPrefs.GetString(boardNum+"Posted"+(i+1), "true");
			if (isTime) // if times
				localScore[i].times = ConvertTime(localScore[i].score);
		}
		return localScore;
		
	}
	
	/// <summary>
	/// Like the overload above, but leaves each entry's `times` unchanged.
	/// </summary>
	public virtual void GetLocalScores2(int board_id){
		int boardNum = board_id;
		for (int i = 0; i < maxScores; i ++)
		{
			localScore[i].name = PlayerPrefs.GetString(boardNum+"Name" +(i+1), "---");
			localScore[i].score = PlayerPrefs.GetString(boardNum+"Score"+(i+1), "0");
			localScore[i].posted = PlayerPrefs.GetString(boardNum+"Posted"+(i+1), "true");
		}
	}
}
