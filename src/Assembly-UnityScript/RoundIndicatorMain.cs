/*
 * Holds a round indicator's on state, type, LED tie flag and controller.
 */
using System;

[Serializable]
public class RoundIndicatorMain
{
  public bool on;

  public int indicator_type;

  public bool led_tied_to_indicator;

  public RoundIndicator indicatorController;
}
