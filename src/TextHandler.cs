/*
 * Static helpers for fitting strings into fixed widths. Wrap breaks text into lines of at most
 * lineLength characters, splitting at the last space at or before that position and hard-cutting a
 * word when there is none. It joins the lines with newlines and, if lineNumber is not zero, cuts
 * the result to a character budget and adds an ellipsis. Working state is kept in shared static
 * fields that are reset on each call.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class TextHandler : MonoBehaviour
{
	[NonSerialized]
	public static UnityScript.Lang.Array lines;

	[NonSerialized]
	public static int j;

	[NonSerialized]
	public static int l;

	[NonSerialized]
	public static string result;

	[NonSerialized]
	public static string tmp_line;

	[NonSerialized]
	public static string result2;

	[NonSerialized]
	public static int space;

	public static string Wrap(string str, int lineLength, int lineNumber)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("TextHandler Start !!! ");
		}
		string wrapped;
		if (str.Length <= lineLength)
		{
			wrapped = str;
		}
		else
		{
			lines = new UnityScript.Lang.Array();
			j = 0;
			l = 0;
			while (true)
			{
				if (str.Length <= lineLength)
				{
					lines.Add(str);
					break;
				}
				bool splitAtSpace = false;
				// Scans back from index lineLength and drops the space it splits at. For example,
				// "hello world foo" with lineLength 8 splits at 5 into "hello", and the remaining
				// "world foo" splits again into "world" and "foo".
				for (j = lineLength; j >= 0; j--)
				{
					if (str.Substring(j, 1) == " ")
					{
						lines.Add(str.Substring(0, j));
						str = str.Substring(j + 1);
						splitAtSpace = true;
						break;
					}
				}
				if (!splitAtSpace)
				{
					lines.Add(str.Substring(0, lineLength));
					str = str.Substring(lineLength);
				}
			}
			result = null;
			tmp_line = null;
			for (l = 0; l < lines.length; l++)
			{
				tmp_line = lines[l] as string;
				result = RuntimeServices.op_Addition(result, tmp_line);
				if (l != lines.length - 1)
				{
					result = RuntimeServices.op_Addition(result, "\n");
				}
			}
			if (lineNumber == 0)
			{
				wrapped = result;
			}
			else
			{
				space = 0;
				// The budget is lineLength minus 2 for each line. For example, lineLength 20 and
				// lineNumber 2 give 36. Text of at least that length, counting newlines, keeps its
				// first 34 characters and gains "...".
				space = lineLength * lineNumber - 2 * lineNumber;
				result2 = null;
				if (result.Length < space)
				{
					wrapped = result;
				}
				else
				{
					wrapped = null;
					for (int i = 0; i < result.Length; i++)
					{
						if (i <= space - 3)
						{
							result2 = RuntimeServices.op_Addition(result2, result.Substring(i, 1));
						}
						else
						{
							result2 = RuntimeServices.op_Addition(result2, "...");
							wrapped = result2;
							break;
						}
					}
				}
			}
		}
		return wrapped;
	}

	public static int CountLines(string str)
	{
		// Counts the pieces between newlines, so an empty string counts as one line.
		return str.Split("\n"[0]).Length;
	}

	public static string ShortenText(string str, int space)
	{
		string strTemp = null;
		string result;
		// A string shorter than space is returned unchanged. Otherwise the first space-3
		// characters plus "..." are returned, so the result is exactly space long; for example, a
		// space of 10 keeps 7 characters.
		if (str.Length < space)
		{
			result = str;
		}
		else
		{
			result = null;
			for (int i = 0; i < str.Length; i++)
			{
				if (i < space - 3)
				{
					strTemp = RuntimeServices.op_Addition(strTemp, str.Substring(i, 1));
				}
				else
				{
					strTemp = RuntimeServices.op_Addition(strTemp, "...");
					result = strTemp;
					break;
				}
			}
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
