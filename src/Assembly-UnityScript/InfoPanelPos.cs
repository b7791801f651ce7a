/*
 * Serializable holder for one float array of info panel positions.
 */
using System;

[Serializable]
public class InfoPanelPos
{
  public float[] infoPanel_pos;
}
