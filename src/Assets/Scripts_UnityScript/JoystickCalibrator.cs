/*
 * A component with no behaviour; its only method is empty.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class JoystickCalibrator : MonoBehaviour
{
    public virtual void  Main ( )  {
    }
}
