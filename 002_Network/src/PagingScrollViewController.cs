/*
 * Turns a horizontal ScrollRect over a GridLayoutGroup into snapping pages centred in the
 * viewport. UpdateView pads the grid so one cell sits in the middle, and it reruns when the view
 * is resized. When a drag ends, the content position is rounded to a page index, moved one page by
 * a flick, clamped, and then eased there over 0.3 seconds in LateUpdate while the PageControl is
 * told the new page. Page indices here are offsets from the starting position and can be negative;
 * GetConvertPageIndex shifts them to zero-based indices for the PageControl and the lobby
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScrollRect))]
[RequireComponent(typeof(RectTransform))]
public class PagingScrollViewController : ViewController, IBeginDragHandler, IEndDragHandler
{
    private ScrollRect cachedScrollRect;

    /// <summary>
    /// Animation state: the curve's keys use absolute Time.time values, so LateUpdate evaluates it
    /// directly with the current time.
    /// </summary>
    private bool _IsAnimating;
    private Vector2 _DestPostion;
    private Vector2 _InitialPosition;
    private AnimationCurve _AnimationCurve;

    [SerializeField]
    private PageControl _PageControl;

    /// <summary>
    /// One-based middle child: 4 children give 2 and 5 children give 3.
    /// </summary>
    private int _MiddleIndex;
    /// <summary>
    /// Page offset last settled on, where offset i means content x = i * -(cell width + spacing).
    /// </summary>
    private int _PrevPageIndex;

    private Rect _CurrentViewRect;

    public ScrollRect CachedScrollRect
    {
        get
        {
            if (cachedScrollRect == null)
            {
                cachedScrollRect = GetComponent<ScrollRect>();
            }

            return cachedScrollRect;
        }
    }

    private void Start()
    {
        UpdateView();

        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();
        // The middle child is worked out from the child count once, so children added later leave
        // the page range unchanged.
        if (0 == gridLayout.transform.childCount % 2)
        {
            _MiddleIndex = gridLayout.transform.childCount / 2;
        }
        else
        {
            _MiddleIndex = gridLayout.transform.childCount / 2 + 1;
        }
        _PageControl.SetCurrentPage(_MiddleIndex-1);
    }

    private void Update()
    {
        if (CachedRectTransform.rect.width != _CurrentViewRect.width || CachedRectTransform.rect.height != _CurrentViewRect.height)
        {
            UpdateView();
        }
    }

    private void LateUpdate()
    {
        if(_IsAnimating)
        {
            // Once past the last key's time, snaps exactly to the destination so that easing never
            // leaves the content short.
            if (Time.time >= _AnimationCurve.keys[_AnimationCurve.length - 1].time)
            {
                CachedScrollRect.content.anchoredPosition = _DestPostion;
                _IsAnimating = false;
                return;
            }

            var pos = _InitialPosition + (_DestPostion - _InitialPosition) * _AnimationCurve.Evaluate(Time.time);
            CachedScrollRect.content.anchoredPosition = pos;
        }
    }

    private void UpdateView()
    {
        _CurrentViewRect = CachedRectTransform.rect;

        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();

        // Example: a 1080-wide view with 900-wide cells gets 90 padding on each side, so a single
        // cell fills the centre.
        int horizontalPadding = Mathf.RoundToInt((_CurrentViewRect.width - gridLayout.cellSize.x) / 2f);
        int verticalPadding = Mathf.RoundToInt((_CurrentViewRect.height - gridLayout.cellSize.y) / 2f);

        gridLayout.padding = new RectOffset(horizontalPadding, horizontalPadding, verticalPadding, verticalPadding);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A new drag cancels any snap still running so that it doesn't fight the user's finger.
        _IsAnimating = false;

        int convertPageIndex = GetConvertPageIndex(_PrevPageIndex);
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.ActivationSwipeWindow(convertPageIndex, true);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(!CachedScrollRect.horizontal)
        {
            return;
        }

        CachedScrollRect.StopMovement();

        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();
        // Negative because showing a higher page moves the content left; with 900 cells and 20
        // spacing this is -920, so x = -1840 rounds to page 2.
        float totalSize = -(gridLayout.cellSize.x + gridLayout.spacing.x);

        int index = Mathf.RoundToInt(CachedScrollRect.content.anchoredPosition.x / totalSize);

        // If rounding lands back on the same page but the last drag delta is at least 4 px, this
        // counts as a flick: it steps one page against the delta's sign, so a leftward delta of -6
        // gives index + 1.
        if (index == _PrevPageIndex)
        {
            if (Mathf.Abs(eventData.delta.x) >= 4f)
            {
                CachedScrollRect.content.anchoredPosition += new Vector2(eventData.delta.x, 0f);
                index += (int)Mathf.Sign(-eventData.delta.x);
            }
        }

        // Clamps to the page range; for example, 5 children allow -2..2 and 4 children allow
        // -1..2.
        if (index < GetPagingScrollViewMinIndex())
        {
            index = GetPagingScrollViewMinIndex();
        }
        else if (index > GetPagingScrollViewMaxIndex())
        {
            index = GetPagingScrollViewMaxIndex();
        }

        // Staying on the same page closes the swipe window that OnBeginDrag opened.
        if (_PrevPageIndex == index)
        {
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.InactivationSwipeWindow();
        }

        _PrevPageIndex = index;

        float imageTotalSize = index * totalSize;
        _DestPostion = new Vector2(imageTotalSize, CachedScrollRect.content.anchoredPosition.y);
        _InitialPosition = CachedScrollRect.content.anchoredPosition;

        // Ease from 0 to 1 over 0.3 s, starting with slope 1 and flattening at the end.
        var k1 = new Keyframe(Time.time, 0f, 0f, 1f);
        var k2 = new Keyframe(Time.time + 0.3f, 1f, 0f, 0f);
        _AnimationCurve = new AnimationCurve(k1, k2);

        _PageControl.SetCurrentPage(GetConvertPageIndex(index));
        _IsAnimating = true;
    }

    /// <summary>
    /// Runs the same 0.3 s snap to a page offset, but unlike OnEndDrag it neither clamps nor
    /// updates the PageControl.
    /// </summary>
    public void SetPagingScrollView_Toggle(int pageIndex)
    {
        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();
        float totalSize = -(gridLayout.cellSize.x + gridLayout.spacing.x);

        _PrevPageIndex = pageIndex;

        float imageTotalSize = pageIndex * totalSize;
        _DestPostion = new Vector2(imageTotalSize, CachedScrollRect.content.anchoredPosition.y);
        _InitialPosition = CachedScrollRect.content.anchoredPosition;

        var k1 = new Keyframe(Time.time, 0f, 0f, 1f);
        var k2 = new Keyframe(Time.time + 0.3f, 1f, 0f, 0f);
        _AnimationCurve = new AnimationCurve(k1, k2);

        _IsAnimating = true;
    }

    private int GetPagingScrollViewMaxIndex()
    {
        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();

        return gridLayout.transform.childCount - _MiddleIndex;
    }

    private int GetPagingScrollViewMinIndex()
    {
        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();
        if(0 == gridLayout.transform.childCount % 2)
        {
            // Even counts lose one negative page: 4 children give -(4 - 3) = -1, and 5 children
            // give -(5 - 3) = -2.
            return -(gridLayout.transform.childCount - (_MiddleIndex + 1));
        }
        else
        {
            return -(gridLayout.transform.childCount - _MiddleIndex);
        }
    }

    private int GetConvertPageIndex(int pageIndex)
    {
        var gridLayout = CachedScrollRect.content.GetComponent<GridLayoutGroup>();
        if(0 == gridLayout.transform.childCount % 2)
        {
            // Maps an offset to a zero-based page: with 4 children -1..2 becomes 0..3, and with 5
            // children -2..2 becomes 0..4.
            return pageIndex + (gridLayout.transform.childCount - (_MiddleIndex + 1));
        }
        else
        {
            return pageIndex + (gridLayout.transform.childCount - _MiddleIndex);
        }
    }
}
