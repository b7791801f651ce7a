/*
 * On start, posts the device's unique identifier, model and OS name as form fields to serverURL.
 * It then logs either the request error or any non-empty reply text.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MessageTest : MonoBehaviour
{
	public string serverURL = "http://apps.studio.example/heli/message";

	public virtual IEnumerator getMessage()
	{
		WWWForm form = new WWWForm();
		form.AddField("UID", iPhoneSettings.uniqueIdentifier);
		form.AddField("Device", iPhoneSettings.model);
		form.AddField("OS", iPhoneSettings.systemName);
		WWW w = new WWW(serverURL, form);
		yield return w;
		if (!string.IsNullOrEmpty(w.error))
		{
			Debug.Log(RuntimeServices.op_Addition("There was an error getting the server message: ", w.error));
		}
		// The reply is logged only when there was no error and the body is not empty, so an error
		// never also logs a message.
		if (w != null && string.IsNullOrEmpty(w.error) && !string.IsNullOrEmpty(w.text))
		{
			Debug.Log(RuntimeServices.op_Addition("Server Message: ", w.text));
		}
	}

	public virtual void Start()
	{
		StartCoroutine(getMessage());
	}

	public virtual void Main()
	{
	}
}
