/*
 * Serializable lesson record holding only a title.
 */
using System;

[Serializable]
public class TutorialLesson
{
	public string title;
}
