/*
 * Holds two serializable flags, on and locked, with no behaviour.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class FanInfo
{
    public bool on = false;
    public bool locked = false;
}
