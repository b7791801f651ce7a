/*
 * Next button for an InGameInfoWindow: it shows mesh 1 while pressed and mesh 0 otherwise, and on
 * release asks the window to advance.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameInfoNext : MonoBehaviour
{
  public InGameInfoWindow infoWindow;

  public Mesh[] meshes;

  public MeshFilter meshFilter;

  public int sound_id;

  public void OnEnable()
  {
    meshFilter.mesh = meshes[0];
  }

  public void FingerBegin()
  {
    meshFilter.mesh = meshes[1];
  }

  public void FingerEnd()
  {
    meshFilter.mesh = meshes[0];
    infoWindow.MyNext();
    // Only the touch release plays a sound; OnMouseUp just advances.
    infoWindow.sceneController.gui_audio.PlaySound(sound_id);
  }

  public void OnMouseDown()
  {
    meshFilter.mesh = meshes[1];
  }

  public void OnMouseUp()
  {
    meshFilter.mesh = meshes[0];
    infoWindow.MyNext();
  }

  public void Main()
  {
  }
}
