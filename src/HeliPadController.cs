/*
 * Spins the radar transform about its Y axis each frame, at 130 degrees per second times
 * radar_speed.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[Serializable()]
public class HeliPadController : MonoBehaviour
{
    public int id;
    public UnityEngine.Transform startPosition;
    public UnityEngine.Transform radar;
    public float radar_speed;
    public SceneController_game sceneController;
    public virtual void Update()
    {
        this.radar.Rotate(0, 130 * UnityEngine.Time.deltaTime * this.radar_speed, 0);
    }
    public virtual void Main()
    {
    }
}
