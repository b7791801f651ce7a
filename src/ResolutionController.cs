/*
 * Chooses an entry in dev_info for the current device and passes it to any SetupResolution
 * receiver on this object. It saves the entry's res_setup under dev_saveName and its device_id
 * under dev_saveName plus "_real_" in PlayerPrefs, then returns res_setup. CheckResOld chooses by
 * exact screen width and iOS generation. CheckRes chooses by the width-to-height ratio and also
 * applies the entry's frame rate. dev_info needs at least five entries for CheckResOld and seven
 * for CheckRes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ResolutionController : MonoBehaviour
{
	public bool debug;

	public int debug_dev;

	public DeviceInfo[] dev_info;

	public string dev_saveName;

	public int device;

	public int device_res;

	public int device_id;

	public int power;

	[NonSerialized]
	public static bool resolutionSetted;

	[NonSerialized]
	public static float resolutionFactor = 1f;

	private bool found;

	public virtual int CheckResOld()
	{
		Debug.Log("CheckResOld !!!!!!!");
		if (!debug)
		{
			// A width other than 480, 960 or 1024 leaves device at its previous value.
			if (Screen.width == 480)
			{
				device = 0;
				Debug.Log("ResolutionController.js      >>>>3GS generation  DETECTED <<<<<  ");
			}
			else if (Screen.width == 960)
			{
				if (iPhoneSettings.generation != iPhoneGeneration.Unknown && iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen)
				{
					device = 4;
					Debug.Log("ResolutionController.js      >>>> iPod Touch 4g  DETECTED <<<<<  ");
				}
				else
				{
					device = 1;
					Debug.Log("ResolutionController.js      >>>> iPhone 4  DETECTED <<<<<  ");
				}
			}
			else if (Screen.width == 1024)
			{
				if (iPhoneSettings.generation != iPhoneGeneration.Unknown && iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
				{
					device = 2;
					Debug.Log("ResolutionController.js      >>>> IPAD 1 DETECTED <<<<<  ");
				}
				else
				{
					device = 3;
					Debug.Log("ResolutionController.js      >>>> IPAD 2  DETECTED <<<<<  ");
				}
			}
		}
		else
		{
			device = debug_dev;
		}
		Debug.Log(RuntimeServices.op_Addition("ResolutionController.js    >>>>> device = ", device));
		gameObject.SendMessage("SetupResolution", dev_info[device], SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt(dev_saveName, dev_info[device].res_setup);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(dev_saveName, "_real_"), dev_info[device].device_id);
		return dev_info[device].res_setup;
	}

	public virtual int CheckRes()
	{
		Debug.Log(">>>>>>>>>>>>>>>>>>>>> ResolutionController.js   >>>>>>>>>>> >>>>> start <<<<<<< = ");
		found = false;
		// debug is forced off here, so the branch below never runs and this method ignores
		// debug_dev.
		debug = false;
		if (debug)
		{
			device = debug_dev;
			found = true;
		}
		if (!found)
		{
			float w = Screen.currentResolution.width;
			float h = Screen.currentResolution.height;
			float relation = w / h;
			// The ratio decides the device. A ratio strictly between 1.3 and 1.4 gives 3; for
			// example, 1024x768 is 1.333. A ratio of 1.5 or more gives 6; for example, 960x640 is
			// 1.5 and 1136x640 is 1.775. Any other ratio, such as exactly 1.3 or 1.45, gives 0.
			if (relation <= 1.3f || relation >= 1.4f)
			{
				if (relation < 1.5f || relation >= 1.6f)
				{
					if (relation >= 1.6f)
					{
						device = 6;
					}
					else
					{
						device = 0;
					}
				}
				else
				{
					device = 6;
				}
			}
			else
			{
				device = 3;
			}
			Debug.LogWarning(relation);
		}
		Debug.LogWarning(RuntimeServices.op_Addition("ResolutionController.js    >>>>> device = ", device));
		gameObject.SendMessage("SetupResolution", dev_info[device], SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt(dev_saveName, dev_info[device].res_setup);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(dev_saveName, "_real_"), dev_info[device].device_id);
		// Only CheckRes sets Application.targetFrameRate, taking it from the chosen entry's
		// framePerSecond.
		Application.targetFrameRate = dev_info[device].framePerSecond;
		return dev_info[device].res_setup;
	}

	public virtual void Main()
	{
	}
}
