/*
 * Shows a wrapped achievement text and plays a sound, then after two seconds moves the object
 * vertically by speed_v per second. The object is destroyed once no camera sees it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class AchievementDisplay : MonoBehaviour
{
    public string desc_text;
    public TextMesh desc_disp;
    public int desc_line_length;
    public bool ready = false;
    public float speed_v;
    float startTime;
    public virtual void  Setup ( string txt, SceneController_game sceneController )  
    {
        this.desc_disp.text = TextHandler.Wrap(txt, this.desc_line_length, 0);
        this.ready = true;
        // The movement in Update starts only once Time.time passes this moment, two seconds after
        // Setup.
        this.startTime = Time.time + 2;
        sceneController.gui_audio.PlaySound(0);
    }
    public virtual void  Update ( )  
    {
        if ( ! ( Time.time <= this.startTime ) )          {
            Vector3 position = this.transform.position;
            position.y = this.transform.position.y + this.speed_v * Time.deltaTime;
            this.transform.position = position;
        }
    }
    public virtual void  OnBecameInvisible ( )  
    {
        UnityEngine.Object.DestroyImmediate(this.gameObject);
    }
    public virtual void  Main ( )  {
    }
}
