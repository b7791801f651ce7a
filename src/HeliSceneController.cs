/*
 * Empty MonoBehaviour: its Update and Main methods do nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[Serializable()]
public class HeliSceneController : MonoBehaviour
{
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
