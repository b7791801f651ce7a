/*
 * Serializable record of one music track's settings, with a copy constructor.
 */
using UnityEngine;
[System.Serializable]
public class MusicTrack
{
	public string resource_name;
	public bool  advanced_start_time;
	public bool will_loop;
	
	/// <summary>
	/// Throws NullReferenceException if mt is null.
	/// </summary>
	public MusicTrack(MusicTrack mt)
	{
		resource_name=mt.resource_name;
		advanced_start_time=mt.advanced_start_time;
		will_loop=mt.will_loop;
	}
}
