/*
 * Records the memory use of Unity objects. Each constructor reads the object's name, asks the
 * Profiler for its runtime size in bytes, and stores that size, the same size in megabytes, and a
 * reference to the object. CustomTextureInfo also keeps the pixel size and format. Every
 * CustomAssetInfo constructor runs the same steps for a different parameter type. The classes are
 * serializable, so Unity can show and save their public fields.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

[System.Serializable]
public class CustomTextureInfo
{
    public string name = "";
    public int width = 0;
    public int height = 0;
    public string format = "";
    public float memory = 0;
    public float memoryMb = 0;
    public UnityEngine.Object obj = null;

    public CustomTextureInfo(Texture2D txt)
    {
        // Adding to string.Empty turns a null name into "" instead of null.
        name = string.Empty + txt.name;
        width = txt.width;
        height = txt.height;
        // The concatenation turns the TextureFormat enum into its name, such as "RGBA32".
        format = string.Empty + txt.format;
        memory = Profiler.GetRuntimeMemorySize(txt);
        // memory is a float, so the division is floating point: 3,145,728 bytes gives 3.0, not a
        // truncated integer.
        memoryMb = memory / 1024 / 1024;
        obj = txt;
    }
}

[System.Serializable]
public class CustomMaterialInfo
{
    public string matName = "";
    public string matTexture;
    public float memory = 0;
    public float memoryMb = 0;
    public UnityEngine.Object obj = null;

    public CustomMaterialInfo(Material mat)
    {
        matName =  mat.name;
        memory = Profiler.GetRuntimeMemorySize(mat);
        memoryMb = memory / 1024 / 1024;
        obj = mat;
    }
}

[System.Serializable]
public class CustomAssetInfo
{
    public string name = "";
    public float memory = 0;
    public float memoryMb = 0;
    public UnityEngine.Object obj = null;

    public CustomAssetInfo(Component c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        // A zero from the Profiler triggers a fallback to the marshalled size.
        if (memory == 0)
        {
            try
            {
                // Marshal.SizeOf throws ArgumentException for types without a fixed layout. The
                // empty catch then leaves memory at 0.
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        // This runs after the fallback, so the megabyte value includes any size that
        // Marshal.SizeOf found.
        memoryMb = memory / 1024 / 1024;
    }

    public CustomAssetInfo(Mesh c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }

    public CustomAssetInfo(Material c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }

    public CustomAssetInfo(AudioClip c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }

    public CustomAssetInfo(GameObject c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }

    /// <summary>
    /// This overload handles any object not matched by a more specific one, such as a Texture2D,
    /// based on the argument's compile-time type.
    /// </summary>
    public CustomAssetInfo(UnityEngine.Object c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }

    /// <summary>
    /// C# picks this overload over the Component one for MonoBehaviour arguments, because it is the
    /// more specific type.
    /// </summary>
    public CustomAssetInfo(MonoBehaviour c)
    {
        name = string.Empty + c.name;
        memory = Profiler.GetRuntimeMemorySize(c);
        if (memory == 0)
        {
            try
            {
                memory = Marshal.SizeOf(c);
            }
            catch (Exception)
            {
            }
        }
        obj = c;
        memoryMb = memory / 1024 / 1024;
    }
}
