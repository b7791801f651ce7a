/*
 * Relays a touch or mouse release to InfoWindow.MyNext, which throttles repeated presses.
 */
using System;
using UnityEngine;

[Serializable]
public class InfoWindowNextButton : MonoBehaviour
{
  public InfoWindow infoWindow;

  public void FingerEnd()
  {
    infoWindow.MyNext();
  }

  public void OnMouseUp()
  {
    infoWindow.MyNext();
  }

  public void Main()
  {
  }
}
