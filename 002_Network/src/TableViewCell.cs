/*
 * A table cell view that reads and sets its height and its top and bottom edges in the parent's
 * anchored coordinates, so a table can stack cells edge to edge. UpdateContent is the hook that
 * subclasses override to show one item of type T.
 */
using UnityEngine;

public class TableViewCell<T> : ViewController
{
    public int DataIndex { get; set; }

    public float Height
    {
        get
        {
            return CachedRectTransform.sizeDelta.y;
        }

        set
        {
            // Changes only the height and leaves the width as it is.
            Vector2 rectSize = CachedRectTransform.sizeDelta;
            rectSize.y = value;

            CachedRectTransform.sizeDelta = rectSize;
        }
    }

    public Vector2 Top
    {
        get
        {
            var localCorners = new Vector3[4];
            CachedRectTransform.GetLocalCorners(localCorners);

            // Local corner 1 is top-left, so with height 100, a centred pivot and anchored y -200,
            // Top is -150 and Bottom is -250.
            return CachedRectTransform.anchoredPosition + new Vector2(0, localCorners[1].y);
        }

        set
        {
            var localCorners = new Vector3[4];
            CachedRectTransform.GetLocalCorners(localCorners);

            // The setter inverts the getter, moving the cell so that its top edge lands on the
            // given point.
            CachedRectTransform.anchoredPosition = value - new Vector2(0, localCorners[1].y);
        }
    }

    public Vector2 Bottom
    {
        get
        {
            var localCorners = new Vector3[4];
            CachedRectTransform.GetLocalCorners(localCorners);

            return CachedRectTransform.anchoredPosition + new Vector2(0, localCorners[3].y);
        }

        set
        {
            var localCorners = new Vector3[4];
            CachedRectTransform.GetLocalCorners(localCorners);

            CachedRectTransform.anchoredPosition = value - new Vector2(0, localCorners[3].y);
        }
    }

    public virtual void UpdateContent(T itemData)
    {

    }
}
