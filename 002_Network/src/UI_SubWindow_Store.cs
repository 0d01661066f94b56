/*
 * Builds the store scroll view. AttachComponent creates one product group per shop sub-category
 * from LobbyStatus, plus a notice container when the language is Korean, all under the scroll
 * content. SetUIData sizes the scroll frame, lets each group set its data, then stacks the groups
 * downward by productGroupSize so the content height equals their total. SetSelectSubCategory
 * moves the content to a group's offset. CreateSubWindow loads the prefab synchronously and
 * returns an inactive instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using common;
using common.dto.web;

public class UI_SubWindow_Store : SubWindowBase
{
    public ScrollRect scrollRect = null;
    private RectTransform _scrollRectTrans;

	/// <summary>
	/// These values replace the recorded defaults whenever GameDefine.IsS8() is true.
	/// </summary>
	private const float DEFAULT_S8_HEIGHT = 1242.0f;
	private const float DEFAULT_S8_SCROLL_POS_Y = -38.0f;

    /// <summary>
    /// Recorded on the first SetScrollSize call. A value of 0 or below counts as not yet recorded.
    /// </summary>
    private float _defaultHeight;
    private float _defaultPosY;

    private float _noticeHeight;

    private List<UIComponent_RelatedStore_ProductBase> _productGroupList = new List<UIComponent_RelatedStore_ProductBase>();

    /// <summary>
    /// Scrolls back to the top, since a verticalNormalizedPosition of 1 is the top.
    /// </summary>
    public void RefreshStatusValue()
    {
        if (null != scrollRect)
            scrollRect.verticalNormalizedPosition = 1.0f;
    }

    public void SetUIData()
    {
        // The groups must exist and set their data before Align, because stacking reads each
        // group's productGroupSize.
        AttachComponent();

        SetScrollSize();

        for (int i = 0, cnt = _productGroupList.Count; i < cnt; ++i) 
        {
            _productGroupList[i].SetUIData();
        }
        
        Align();
    }

    private void SetScrollSize()
    {
        if (null != scrollRect)
        {
            // The first run records the original viewport height and frame Y. Later runs restore
            // those values, or apply the IsS8 constants instead.
            if (_defaultHeight <= 0f) _defaultHeight = scrollRect.viewport.rect.height;
            if (null == _scrollRectTrans) _scrollRectTrans = scrollRect.GetComponent<RectTransform>();

            if (null != _scrollRectTrans)
            {
                if (_defaultPosY <= 0f) _defaultPosY = _scrollRectTrans.anchoredPosition.y;

                Vector2 pos2D_pos = _scrollRectTrans.anchoredPosition;
				pos2D_pos.y = (GameDefine.IsS8()) ? DEFAULT_S8_SCROLL_POS_Y : _defaultPosY;
                _scrollRectTrans.anchoredPosition = pos2D_pos;

                Vector2 pos2D = _scrollRectTrans.sizeDelta;
				pos2D.y = (GameDefine.IsS8()) ? DEFAULT_S8_HEIGHT : _defaultHeight;
                _scrollRectTrans.sizeDelta = pos2D;
            }
        }
    }

    public void SetSelectSubCategory(GDE_ShopSubCategoryType _sub_category_type)
    {
        // UNKNOWN puts the content back at the origin. Otherwise the content moves by the group's
        // offset with Y made positive: a group at Y -800 moves the content to Y 800.
        if (GDE_ShopSubCategoryType.UNKNOWN == _sub_category_type)
        {
            SetContentPos(Vector2.zero);
            return;
        }

        if (null != _productGroupList && 0 < _productGroupList.Count)
        {
            int foundIndex = _productGroupList.FindIndex(data => data.subCategoryType == _sub_category_type);

            if (0 <= foundIndex)
            {
                Vector2 contentPos2D = _productGroupList[foundIndex].rectTransform.anchoredPosition;
                contentPos2D.y = Mathf.Abs(contentPos2D.y);
                    
                SetContentPos(contentPos2D);
            }
        }
    }

    private void Align()
    {
        // Positions every group, then sets the content height to the sum of all group heights.
        for (int i = 0, cnt = _productGroupList.Count; i < cnt; ++i)
        {
            SetProductPos(i);
        }

        SetContentSize();
    }

    private void SetContentPos(Vector2 _pos)
    {
        if (null == scrollRect)
            return;

        scrollRect.content.anchoredPosition = _pos;
    }

    private void SetContentSize()
    {
        if (null == scrollRect)
            return;

        Vector2 pos2D = scrollRect.content.sizeDelta;
        pos2D.y = GetHeight_GroupList(_productGroupList.Count);

        scrollRect.content.sizeDelta = pos2D;
    }

    private void SetProductPos(int _index)
    {
        // Each group sits below the combined height of the groups before it. With heights 300 and
        // 500, the third group is placed at Y -800, and the first stays at 0.
        if (_index >= 0 && _index < _productGroupList.Count)
        {
            float preHeight = 0f;

            int preIndex = _index - 1;
            if (preIndex >= 0)
            {
                preHeight = GetHeight_GroupList(_index);
            }

            Vector2 pos2D = Vector2.zero;
            pos2D.y = preHeight * -1f;

            _productGroupList[_index].rectTransform.anchoredPosition = pos2D;
        }
    }

    /// <summary>
    /// Sums the heights of the first _count groups, so _count must not exceed the list size.
    /// </summary>
    private float GetHeight_GroupList(int _count)
    {
        float returnVal = 0;

        for (int i = 0; i < _count; ++i)
        {
            returnVal += _productGroupList[i].productGroupSize.y;
        }

        return returnVal;
    }

    public void AttachComponent()
    {
        // Builds only while the list holds at most one entry, and clears it first, so later calls
        // keep the existing groups. The notice container is appended last, which stacks it below
        // every product group.
        if (null != _productGroupList && 1 >= _productGroupList.Count)
        {
            // ProductGroup
            List<GDE_ShopSubCategoryType> _categoryTypeList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindShop_CategoryTypeList();
            if (null != _categoryTypeList)
            {
                _productGroupList.Clear();

                for (int i = 0, cnt = _categoryTypeList.Count; i < cnt; ++i)
                {
                    AddProductGroup(_categoryTypeList[i]);
                }
            }

            if (Singleton.Data.SingletonData<Localization>.Instance.CurrentLang == Language.KOREAN)
            {
                // Notice Container
                UIComponent_RelatedStore_NoticeContainer _noticeContainer = UIComponent_RelatedStore_NoticeContainer.CreateComponent(scrollRect.content);
                if (null != _noticeContainer)
                {
                    _noticeContainer.Init();

                    _productGroupList.Add(_noticeContainer);
                }
            }
        }
    }

    private void AddProductGroup(GDE_ShopSubCategoryType _sub_type)
    {
        if (null == scrollRect)
            return;

        UIComponent_RelatedStore_ProductBase _productGroup = null;

        // DICE and STAMINA share the currency container. Any other sub-type creates nothing and is
        // not added.
        switch (_sub_type)
        {
            case GDE_ShopSubCategoryType.STAR:
                _productGroup = UIComponent_RelatedStore_ProductStarCardContainer.CreateComponent(scrollRect.content);
                break;

            case GDE_ShopSubCategoryType.GASA:
                _productGroup = UIComponent_RelatedStore_ProductGachaContainer.CreateComponent(scrollRect.content);
                break;

            case GDE_ShopSubCategoryType.DICE:
            case GDE_ShopSubCategoryType.STAMINA:
                _productGroup = UIComponent_RelatedStore_ProductCurrencyContainer.CreateComponent(scrollRect.content);
                break;
        }

        if (null != _productGroup)
        {
            _productGroup.Init(_sub_type);

            _productGroupList.Add(_productGroup);
        }
    }

    // Not Coroutine
    public static UI_SubWindow_Store CreateSubWindow(Transform parent)
    {
        // Synchronous load. The instance keeps the prefab's scale, is parented with its local
        // values kept, and is returned inactive.
        GameObject _prefab = UIUtility.CreateWindow_OutGame("UISubWindow_SelectStore");

        GameObject _gameObject = Instantiate(_prefab) as GameObject;

        UI_SubWindow_Store _subWindow = _gameObject.GetComponent<UI_SubWindow_Store>();

        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);

        return _subWindow;
    }
}
