/*
 * Pairs an image holder transform with the object instantiated at it.
 */
using System;
using UnityEngine;

[Serializable]
public class ImgCont
{
  public Transform holder;

  public GameObject instantiated_obj;
}
