/*
 * Only holds an array of FanController references.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class FansHandler : MonoBehaviour
{
    public FanController[] fans;
    public virtual void  Main ( )  {
    }
}
