/*
 * Prepares AI target data at startup: Awake runs MainSetup, which walks every AiTargets entry. For
 * each one it numbers each group and each target by its array index and disables the renderer on
 * each target's transform. It then sets ready so other code can tell that setup has finished.
 */
using System;
using UnityEngine;

[Serializable]
public class AiTargetInfo
{
	public int id;
	public Transform pos;
}

[Serializable]
public class AiTargetGroup
{
	public string notes;
	public int id;
	public AiTargetInfo[] trgts;
}

[Serializable]
public class AiTargets
{
	public int ai_type;
	public AiTargetInfo[] safe_trgts;
	public AiTargetGroup[] groups;
	public string notes;
}

[Serializable]
public class TargetArea
{
	
}

[Serializable]
public class AiTargetController : MonoBehaviour
{
	public AiTargets[] targets;
	public Transform player_trgt;
	public bool ready;
	/// <summary>
	/// Loop counters kept as fields and reused across the nested loops.
	/// </summary>
	private int i;
	private int j;
	private int k;
	
	public virtual void Awake ()
	{
		MainSetup();
	}
	
	public virtual void SetPlayerTarget ( Transform tgt  )
	{
		player_trgt = tgt;
	}
	
	public virtual void MainSetup ()
	{
		i = 0;
		while (i < targets.Length)
		{
			j = 0;
			while (j < targets[i].groups.Length)
			{
				targets[i].groups[j].id = j;
				for (k = 0; k < targets[i].groups[j].trgts.Length; k++)
				{
					targets[i].groups[j].trgts[k].id = k;
					// Each pos needs a Renderer, or this throws.
					targets[i].groups[j].trgts[k].pos.gameObject.renderer.enabled = false;
				}
				j++;
			}
			j = 0;
			while (j < targets[i].safe_trgts.Length)
			{
				targets[i].safe_trgts[j].id = j;
				targets[i].safe_trgts[j].pos.gameObject.renderer.enabled = false;
				j++;
			}
			i++;
		}
		ready = true;
	}
}
