/*
 * Fills the title and content text of an in-game info panel, wrapping content longer than
 * content_length through TextHandler.Wrap. Requests to advance go to control_obj as a NextInfo
 * message, at most one per 0.3 seconds of real time. Start looks up the scene controller by name
 * only when none is assigned; next buttons play their sounds through its gui_audio.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InGameInfoWindow : MonoBehaviour
{
  public TextMesh content_txt;

  public TextMesh title_txt;

  public int content_length;

  public GameObject control_obj;

  private string content_t;

  public int line_length;

  public int lines;

  public SceneController_game sceneController;

  private string cnt;

  private string ttl;

  public bool stop;

  public float next_stop_time;

  public void Start()
  {
    if (!sceneController)
    {
      sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
    }
  }

  public void OnEnable()
  {
    if (stop)
    {
      stop = false;
    }
  }

  public void UpdatePanel(string title_, string content)
  {
    if (Debug.isDebugBuild)
    {
      Debug.Log("InGameInfoWindow.js   UpdatePanel()    --- start ---");
    }

    // Content exactly content_length long is shown unwrapped.
    if (content.get_length() > content_length)
    {
      cnt = content;
      content_t = TextHandler.Wrap(cnt, content_length, 0);
    }
    else
    {
      content_t = content;
    }

    content_txt.text = content_t;
    // A null or empty title leaves the previous title showing, while content is always replaced.
    if (!String.IsNullOrEmpty(title_))
    {
      title_txt.text = title_;
    }
  }

  public void UpdatePanel(SimpleInfo info)
  {
    if (Debug.isDebugBuild)
    {
      Debug.Log("InGameInfoWindow.js   UpdatePanel()    --- start ---");
    }

    if (info.content.get_length() > content_length)
    {
      cnt = info.content;
      content_t = TextHandler.Wrap(cnt, content_length, 0);
    }
    else
    {
      content_t = info.content;
    }

    content_txt.text = content_t;
    if (!String.IsNullOrEmpty(info.title))
    {
      title_txt.text = info.title;
    }
  }

  public void ClearPanel()
  {
    content_txt.text = String.Empty;
    title_txt.text = String.Empty;
  }

  public void MyNext()
  {
    // realtimeSinceStartup ignores Time.timeScale, so the throttle also works while game time is
    // stopped. Example: a press at 10.0 s sets next_stop_time to 10.3, and a press at 10.2 s is
    // ignored.
    if ((bool)control_obj && !(Time.realtimeSinceStartup <= next_stop_time))
    {
      next_stop_time = Time.realtimeSinceStartup + 0.3f;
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
