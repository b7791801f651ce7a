/*
 * Holds a countdown's start, end and remaining time and its text display.
 */
using System;
using UnityEngine;

[Serializable]
public class CountdownTimer
{
  public float startTime;

  public TextMesh text_disp;

  public float time_left;

  public float endTime;
}
