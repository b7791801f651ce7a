/*
 * A tool that also runs in the editor: ticking findRefs triggers one search on the next Update and
 * clears the flag. The searched type is referenceTypeObj's type, or its base type if
 * useBaseTargetType is set. The search target is obj itself, or any object of obj's type (or its
 * base type) when findRefsToTypeInsteadOfObject is set. Results are stored in referencers, and the
 * resolved type names are written back to targetTypeName and refTypeName.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class RefsFinder : MonoBehaviour
{
	private Type targetType;

	private Type refType;

	public UnityEngine.Object referenceTypeObj;

	public bool useBaseTargetType;

	public string targetTypeName;

	public UnityEngine.Object obj;

	public bool useBaseRefType;

	public string refTypeName;

	public bool queryResources = true;

	public bool findRefsToTypeInsteadOfObject;

	public bool searchProps;

	public bool findRefs;

	public ObjectWithRefs[] referencers;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (findRefs)
		{
			findRefs = false;
			// Nothing is searched unless both referenceTypeObj and obj are set, but the flag is
			// still cleared.
			if (referenceTypeObj != null)
			{
				if (useBaseTargetType)
				{
					targetType = referenceTypeObj.GetType().BaseType;
				}
				else
				{
					targetType = referenceTypeObj.GetType();
				}
				targetTypeName = targetType.Name;
				if (obj != null)
				{
					if (useBaseRefType)
					{
						refType = obj.GetType().BaseType;
					}
					else
					{
						refType = obj.GetType();
					}
					refTypeName = refType.Name;
					if (findRefsToTypeInsteadOfObject)
					{
						referencers = FrozenMemoryTools.FindObjectsOfTypeWithRefsToType(targetType, refType, queryResources, searchProps);
					}
					else
					{
						referencers = FrozenMemoryTools.FindObjectsOfTypeWithRefsToObject(targetType, obj, queryResources, searchProps);
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
