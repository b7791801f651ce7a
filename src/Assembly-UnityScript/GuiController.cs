/*
 * Runs the in-game GUI. It slides windows in and out over real time, toggles the pause state with
 * the map, dispatches button ids to the scene controller, and places GUI objects for each device.
 * Start calls Setup, which finds the scene controller, camera controller and listeners; GuiAction
 * and the pause methods depend on these references. Each window carries flags that the MoveWindow
 * coroutine and DoMoveWindow both read and write: check marks a move in progress, moving keeps the
 * coroutine's loop running, and isActive records whether the window is shown.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GuiController : MonoBehaviour
{
  /// <summary>
  /// Setup uses indices 1 and 2 directly, so the array needs at least three entries.
  /// </summary>
  public MyWindow[] windows;

  public MainCameraController cameraController;

  public SceneController_game sceneController;

  public AudioListener gui_audio_list;

  public AudioListener game_audio_list;

  public GuiObj[] gui_objects;

  public Camera controls_cam;

  public Camera gui_cam;

  public Camera map_cam;

  public bool hasMap;

  public GameMapController mapController;

  public GameObject finger_manager_obj;

  public AudioSource music_source;

  public SettingsController settings_gui;

  /// <summary>
  /// Loop index for SetupRes.
  /// </summary>
  private int i;

  public bool gamePaused;

  public GameObject black_screen;

  public bool pauseMenu;

  public void OnDestroy()
  {
    int gui;
    gui = 0;
    while (gui < gui_objects.get_length())
    {
      gui_objects[gui].Dispose();
      gui++;
    }

    gui = 0;
    while (gui < windows.get_length())
    {
      windows[gui].Dispose();
      gui++;
    }

    mapController = null;
    sceneController = null;
    cameraController = null;
    black_screen = null;
  }

  public void Start()
  {
    Setup();
  }

  public void Setup()
  {
    // The game audio listener is taken from the object named "Main Camera"; PauseGame and
    // UnPauseGame swap it with gui_audio_list.
    sceneController = (SceneController_game)FindObjectOfType(typeof(SceneController_game));
    cameraController = sceneController.cameraController;
    finger_manager_obj = GameObject.Find("FingerManager");
    game_audio_list = (AudioListener)GameObject.Find("Main Camera").GetComponent(typeof(AudioListener));
    // Window 2 is forced active with its children. Window 1 receives "Setup" before it is
    // deactivated, and no error is raised if nothing handles the message.
    if (!windows[2].obj.active)
    {
      windows[2].obj.SetActiveRecursively(true);
    }
    windows[1].obj.SendMessage("Setup", SendMessageOptions.DontRequireReceiver);
    windows[1].obj.active = false;
  }

  /// <summary>
  /// device indexes every object's positions and sizes arrays. Null or empty arrays are skipped,
  /// and any other array must be longer than device. For example, device 1 uses positions[1] and
  /// sizes[1].
  /// </summary>
  public void SetupRes(int device)
  {
    i = 0;
    while (i < gui_objects.get_length())
    {
      if (gui_objects[i].positions != null && gui_objects[i].positions.get_length() > 0)
      {
        gui_objects[i].obj.transform.localPosition = gui_objects[i].positions[device];
      }

      if (gui_objects[i].sizes != null && gui_objects[i].sizes.get_length() > 0)
      {
        gui_objects[i].obj.transform.localScale = gui_objects[i].sizes[device];
      }

      i++;
    }
  }

  public void Update()
  {
  }

  public void MoveWindow(int id, bool close_window, int close_window_id)
  {
    StartCoroutine(MoveWindow(id, close_window, close_window_id, true));
  }

  /// <summary>
  /// check acts as a busy flag: a call for a window that is already moving does nothing until
  /// DoMoveWindow clears it. When close_window is set, window close_window_id slides out and is
  /// deactivated first. Window id is then toggled: a shown, active window slides out and is
  /// deactivated, and otherwise it is activated and slides in.
  /// </summary>
  public System.Collections.IEnumerator MoveWindow(int id, bool close_window, int close_window_id, bool FUCK_UNITY)
  {
    if (Debug.isDebugBuild)
    {
      Debug.Log("[Gui Controller] MoveWindow(" + id + ")" + windows[id].check);
    }

    if (!windows[id].check)
    {
      windows[id].check = true;
      windows[id].fadeTime = 0;
      if (close_window)
      {
        windows[close_window_id].fadeTime = 0;
        windows[close_window_id].fadeStartTime = Time.realtimeSinceStartup;
        windows[close_window_id].moving = true;
        while (windows[close_window_id].moving)
        {
          DoMoveWindow(close_window_id, false);
          yield return null;
        }

        windows[close_window_id].obj.SetActive(false);
      }

      // Waits one frame between closing the other window and moving this one.
      yield return null;
      // The clock restarts here, so this window's timing ignores the time spent closing the other
      // window.
      windows[id].fadeStartTime = Time.realtimeSinceStartup;
      if (windows[id].isActive && windows[id].obj.active)
      {
        windows[id].moving = true;
        while (windows[id].moving)
        {
          DoMoveWindow(id, false);
          yield return null;
        }

        windows[id].obj.SetActive(false);
      }
      else
      {
        windows[id].obj.SetActive(true);
        windows[id].moving = true;
        // Only vertical windows have y set to end_pos before sliding in; side windows keep their
        // current position.
        Vector3 localPosition = windows[id].obj.transform.localPosition;
        localPosition.y = windows[id].end_pos;
        if (!windows[id].isSide)
          windows[id].obj.transform.localPosition = localPosition;
        while (windows[id].moving)
        {
          DoMoveWindow(id, true);
          yield return null;
        }
      }
    }
  }

  public void MoveWindow(GameObject obj)
  {
  }

  /// <summary>
  /// Advances one frame of a window move. Side windows move on x and the others move on y. Moving
  /// in uses linear Lerp from start_pos to end_pos, and moving out uses SmoothStep from end_pos
  /// back to start_pos. When a move finishes, moving and check are cleared and isActive is set to
  /// match the direction.
  /// </summary>
  public void DoMoveWindow(int id, bool moveIn)
  {
    if (!windows[id].moving)
    {
      if (Debug.isDebugBuild)
      {
        Debug.Log("[Gui Controller]    DoMoveWindow() ----   windows[" + id + "].moving : " + windows[id].moving);
      }
    }
    else
    {
      // Elapsed real time is divided by half of fadeSpeed and clamped to 0..1. For example,
      // fadeSpeed 1 with 0.25 s elapsed gives 0.5. Real time keeps the animation running while
      // timeScale is 0.
      windows[id].fadeTime = Mathf.Clamp((Time.realtimeSinceStartup - windows[id].fadeStartTime) / (windows[id].fadeSpeed / 2), 0f, 1f);
      if (windows[id].isSide)
      {
        if (moveIn)
        {
          Vector3 localPosition = windows[id].obj.transform.localPosition;
          localPosition.x = Mathf.Lerp(windows[id].start_pos, windows[id].end_pos, windows[id].fadeTime);
          windows[id].obj.transform.localPosition = localPosition;
          // Side windows finish once x equals the target position.
          if (windows[id].obj.transform.localPosition.x == windows[id].end_pos)
          {
            windows[id].isActive = true;
            windows[id].moving = false;
            windows[id].check = false;
          }
        }
        else
        {
          Vector3 localPosition = windows[id].obj.transform.localPosition;
          localPosition.x = Mathf.SmoothStep(windows[id].end_pos, windows[id].start_pos, windows[id].fadeTime);
          windows[id].obj.transform.localPosition = localPosition;
          if (windows[id].obj.transform.localPosition.x == windows[id].start_pos)
          {
            windows[id].isActive = false;
            windows[id].moving = false;
            windows[id].check = false;
          }
        }
      }
      else if (moveIn)
      {
        Vector3 localPosition = windows[id].obj.transform.localPosition;
        localPosition.y = Mathf.Lerp(windows[id].start_pos, windows[id].end_pos, windows[id].fadeTime);
        windows[id].obj.transform.localPosition = localPosition;
        // Vertical windows moving in finish on fadeTime reaching 1, not on position.
        if (windows[id].fadeTime == 1f)
        {
          if (Debug.isDebugBuild)
          {
            Debug.Log("[Gui Controller] DoMoveWindow(" + id + ")  ENDED !!!! 3");
          }

          windows[id].isActive = true;
          windows[id].moving = false;
          windows[id].check = false;
        }
      }
      else
      {
        Vector3 localPosition = windows[id].obj.transform.localPosition;
        localPosition.y = Mathf.SmoothStep(windows[id].end_pos, windows[id].start_pos, windows[id].fadeTime);
        windows[id].obj.transform.localPosition = localPosition;
        // Vertical windows moving out finish once y equals start_pos.
        if (windows[id].obj.transform.localPosition.y == windows[id].start_pos)
        {
          if (Debug.isDebugBuild)
          {
            Debug.Log("[Gui Controller] DoMoveWindow(" + id + ")  ENDED !!!! 4");
          }

          windows[id].isActive = false;
          windows[id].moving = false;
          windows[id].check = false;
        }
      }
    }
  }

  /// <summary>
  /// id 0 toggles pause together with the map, 1 retries, 2 changes the camera, 3 releases
  /// gameStart_hold, 4 sends "Next" to the game mode root, and 5 loads the menu. Any other id does
  /// nothing.
  /// </summary>
  public void GuiAction(int id)
  {
    if (Debug.isDebugBuild)
    {
      Debug.Log("[GUI CONTROLLER] GuiAction()    id : " + id);
    }

    if (id == 0)
    {
      if (!gamePaused)
      {
        PauseGame();
        ActivateMap();
        pauseMenu = true;
      }
      else
      {
        pauseMenu = false;
        UnPauseGame();
        DeactivateMap();
      }
    }

    if (id == 1)
    {
      StartCoroutine_Auto(sceneController.main_gui.Retry());
    }

    if (id == 2)
    {
      cameraController.ChangeCamera();
    }

    if (id == 3)
    {
      sceneController.gameStart_hold = false;
    }

    if (id == 4)
    {
      sceneController.actual_gameMode_root.SendMessage("Next");
    }

    if (id == 5)
    {
      StartCoroutine_Auto(sceneController.main_gui.LoadMenu());
    }
  }

  public void PauseGame()
  {
    Debug.Log("PauseGame  GUICOntroller");
    // Listeners are swapped only when both exist, so a destroyed listener leaves audio unchanged.
    if ((bool)game_audio_list && (bool)gui_audio_list)
    {
      game_audio_list.enabled = false;
      gui_audio_list.enabled = true;
    }

    sceneController.PauseGame();
    StartCoroutine_Auto(sceneController.musicController.InGameMenuMusicIn());
    if ((bool)finger_manager_obj)
    {
      // The finger manager is switched to the GUI camera for input during pause; UnPauseGame
      // switches it back to controls_cam.
      finger_manager_obj.SendMessage("MyChangeCamera", gui_cam, SendMessageOptions.DontRequireReceiver);
    }

    black_screen.active = true;
    gamePaused = true;
    // Time is frozen only in single player.
    if (!sceneController.multiplayerOn)
    {
      Time.timeScale = 0f;
    }
  }

  public void UnPauseGame()
  {
    if ((bool)game_audio_list && (bool)gui_audio_list)
    {
      gui_audio_list.enabled = false;
      game_audio_list.enabled = true;
    }

    sceneController.UnPauseGame();
    StartCoroutine_Auto(sceneController.musicController.InGameMenuMusicOut());
    if ((bool)finger_manager_obj)
    {
      finger_manager_obj.SendMessage("MyChangeCamera", controls_cam, SendMessageOptions.DontRequireReceiver);
    }

    // Unpausing always restores timeScale to 1, even in multiplayer where it was never set to 0.
    Time.timeScale = 1f;
    gamePaused = false;
    black_screen.active = false;
  }

  /// <summary>
  /// The map object is activated before ShowMap, and DeactivateMap reverses this order.
  /// </summary>
  public void ActivateMap()
  {
    if (hasMap && (bool)mapController)
    {
      mapController.gameObject.active = true;
      mapController.ShowMap();
    }
  }

  public void DeactivateMap()
  {
    if (hasMap && (bool)mapController)
    {
      mapController.HideMap();
      mapController.gameObject.active = false;
    }
  }

  public void Main()
  {
  }
}
