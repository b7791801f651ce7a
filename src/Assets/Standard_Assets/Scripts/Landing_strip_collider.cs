/*
 * Holds a reference to the LandingStrip this collider belongs to.
 */
using UnityEngine;
[System.Serializable]
public class Landing_strip_collider  : MonoBehaviour {
public LandingStrip this_strip;

public virtual void  Main (){}
}
