/*
 * A component with no behaviour; Update and Main both have empty bodies.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class KeyboardStick : MonoBehaviour
{
    public virtual void  Update ( )  {
    }
    public virtual void  Main ( )  {
    }
}
