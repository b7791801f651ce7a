/*
 * Holds one on-screen message's controller, object, text mesh and busy flag.
 */
using System;
using UnityEngine;

[Serializable]
public class OnScreenMessage
{
  public OnScreenMessageController contr;

  public GameObject obj;

  public bool busy;

  public TextMesh textMesh;
}
