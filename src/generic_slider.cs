/*
 * Drives an on-screen slider. Its level, normally 0 to 1, moves an indicator along local x and a
 * bar along local z, is shown as text and is saved to PlayerPrefs. OnEnable loads the level and
 * maps the indicator's local start and end to screen pixels to get the touch range; FingerMove
 * turns a touch x inside that range into a level. Unless overrideSaveName is set, the save key is
 * built from slider_id. With it set, slider_save_name is used as given and is read by
 * OverridedSaveNameLoad.
 */
using System;
using UnityEngine;

[Serializable]
public class generic_slider : MonoBehaviour
{
	public int slider_id;

	public bool overrideSaveName;

	public ResolutionController resolutionController;

	public TextMesh text_display;

	public Transform slider_indicator;

	public float indicator_start;

	public float indicator_end;

	public float indicator_length;

	public Transform slider_bar;

	public float slider_bar_start;

	public float slider_bar_end;

	public float slider_bar_length;

	public string slider_save_name;

	public float screen_left;

	public float screen_right;

	public Vector2 screen_iPhone;

	public Vector2 screen_iPad;

	public float actual_level;

	public float touch_area_min;

	public float touch_area_max;

	public float touch_area_length;

	private float diff;

	private float scale_calc1;

	private string tmp_string;

	/// <summary>
	/// Loads the level like OnEnable but leaves the touch range untouched. SetSliderPos saves the
	/// level back, so the 0.5 default gets stored.
	/// </summary>
	public virtual void Setup()
	{
		if (!this.overrideSaveName)
		{
			this.slider_save_name = "slider_" + this.slider_id;
			// A missing key reads as 0. Any value of 0 or below falls back to 0.5, so a level of
			// exactly 0 is never restored.
			if (PlayerPrefs.GetFloat(this.slider_save_name) > 0)
			{
				this.actual_level = PlayerPrefs.GetFloat(this.slider_save_name);
			}
			else
			{
				this.actual_level = 0.5f;
			}
		}
		this.SetSliderPos(this.actual_level);
	}

	public virtual void OnEnable()
	{
		this.resolutionController = (ResolutionController)GameObject.Find("SceneController").GetComponent(typeof(ResolutionController));
		if (!this.overrideSaveName)
		{
			this.slider_save_name = "slider_" + this.slider_id;
			if (PlayerPrefs.GetFloat(this.slider_save_name) > 0)
			{
				this.actual_level = PlayerPrefs.GetFloat(this.slider_save_name);
			}
			else
			{
				this.actual_level = 0.5f;
			}
		}
		// Devices 3 and 4 use the screen_iPad extents; every other device uses the screen_iPhone
		// ones.
		if (this.resolutionController.device != 3 && this.resolutionController.device != 4)
		{
			this.scale_calc1 = this.screen_iPhone.x + this.screen_iPhone.y * -1;
			// A local x of c maps to pixel width*(x−c)/(x−y), so extents .x and .y are the local x
			// at the left and right screen edges. Example: extents (10, −10), width 960,
			// indicator_start 5 gives 960/20*5 = 240 px.
			this.touch_area_min = Screen.width / this.scale_calc1 * (this.indicator_start * -1 + this.screen_iPhone.x);
			this.touch_area_max = Screen.width / this.scale_calc1 * (this.indicator_end * -1 + this.screen_iPhone.x);
		}
		else
		{
			this.scale_calc1 = this.screen_iPad.x + this.screen_iPad.y * -1;
			this.touch_area_min = Screen.width / this.scale_calc1 * (this.indicator_start * -1 + this.screen_iPad.x);
			this.touch_area_max = Screen.width / this.scale_calc1 * (this.indicator_end * -1 + this.screen_iPad.x);
		}
		// With these negated lengths, start − length*level equals start + (end − start)*level.
		// Level 0 sits at start and level 1 at end, for both indicator and bar.
		this.indicator_length = (this.indicator_end - this.indicator_start) * -1;
		this.slider_bar_length = (this.slider_bar_end - this.slider_bar_start) * -1;
		this.touch_area_length = this.touch_area_max - this.touch_area_min;
		this.SetSliderPos(this.actual_level);
	}

	public virtual void OverridedSaveNameLoad()
	{
		// Takes the stored value with no 0.5 fallback and does not write it back.
		this.actual_level = PlayerPrefs.GetFloat(this.slider_save_name);
		Vector3 localPosition = this.slider_indicator.transform.localPosition;
		localPosition.x = this.indicator_start - this.indicator_length * this.actual_level;
		this.slider_indicator.transform.localPosition = localPosition;
		Vector3 barPosition = this.slider_bar.transform.localPosition;
		barPosition.z = this.slider_bar_start - this.slider_bar_length * this.actual_level;
		this.slider_bar.transform.localPosition = barPosition;
		this.TextDisplay();
	}

	public virtual void SetSliderPos(float lvl)
	{
		this.actual_level = lvl;
		if (Debug.isDebugBuild)
		{
			Debug.Log("SLider : " + this.slider_save_name + " level : " + this.actual_level);
		}
		// A negative level leaves indicator and bar where they are but is still displayed and
		// saved.
		if (this.actual_level >= 0)
		{
			Vector3 localPosition = this.slider_indicator.transform.localPosition;
			localPosition.x = this.indicator_start - this.indicator_length * this.actual_level;
			this.slider_indicator.transform.localPosition = localPosition;
			Vector3 barPosition = this.slider_bar.transform.localPosition;
			barPosition.z = this.slider_bar_start - this.slider_bar_length * this.actual_level;
			this.slider_bar.transform.localPosition = barPosition;
		}
		this.TextDisplay();
		PlayerPrefs.SetFloat(this.slider_save_name, this.actual_level);
	}

	public virtual void FingerMove(Touch touch)
	{
		if (touch.position.x > this.touch_area_min && touch.position.x < this.touch_area_max)
		{
			// Example: touch range 240 to 720 px and a touch at 480 gives level 0.5. Touches
			// outside the open range keep the old level, which is still saved.
			this.actual_level = (touch.position.x - this.touch_area_min) / this.touch_area_length;
			Vector3 localPosition = this.slider_indicator.transform.localPosition;
			localPosition.x = this.indicator_start - this.indicator_length * this.actual_level;
			this.slider_indicator.transform.localPosition = localPosition;
			Vector3 barPosition = this.slider_bar.transform.localPosition;
			barPosition.z = this.slider_bar_start - this.slider_bar_length * this.actual_level;
			this.slider_bar.transform.localPosition = barPosition;
		}
		this.TextDisplay();
		PlayerPrefs.SetFloat(this.slider_save_name, this.actual_level);
	}

	public virtual void TextDisplay()
	{
		if (this.text_display != null)
		{
			// The level text is cut to four characters, e.g. 0.5234 shows as 0.52.
			this.tmp_string = string.Empty + this.actual_level;
			if (this.tmp_string.Length > 4)
			{
				this.tmp_string = this.tmp_string.Substring(0, 4);
			}
			this.text_display.text = string.Empty + this.tmp_string;
		}
	}

	public virtual void FingerEnd()
	{
		PlayerPrefs.SetFloat(this.slider_save_name, this.actual_level);
		this.TextDisplay();
	}
}
