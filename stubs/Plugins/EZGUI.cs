// Stand-in for the EZ GUI plug-in: UIManager (input blocking), UIPanelManager (brings in a
// named panel: activates it so its OnEnable runs, and puts the current one away), UIScrollList
// (keeps the items it creates) and IUIListObject.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public bool blockInput;
}

public class UIPanelManager : MonoBehaviour
{
	public enum MENU_DIRECTION { Auto, Forwards, Backwards, BringInOnly, DismissOnly }
	public GameObject initialPanel;
	public GameObject CurrentPanel;
	public MENU_DIRECTION lastDirection;

	public virtual void Start()
	{
		if (initialPanel != null && CurrentPanel == null) Show(initialPanel, MENU_DIRECTION.Forwards);
	}

	GameObject FindPanel(string panelName)
	{
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
			if (t != transform && t.gameObject.name == panelName) return t.gameObject;
		return null;
	}

	public void BringIn(string panelName) { BringIn(panelName, MENU_DIRECTION.Auto); }
	public void BringIn(string panelName, MENU_DIRECTION dir)
	{
		GameObject p = FindPanel(panelName);
		if (p == null) { Debug.LogWarning("UIPanelManager: no panel named \"" + panelName + "\""); return; }
		Show(p, dir);
	}
	public void BringIn(GameObject panel) { Show(panel, MENU_DIRECTION.Auto); }
	public void Dismiss() { if (CurrentPanel != null) CurrentPanel.SetActiveRecursively(false); CurrentPanel = null; }

	/// <summary>
	/// Panels swap at once by switching objects on and off, and dir is only recorded; EZ GUI's
	/// panel manager plays the panels' transitions.
	/// </summary>
	void Show(GameObject p, MENU_DIRECTION dir)
	{
		if (CurrentPanel != null && CurrentPanel != p) CurrentPanel.SetActiveRecursively(false);
		CurrentPanel = p;
		lastDirection = dir;
		Debug.Log("[EZGUI] panel in: " + p.name);
		p.SetActiveRecursively(true);
	}
}

public interface IUIListObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}

// An item of a scroll list: the object made from the prefab.
public class UIListItem : MonoBehaviour, IUIListObject { }

public class UIScrollList : MonoBehaviour
{
	public float itemSpacing;
	public float scrollPosition;
	readonly List<IUIListObject> items = new List<IUIListObject>();

	public int Count { get { items.RemoveAll(i => !(i as UnityEngine.Object)); return items.Count; } }
	public IUIListObject GetItem(int index) { return items[index]; }

	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		IUIListObject item = (IUIListObject)go.GetComponent(typeof(UIListItem)) ?? go.AddComponent<UIListItem>();
		items.Add(item);
		PositionItems();
		return item;
	}

	public void AddItem(IUIListObject item) { items.Add(item); item.transform.parent = transform; PositionItems(); }

	public void ClearList(bool destroy)
	{
		foreach (IUIListObject i in items)
			if (destroy && (i as UnityEngine.Object)) DestroyImmediate(i.gameObject);
		items.Clear();
	}

	public void PositionItems()
	{
		for (int i = 0; i < items.Count; i++)
			if (items[i] as UnityEngine.Object) items[i].transform.localPosition = new Vector3(0, -i * itemSpacing, 0);
	}

	/// <summary>
	/// Only stores the clamped position; EZ GUI's list also moves its items to show that part.
	/// </summary>
	public void ScrollListTo(float pos) { scrollPosition = Mathf.Clamp01(pos); }
}
