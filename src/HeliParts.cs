/*
 * Plain serializable holder for a helicopter's controller, rotor transforms and piece objects,
 * with no behaviour.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[Serializable()]
public class HeliParts
{
    public HeliController heliController;
    public UnityEngine.Transform mainRotor_axis;
    public UnityEngine.Transform[] mainRotors;
    public UnityEngine.Transform tailRotor;
    public UnityEngine.GameObject[] pieces;
}
