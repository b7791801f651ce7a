/*
 * When clearPrefs is set, wipes all PlayerPrefs on the first Awake only, then stores 1 under
 * saveName so later runs skip the wipe.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPrefsWiper : MonoBehaviour
{
	public string saveName;

	public bool clearPrefs;

	public virtual void Awake()
	{
		if (clearPrefs && PlayerPrefs.GetInt(saveName) == 0)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt(saveName, 1);
		}
	}

	public virtual void Main()
	{
	}
}
