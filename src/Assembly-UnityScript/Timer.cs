/*
 * Holds a timer's start and play time, its minute, second and fraction parts, and its text
 * display.
 */
using System;
using UnityEngine;

[Serializable]
public class Timer
{
  public float startTime;

  public float playTime;

  public int minutes;

  public int seconds;

  public int fraction;

  public TextMesh text_disp;

  public int intTime;
}
