/*
 * Title and content pair that InGameInfoWindow.UpdatePanel displays.
 */
using System;

[Serializable]
public class SimpleInfo
{
  public string title;

  public string content;
}
