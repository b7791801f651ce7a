/*
 * Keeps only one of two material textures loaded: pausing clears material 0 and loads material 1's
 * resource, and unpausing does the reverse.
 */
using System;
using UnityEngine;

[Serializable]
public class GuiTextureLoader : MonoBehaviour
{
  public MatText[] mats;

  public void PauseGame()
  {
    mats[0].mat.mainTexture = null;
    mats[1].mat.mainTexture = (Texture)Resources.Load(mats[1].text_res);
    // Runs after the other texture is cleared, so the texture just dropped can be freed once
    // nothing else references it.
    Resources.UnloadUnusedAssets();
  }

  public void UnPauseGame()
  {
    mats[1].mat.mainTexture = null;
    mats[0].mat.mainTexture = (Texture)Resources.Load(mats[0].text_res);
    Resources.UnloadUnusedAssets();
  }

  public void Main()
  {
  }
}
[Serializable]
public class MatText
{
  public Material mat;

  public string text_res;
}
