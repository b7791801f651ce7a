/*
 * Destroys every loaded Mesh whose name contains "Combined", and offers helpers that test a layer,
 * name or tag against the configured lists and log the cached audio and texture arrays.
 * ClearMemory runs the mesh cleanup as a coroutine step.
 */
using UnityEngine;
 using System;
 using System.Collections;
 using Boo.Lang;
 [Serializable]
 public class MemoryCleaner : MonoBehaviour
{
    public bool ignore = false;
    public int[] layers;
    public string[] names;
    public string[] tags;

    /// <summary>
    /// Loop counters live on the instance: the three Check methods share k, and the print methods
    /// share j.
    /// </summary>
    int i, k, j = 0;
    GameObject[] objs;
    AudioClip[] audioClips;
    Texture[] textures;

    public void PrintAudioInfo()
    {
        // The null test comes before Length, so a missing array logs NONE instead of throwing.
        if (audioClips != null &&  audioClips.Length > 0)
        {
            Debug.Log("audioClips.length = " + audioClips.Length);
            for (j = 0; j < audioClips.Length; j++)
                Debug.Log("audioClips[" + j + "].name = " + audioClips[j].name);
        }
        else
            Debug.Log("audioClips.length = NONE ");
    }

    public void PrintTexturesInfo()
    {
        if (textures != null &&  textures.Length > 0)
        {
            Debug.Log("textures.length = " + textures.Length);
            for (j = 0; j < textures.Length; j++)
                Debug.Log("textures[" + j + "].name = " + textures[j].name);
        }
        else
            Debug.Log("textures.length = NONE ");
    }

    /// <summary>
    /// As an iterator, the body runs only when started with StartCoroutine. It cleans up on the
    /// first step, then waits one frame.
    /// </summary>
    public IEnumerator ClearMemory()
    {
        ClearCombinedMeshes();
        yield return null;
    }

    public bool CheckName(string nm)
    {
        // This is a linear scan that stops at the first exact match. A null list throws here.
        for (k = 0; k < names.Length; k++)
        {
            if (nm == names[k])
            {
                Debug.Log("found name on list : " + nm);
                return true;
            }
        }
        return false;
    }

    public bool CheckLayer(int ly)
    {
        for (k = 0; k < layers.Length; k++)
        {
            if (ly == layers[k])
            {
                Debug.Log("found layer on list : " + ly);
                return true;
            }
        }
        return false;
    }

    public bool CheckTag(string tg)
    {
        for (k = 0; k < tags.Length; k++)
        {
            if (tg == tags[k])
            {
                Debug.Log("found tag on list : " + tg);
                return true;
            }
        }
        return false;
    }

    public void ClearCombinedMeshes()
    {
        Mesh[] meshes = (Mesh[])FindObjectsOfType(typeof(Mesh));

        for (int a = 0; a < meshes.Length; a++)
        {
            // The match is case-sensitive, so "TreesCombined" is destroyed but "treescombined" is
            // kept.
            if (meshes[a] && meshes[a].name.Contains("Combined"))
            {
                Destroy(meshes[a]);
                meshes[a]= null;
            }
               
        }
        meshes = null;
    }

    public void Main() { }
}
