/*
 * Button that shows a mesh chosen by status index and calls MagnetButton on the controller passed
 * to Setup when a finger or mouse is released. Setup must run first.
 */
using System;
using UnityEngine;

[Serializable]
public class MagnetButton : MonoBehaviour
{
  public MeshFilter main_mesh;

  public Mesh[] buttonStatus;

  public bool ready;

  public CargoHookController cargoController;

  public int actual_status;

  public void Setup(CargoHookController reference)
  {
    cargoController = reference;
  }

  /// <summary>
  /// id must be a valid index into buttonStatus.
  /// </summary>
  public void SetStatus(int id)
  {
    actual_status = id;
    main_mesh.mesh = buttonStatus[actual_status];
  }

  public void FingerBegin(Touch evt)
  {
  }

  public void FingerEnd(Touch evt)
  {
    cargoController.MagnetButton();
  }

  public void OnMouseUp()
  {
    cargoController.MagnetButton();
  }

  public void Main()
  {
  }
}
