/*
 * Runs a transition scene. It makes sure a music controller exists, optionally shows a splash
 * matched to the screen resolution, cleans memory and then loads the next scene. Start waits 0.1
 * seconds and hands off to the SceneLoadProcedure coroutine. That coroutine loads a scene after
 * optional memory clearing, asset unloading and a waitTime-second pause. The next scene comes from
 * googlePlayNextLevel if it is set, otherwise from an existing PersistanceController, otherwise
 * from menuScenes indexed by device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class SplashInfo
{
	public Texture2D texture_;
	public Material material;
	public Vector3 mesh_scale;
	public GameObject obj_ref;
}

[Serializable]
public class NeutralScene0 : MonoBehaviour
{
	public bool splash_change;
	public SplashInfo[] splashScreens;
	public GameObject splash_obj;
	public string googlePlayNextLevel;
	public string chinaNextLevel;
	public PersistanceController persis;
	public ResolutionController resController;
	public string[] menuScenes;
	public int device;
	public int waitTime;
	private int actual_device;
	public GameObject musicController_prefab;
	public GameObject musicController_obj;
	public MusicController tmp_musicController;
	public MemoryCleaner memoryCleaner;
	public bool clearMemory;

	public virtual IEnumerator Start()
	{
		// Time.timeScale carries over between scenes, so it is set back to normal speed here.
		Time.timeScale = 1;
		tmp_musicController = (MusicController)global::UnityEngine.Object.FindObjectOfType(typeof(MusicController));
		if (tmp_musicController)
		{
			musicController_obj = tmp_musicController.gameObject;
		}
		else
		{
			musicController_obj = (GameObject)global::UnityEngine.Object.Instantiate(musicController_prefab);
		}
		// The splash is shown only when no PersistanceController is found. It indexes
		// splashScreens by the value CheckRes returns.
		if (global::UnityEngine.Object.FindObjectOfType(typeof(PersistanceController)))
		{
			persis = (PersistanceController)global::UnityEngine.Object.FindObjectOfType(typeof(PersistanceController));
		}
		else
		{
			actual_device = resController.CheckRes();
			Debug.Log("NeutralScene0.js   actual_device = " + actual_device);
			if (splash_change)
			{
				splashScreens[actual_device].obj_ref.active = true;
				splashScreens[actual_device].obj_ref.renderer.sharedMaterial = splashScreens[actual_device].material;
			}
		}
		yield return new WaitForSeconds(0.1f);
		StartCoroutine_Auto(SceneLoadProcedure());
	}

	public virtual IEnumerator SceneLoadProcedure()
	{
		Debug.Log("NeutralScene0      starting MemoryCleaner");
		if (memoryCleaner && clearMemory)
		{
			// Waits for the cleaner's coroutine to finish before references are released and
			// unused assets are unloaded.
			yield return StartCoroutine_Auto(memoryCleaner.ClearMemory());
		}
		if (musicController_obj)
		{
			musicController_obj.SendMessage("DeAssignReferences", SendMessageOptions.DontRequireReceiver);
		}
		yield return Resources.UnloadUnusedAssets();
		Debug.Log("NeutralScene0      ended MemoryCleaner");
		yield return new WaitForSeconds(waitTime);
		chinaNextLevel = googlePlayNextLevel;
		// A non-empty googlePlayNextLevel takes priority and ends the coroutine, skipping the
		// analytics events and both fallbacks below.
		if (!string.IsNullOrEmpty(googlePlayNextLevel))
		{
			Application.LoadLevel(googlePlayNextLevel);
			yield break;
		}
		// With a PersistanceController, the chosen scene, mode, track and plane are each sent as
		// an analytics event before its nextScene loads.
		if (persis)
		{
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Scene", "Selected", persis.nextScene);
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Mode", "Selected", persis.gameMode_resource);
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Track", "Selected", persis.actual_trackName);
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Plane", "Selected", persis.vehicle_resource);
			Application.LoadLevel(persis.nextScene);
		}
		else
		{
			// device is set through SetupResolution from DeviceInfo.res_setup. It is separate from
			// actual_device, which picks the splash.
			Application.LoadLevel(menuScenes[device]);
		}
	}

	public virtual void SetupResolution(DeviceInfo dv)
	{
		device = dv.res_setup;
	}

	public virtual void Main()
	{
		return;
	}
}
