/*
 * On start, allocates wanted_mb chunks, each holding 1024 arrays of 1024 bytes, so about one
 * megabyte per chunk. It then drops every reference, leaving the memory for the garbage collector
 * to reclaim.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class PreAllocator : MonoBehaviour
{
	public int wanted_mb;

	public PreAllocator()
	{
		wanted_mb = 1;
	}

	public virtual void Start()
	{
		object[] chunks = new object[wanted_mb];
		for (int i = 0; i < chunks.Length; i++)
		{
			chunks[i] = new object[1024];
			object[] itemsInChunk = new object[1024];
			for (int j = 0; j < 1024; j++)
			{
				itemsInChunk[j] = new byte[1024];
			}
			chunks[i] = itemsInChunk;
		}
		chunks = null;
	}

	public virtual void Main()
	{
	}
}
