/*
 * Caches its RectTransform on first access, and offers a virtual Title that returns empty and
 * ignores assignment so subclasses can override it.
 */
using UnityEngine;

public class ViewController : AbstractGlobalInstance< ViewController >
{
    private RectTransform cachedRectTransform;
    public RectTransform CachedRectTransform
    {
        get
        {
            if( cachedRectTransform == null )
                cachedRectTransform = GetComponent<RectTransform>();

            return cachedRectTransform;
        }
    }

    public virtual string Title
    {
        get
        {
            return string.Empty;
        }
        set
        {
        }
    }
}
