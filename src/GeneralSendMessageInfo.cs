/*
 * Holds an inspector-configured message that is sent to a GameObject through Unity's SendMessage
 * or BroadcastMessage. The message can carry no argument or one float, string or int argument.
 * Send triggers Setup on first use; Setup resolves the target by name only when none is assigned.
 * Broadcast reaches the target and its children, while a plain send reaches only the target's own
 * components. DontRequireReceiver suppresses errors when no method matches.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneralSendMessageInfo
{
	public string name;
	public string desc;
	public bool active;
	public string functionToCall;
	public GameObject targetObject;
	public string targetObjectNameLoockup;

	public ValueSendType sendValue;

	public bool broadcast;
	public float floatValue;
	public string stringValue;
	public int intValue;

	/// <summary>
	/// Set once Setup has run, whether or not the name lookup found an object, so a failed lookup
	/// is not repeated.
	/// </summary>
	public bool settedUp = false;

	public virtual void Setup()
	{
		if (active && !targetObject)
			targetObject = GameObject.Find(targetObjectNameLoockup);
		settedUp = true;
	}

	public virtual void Send()
	{
		if (!settedUp)
			Setup();

		// Inactive entries, or entries with no resolved target, send nothing.
		if (active && targetObject)
			if (broadcast)
			{
				if (sendValue == ValueSendType.None)
					targetObject.BroadcastMessage(functionToCall, SendMessageOptions.DontRequireReceiver);
				else
					if (sendValue == ValueSendType.Float)
						targetObject.BroadcastMessage(functionToCall, floatValue, SendMessageOptions.DontRequireReceiver);
				else
						if (sendValue == ValueSendType.Text)
							targetObject.BroadcastMessage(functionToCall, stringValue, SendMessageOptions.DontRequireReceiver);
				else
							if (sendValue == ValueSendType.Int)
								targetObject.BroadcastMessage(functionToCall, intValue, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				if (sendValue == ValueSendType.None)
					targetObject.SendMessage(functionToCall, SendMessageOptions.DontRequireReceiver);
				else
					if (sendValue == ValueSendType.Float)
						targetObject.SendMessage(functionToCall, floatValue, SendMessageOptions.DontRequireReceiver);
				else
						if (sendValue == ValueSendType.Text)
							targetObject.SendMessage(functionToCall, stringValue, SendMessageOptions.DontRequireReceiver);
				else
							if (sendValue == ValueSendType.Int)
								targetObject.SendMessage(functionToCall, intValue, SendMessageOptions.DontRequireReceiver);
			}
	}
}
