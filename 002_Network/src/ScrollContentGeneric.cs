using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list of TItem slots made from itemPrefab: the owner fills slot i through eventUpdateItem
/// and clears it through eventClearItem. Slots are kept and reused as the count changes.
/// </summary>
public abstract class ScrollContent<TItem> : ScrollContent where TItem : ScrollListItem
{
	public Action<int, TItem> eventUpdateItem;
	public Action<int, TItem> eventClearItem;
	public Action<int, TItem> eventCallback;

	private readonly List<TItem> Items = new List<TItem>();
	private int ItemCount;

	public override int itemCount
	{
		get { return ItemCount; }
		set { TryListUpdate(value); }
	}

	/// <summary>
	/// Every shown slot is filled again; slots past the new count are cleared and hidden.
	/// </summary>
	public override void TryListUpdate(int _item_count, bool _is_changed = false)
	{
		ItemCount = Mathf.Max(0, _item_count);
		while (Items.Count < ItemCount)
		{
			Items.Add(MakeItem(Items.Count));
		}

		for (int i = 0; i < Items.Count; ++i)
		{
			bool shown = i < ItemCount;
			if (!shown && Items[i].gameObject.activeSelf && null != eventClearItem)
				eventClearItem(i, Items[i]);
			Items[i].gameObject.SetActive(shown);
			if (shown && null != eventUpdateItem)
				eventUpdateItem(i, Items[i]);
		}
	}

	public override void TryItemUpdate(int _item_index)
	{
		if (0 <= _item_index && _item_index < ItemCount && null != eventUpdateItem)
			eventUpdateItem(_item_index, Items[_item_index]);
	}

	public override void TryCallback(int _item_count)
	{
		for (int i = 0; i < _item_count && i < ItemCount; ++i)
		{
			if (null != eventCallback)
				eventCallback(i, Items[i]);
		}
	}

	public override void Clear()
	{
		for (int i = 0; i < ItemCount; ++i)
		{
			if (null != eventClearItem)
				eventClearItem(i, Items[i]);
			Items[i].gameObject.SetActive(false);
		}
		ItemCount = 0;
	}

	/// <summary>
	/// Scrolls so that the slot at _item_index is in view.
	/// </summary>
	public void SelectedItem(int _item_index)
	{
		if (null == scrollRect || ItemCount <= 1 || _item_index < 0 || _item_index >= ItemCount)
			return;

		int lines = Mathf.Max(1, lineCount);
		int lineIndex = _item_index / lines;
		int lastLine = (ItemCount - 1) / lines;
		float ratio = (lastLine <= 0) ? 0f : (float)lineIndex / lastLine;
		if (ScrollType.Horizontal == scrollType)
			scrollRect.horizontalNormalizedPosition = ratio;
		else
			scrollRect.verticalNormalizedPosition = 1f - ratio;
	}

	/// <summary>
	/// Slots are laid out from the top left by line: down the list for vertical and grid lists,
	/// along it for horizontal ones.
	/// </summary>
	private TItem MakeItem(int _index)
	{
		Transform parent = (null != scrollRect && null != scrollRect.content) ? scrollRect.content : transform;
		GameObject go = (null != itemPrefab) ? Instantiate(itemPrefab, parent) : new GameObject(typeof(TItem).Name);
		go.transform.SetParent(parent, false);
		go.SetActive(true);

		int lines = Mathf.Max(1, lineCount);
		int along = _index / lines, across = _index % lines;
		Vector2 pos = (ScrollType.Horizontal == scrollType)
			? new Vector2(along * itemInterval.x, -across * itemInterval.y)
			: new Vector2(across * itemInterval.x, -along * itemInterval.y);
		go.transform.localPosition = new Vector3(contentMargin.left + pos.x, pos.y - contentMargin.top, 0f);

		TItem item = go.GetComponent<TItem>();
		return (null != item) ? item : go.AddComponent<TItem>();
	}
}
