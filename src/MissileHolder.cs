/*
 * Serializable record pairing a holder transform with a loaded flag and a game object.
 */
using System;

[System.Serializable]
public class MissileHolder
{
    public UnityEngine.Transform holder;
    public bool loaded;
    public UnityEngine.GameObject obj;
}
