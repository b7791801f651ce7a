using System;

// One in-app purchase: the store's product id (also the PlayerPrefs key its unlock is kept
// under) and whether it is unlocked (filled by dlcmanager).
[Serializable]
public class DLC
{
	public string product_id;

	public bool unlocked;
}
