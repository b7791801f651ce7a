/*
 * Fills a multi-line info panel with a title, several content text meshes and optional images
 * instantiated at holder positions, and clears it again. UpdatePanel wraps a title longer than
 * title_length and each content string longer than content_length with TextHandler.Wrap. Images
 * are parented to this window and destroyed by ClearPanel. A second UpdatePanel without ClearPanel
 * overwrites the stored references, so ClearPanel then destroys only the newest images. MyNext
 * sends NextInfo to control_obj at most once per real-time second.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InfoWindow : MonoBehaviour
{
  public TextMesh title;

  public TextMesh[] content_txt;

  public ImgCont[] content_img;

  public int content_length;

  public int content_length_2;

  public int title_length;

  public GameObject control_obj;

  private string title_t;

  private string content_t;

  public int line_length;

  public int lines;

  public int title2_length;

  public SceneController_game sceneController;

  private string cnt;

  private string ttl;

  private int i;

  public bool stop;

  public float next_stop_time;

  public void Start()
  {
    // Unlike InGameInfoWindow, this replaces any controller assigned in the inspector.
    sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
  }

  public void OnEnable()
  {
    if (stop)
    {
      stop = false;
    }
  }

  public void UpdatePanel(string title_, string[] content_, ContentImage[] img_)
  {
    if (Debug.isDebugBuild)
    {
      Debug.Log("InfoWindow.js   UpdatePanel()    --- start ---");
    }

    if (title_.get_length() > title_length)
    {
      if (Debug.isDebugBuild)
      {
        Debug.Log("InfoWindow.js   UpdatePanel()    --- 1 ---");
      }

      ttl = title_;
      title_t = TextHandler.Wrap(ttl, title_length, 0);
    }
    else
    {
      title_t = title_;
    }

    if (Debug.isDebugBuild)
    {
      Debug.Log("InfoWindow.js     title_.length = " + title_.get_length());
      // In debug builds content_ needs at least one element, because this line indexes it
      // unconditionally.
      Debug.Log("InfoWindow.js     content_[0].length = " + content_[0].get_length());
    }

    title.text = title_t;
    i = 0;
    while (i < content_txt.get_length())
    {
      // Slots beyond the given strings, or holding null or empty text, are blanked. Example: with
      // three text meshes and two strings, slot 2 is cleared.
      if (content_txt.get_length() > i && content_.get_length() > i && !String.IsNullOrEmpty(content_[i]))
      {
        if (content_[i].get_length() > content_length)
        {
          if (Debug.isDebugBuild)
          {
            Debug.Log("InfoWindow.js   UpdatePanel()    --- 2 ---");
          }

          cnt = content_[i];
          if (Debug.isDebugBuild)
          {
            Debug.Log("InfoWindow.js   UpdatePanel()    --- 2.5 ---    cnt : " + cnt);
          }

          content_t = TextHandler.Wrap(cnt, content_length, 0);
        }
        else
        {
          content_t = content_[i];
        }

        if (Debug.isDebugBuild)
        {
          Debug.Log(" InfoWindow.js      - - - content_t : [ " + content_t + " ] ");
        }

        content_txt[i].text = content_t;
      }
      else
      {
        content_txt[i].text = String.Empty;
        if (Debug.isDebugBuild)
        {
          Debug.Log(" InfoWindow.js      ELSE........ no content....- - - content_t : [ " + content_t + " ] ");
        }
      }

      i++;
    }

    if (img_ != null)
    {
      i = 0;
      while (i < img_.get_length())
      {
        // Each image's pos selects the holder slot. Two images with the same pos overwrite the
        // stored reference, and only the last one is later destroyed.
        content_img[img_[i].pos].instantiated_obj = (GameObject)GameObject.Instantiate(img_[i].img, content_img[img_[i].pos].holder.position, Quaternion.identity);
        content_img[img_[i].pos].instantiated_obj.transform.parent = transform;
        i++;
      }
    }

    if (Debug.isDebugBuild)
    {
      Debug.Log("InfoWindow.js   UpdatePanel()    --- 3 ---");
    }
  }

  public void ClearPanel()
  {
    i = 0;
    while (i < content_img.get_length())
    {
      // Unity's object truth test skips slots that were never filled or are already destroyed.
      if ((bool)content_img[i].instantiated_obj)
      {
        UnityEngine.Object.Destroy(content_img[i].instantiated_obj);
      }

      i++;
    }

    i = 0;
    while (i < content_txt.get_length())
    {
      content_txt[i].text = String.Empty;
      i++;
    }

    title.text = String.Empty;
  }

  public void MyNext()
  {
    if ((bool)control_obj && !(Time.realtimeSinceStartup <= next_stop_time))
    {
      // One-second throttle, longer than InGameInfoWindow's 0.3 s.
      next_stop_time = Time.realtimeSinceStartup + 1f;
      control_obj.SendMessage("NextInfo", SendMessageOptions.DontRequireReceiver);
    }
  }

  public void StopControl()
  {
    stop = false;
  }

  public void Main()
  {
  }
}
