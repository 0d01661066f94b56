/*
 * Shared scroll-list building blocks: a layout enum, a serializable margin, a list item that links
 * its UI components on Awake, and an abstract content class that holds inspector layout settings
 * and list-update hooks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public enum ScrollType
{
    Vertical,
    Horizontal,
    Grid
}

[Serializable]
public struct Margin
{
    public float left;
    public float right;
    public float top;
    public float bottom;

    /// <summary>
    /// _up fills top and _down fills bottom, so the arguments go left, right, top, bottom.
    /// </summary>
    public Margin(float _left, float _right, float _up, float _down)
    {
        left = _left;
        right = _right;
        top = _up;
        bottom = _down;
    }
}

public abstract class ScrollListItem : UILinker
{
    public long itemID { get; set; }

    private void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        LinkAllComponent();
    }

    public virtual void Clear()
    {
        itemID = 0;
    }
}

public abstract class ScrollContent : MonoBehaviour
{
    public abstract int itemCount { get; set; }

    public ScrollRect scrollRect = null;
    public GameObject itemPrefab = null;
    /// <summary>
    /// Range clamps the value only in the Inspector; code can still assign any other value.
    /// </summary>
    [Range(1, 100)]
    public int lineCount = 1;
    public ScrollType scrollType = ScrollType.Vertical;
    public Vector2 itemInterval;
    public Margin contentMargin;

    public abstract void TryListUpdate(int _item_count, bool _is_changed = false);
    public abstract void TryItemUpdate(int _item_index);
    public abstract void TryCallback(int _item_count);
    public abstract void Clear();
}
