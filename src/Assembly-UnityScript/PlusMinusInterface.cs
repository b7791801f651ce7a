/*
 * Describes a named plus/minus control: its id, off flag and connected controller numbers.
 */
using System;

[Serializable]
public class PlusMinusInterface
{
  public string name;

  public bool off;

  public int id;

  public int[] connected_controllers;
}
