/*
 * Holds a damage bar's object, bone, position limits, green and red materials and renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageBar
{
  public GameObject obj;

  public Transform bone;

  public float max_pos;

  public float min_pos;

  public Material green_mat;

  public Material red_mat;

  public Renderer bar_renderer;
}
