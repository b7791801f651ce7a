/*
 * Each ChangeQualityLevel call moves to the next entry in quality_levels, wrapping to 0 after the
 * last, applies that level and shows the new index as an on-screen message. Start needs an object
 * named SceneController with a SceneController_game component.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class SwitchGraphicMode : MonoBehaviour
{
	public QualityLevel[] quality_levels;

	public int actual;

	private bool @lock;

	public SceneController_game sceneController;

	public virtual void Start()
	{
		sceneController = (SceneController_game)GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
	}

	public virtual void ChangeQualityLevel()
	{
		if (!@lock)
		{
			@lock = true;
			actual++;
			// With three levels, actual goes 1, 2, then 0.
			if (actual >= quality_levels.Length)
			{
				actual = 0;
			}
			QualitySettings.currentLevel = quality_levels[actual];
			sceneController.main_gui.OnScreenMessageDisplay(RuntimeServices.op_Addition("ChangeQualityLevel() :  ", actual), 0, true);
			@lock = false;
		}
	}

	public virtual void Main()
	{
	}
}
