/*
 * Serializable list of tutorial lessons.
 */
using System;

[Serializable]
public class TutorialInfo
{
	public TutorialLesson[] lessons;
}
