using System;
using System.Globalization;
using UnityEngine;

// The text the news server sends (HeliMessage, or debugString in debug) holds four parts
// split by '$':
//     version$message$button text$button url
// for example "1.2$New planes are out!$Get them$http://example.com/planes".
// version is a number with '.' as its decimal point, and news is shown only when its version is
// above the one already shown (CompareNews). The message may run over several lines. The news
// has a button only when its url has 4 characters or more (the rule LoadActualNews uses), so
// "1.3$Welcome back!$$" is news without a button. Parts left out are empty; an empty or
// unreadable text gives version 0, which is never newer.
public partial class NewsController
{
	virtual public void ParseString(string txt)
	{
		string[] parts = txt.Split('$');
		latest_news = new WebNews();
		float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out latest_news.version);
		latest_news.message_txt = NewsPart(parts, 1);
		latest_news.button_txt = NewsPart(parts, 2);
		latest_news.button_url = NewsPart(parts, 3);
		latest_news.hasButton = latest_news.button_url.Length >= 4;
	}
	
	private string NewsPart(string[] parts, int index)
	{
		if (index < parts.Length)
		{
			return parts[index].Trim();
		}
		return string.Empty;
	}
}
