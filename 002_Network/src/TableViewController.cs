using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A vertical table of rows of T: the content is as tall as the rows' heights added up.
/// </summary>
public class TableViewController<T> : ViewController
{
	public ScrollRect CachedScrollRect;

	protected List<T> TableData = new List<T>();

	protected virtual float CellHeightAtIndex(int index)
	{
		return 0f;
	}

	protected void UpdateContentSize()
	{
		float height = 0f;
		for (int i = 0; i < TableData.Count; ++i)
		{
			height += CellHeightAtIndex(i);
		}

		if (null != CachedScrollRect && null != CachedScrollRect.content)
		{
			Vector2 size = CachedScrollRect.content.sizeDelta;
			size.y = height;
			CachedScrollRect.content.sizeDelta = size;
		}
	}
}
