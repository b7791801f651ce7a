using System;
using System.Collections.Generic;
using UnityEngine;

// On the GameObject "FingerManager". Each frame it raycasts every new touch through touch_cam
// (changed with MyChangeCamera by GuiController and RocketModeController) and sends the object
// whose collider is under it FingerBegin, then FingerMove / FingerStatic / FingerEnd with the
// Touch while that finger stays down, wherever it goes (a held fire button, a dragged slider).
[Serializable]
public class FingerManager : MonoBehaviour
{
  public Camera touch_cam;

  private Dictionary<int, GameObject> touched_objs = new Dictionary<int, GameObject>();

  private RaycastHit hit;

  private GameObject obj;

  private int i;

  public void MyChangeCamera(Camera cam)
  {
    touch_cam = cam;
  }

  public void Update()
  {
    for (i = 0; i < Input.touchCount; i++)
    {
      Touch touch = Input.GetTouch(i);
      if (touch.phase == TouchPhase.Began)
      {
        if (Physics.Raycast(touch_cam.ScreenPointToRay(touch.position), out hit, touch_cam.farClipPlane, touch_cam.cullingMask))
        {
          obj = hit.collider.gameObject;
          touched_objs[touch.fingerId] = obj;
          obj.SendMessage("FingerBegin", touch, SendMessageOptions.DontRequireReceiver);
        }
      }
      else if (touched_objs.TryGetValue(touch.fingerId, out obj))
      {
        if (touch.phase == TouchPhase.Moved)
        {
          obj.SendMessage("FingerMove", touch, SendMessageOptions.DontRequireReceiver);
        }
        else if (touch.phase == TouchPhase.Stationary)
        {
          obj.SendMessage("FingerStatic", touch, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
          touched_objs.Remove(touch.fingerId);
          obj.SendMessage("FingerEnd", touch, SendMessageOptions.DontRequireReceiver);
        }
      }
    }
  }
}
