/*
 * When any collider enters this object's trigger, it passes its configured floor number and height
 * limit to the scene controller's FloorSetup. Start must run first, because it finds that
 * controller by name.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class Floor_Trigger : MonoBehaviour
{
    public SceneController_game sceneController;
    public int thisFloor = 0;
    public float max_height = 0f;
    // Use this for initialization
    public virtual void  Start ( )  
    {
        this.sceneController = (SceneController_game) GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
    }
    public virtual void  OnTriggerEnter ( Collider collision )  
    {
        this.sceneController.FloorSetup(this.max_height, this.thisFloor);
    }
    public virtual void  Main ( )  {
    }
}
