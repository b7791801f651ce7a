/*
 * Static helpers for a Unity scene. They cover de-duplicated adds to UnityScript arrays, text
 * dumps of int arrays, collecting and toggling every object under a root, whole-file byte reads
 * and writes, bilinear texture resizing, int-to-byte conversion, DNS lookup logging, and a
 * coroutine wait. Most methods stand alone. GatherObjects produces the array that
 * DeactivateObjects and ActivateObjects take.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using Array = UnityScript.Lang.Array;

[Serializable]
public class FrozenGeneralTools : MonoBehaviour
{
	[NonSerialized]
	static int byteIndex;

	/// <summary>
	/// Scans linearly with Boo's equality operator and appends only when no equal element exists.
	/// The same array instance is returned, so callers can chain or reassign.
	/// </summary>
	public static Array ArrayAddWithCheck(int val, Array array)
	{
		for (int a = 0; a < array.length; ++a)
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[a], val))
				return array;
		array.Add(val);
		return array;
	}

	/// <summary>
	/// Vector3 variant of the de-duplicating add, with the same linear scan and same-instance
	/// return.
	/// </summary>
	public static Array ArrayAddWithCheck(Vector3 val, Array array)
	{
		for (int a = 0; a < array.length; ++a)
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[a], val))
				return array;
		array.Add(val);
		return array;
	}
	
	public static String IntArrayPrinter(int[] tgt)
	{
		// Starting from null means an empty input returns null, while C# string concatenation
		// turns null plus text into text for non-empty input.
		String txt = null;
		for (int a = 0; a < tgt.Length; ++a)
		    txt += "\n " + tgt[a];
		return txt;
	}

	public static GameObject[] GatherObjects(GameObject ROOT, GameObject[] OBJS)
	{
		int a;
	    // Passing true includes inactive descendants. Unity's GetComponentsInChildren also returns
	    // ROOT's own Transform, so ROOT is element 0 of the result.
	    Transform[] tarr = (Transform[]) new Array((IEnumerable) ROOT.GetComponentsInChildren(typeof (Transform), true)).ToBuiltin(typeof (Transform));

		if (tarr != null)
		{
			// The passed-in OBJS is discarded and replaced by a fresh array sized to the transform
			// count.
			OBJS = new GameObject[tarr.Length];
			a = 0;
			while (a < tarr.Length)
			{
				OBJS[a] = tarr[a].gameObject;
		        a = a + 1;
			}
		}
		tarr = null;
		return OBJS;
	}
	
	public static void DeactivateObjects(GameObject[] OBJS)
	{
		if (OBJS == null)
			return;
		int a;
		a = 0;
		while (a < OBJS.Length)
		{
			// The Unity bool conversion skips null or destroyed entries instead of throwing.
			if (OBJS[a])
				OBJS[a].active = false;
			a = a + 1;
		}
	}

	public static void ActivateObjects(GameObject[] OBJS)
	{
		if (OBJS == null)
			return;
		int a;
		a = 0;
		while (a < OBJS.Length)
		{
			if (OBJS[a])
				OBJS[a].active = true;
			a = a + 1;
		}
	}

	public static byte[] ReadFile(string path)
	{
		FileStream stream = null;
		byte[] bytes = null;
		
		// Opening the file throws if it is missing, and the exception reaches the caller.
		stream = new FileStream(path, FileMode.Open, FileAccess.Read);
        bytes = new byte[stream.Length];
        stream.Read(bytes, 0, (int) stream.Length);
		stream.Dispose();
		stream.Close();
		
		return bytes;
	}

	public static bool WriteFile(byte[] bytes, string path)
	{
		FileStream stream = null;
		
		// FileMode.Create truncates an existing file, so its old contents are replaced entirely.
		stream = new FileStream(path, FileMode.Create, FileAccess.Write);
        stream.Write(bytes, 0, bytes.Length);
		stream.Dispose();
		stream.Close();
		return true;
	}
	
	public static Texture2D ResizePictureProportionally(Texture2D source, int targetWidth)
	{
		// Height keeps the aspect ratio. For a 400x300 source resized to width 200, the height is
		// 300*200/400 = 150.
		return ResizePicture(source, targetWidth, Mathf.RoundToInt(source.height * targetWidth / source.width));
	}
	
	public static Texture2D ResizePicture(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D newTex = null;
		Color[] pixels = null;
		float ux;
		float uy;
		
		
		newTex = new Texture2D(targetWidth, targetHeight, source.format, true);
		pixels = newTex.GetPixels();
  
		// This simplifies to 1/targetWidth. Column i % targetWidth becomes u in [0,1); for
		// targetWidth 4 and i 6, the column is 2 and u is 0.5.
		ux = 1.0F / source.width * 
				((source.width + 0.0F) / (targetWidth + 0.0F));
  
		// Likewise 1/targetHeight, applied to the row index floor(i / targetWidth), which is 1 for
		// i 6 and width 4.
		uy = 1.0F / source.height * 
				((source.height + 0.0F) / (targetHeight + 0.0F));
  
		for (int i = 0; i < pixels.Length; i++) {
  			pixels[i] = source.GetPixelBilinear(
				ux * ((i + 0.0F) % targetWidth), 
	    		uy * Mathf.Floor((i + 0.0F)/ targetWidth));
		}

		// Apply settings
		newTex.SetPixels(pixels, 0);
		
		newTex.Apply();
		pixels = null;
		return newTex;
	}

	public static byte[] IntToByteArray(int[] ia)
	{
		byte[] ba = new byte[ia.Length];
		byteIndex = 0;
		while (byteIndex < ba.Length)
		{
			// The byte cast keeps only the low 8 bits, so 300 becomes 44.
			ba[byteIndex] = (byte) ia[byteIndex];
			byteIndex++;
		}		
		return ba;
	}
	

    public static void ICMPPing(string adress) { 
        Debug.Log("PINGING " + adress);
        IPAddress[] whereto;
        whereto = Dns.GetHostAddresses(adress);
        // Only the first resolved address is logged; no packet is sent.
        Debug.Log("Pinging : " + whereto[0].ToString());
    }

	public static IEnumerator WaitForSeconds(float TIME)
	{
        // Real time since startup ignores Time.timeScale, so the wait still ends while the game is
        // paused.
        float endTime = Time.realtimeSinceStartup + TIME;
		
        while (Time.realtimeSinceStartup <= endTime)
            yield return null;
    }
}
