/*
 * Serializable data: an advanced flag and two arrays of text meshes.
 */
using System;
using UnityEngine;

[Serializable]
public class InfoPanel
{
  public bool isAdvanced;

  public TextMesh[] text_line_1;

  public TextMesh[] text_line_2;
}
