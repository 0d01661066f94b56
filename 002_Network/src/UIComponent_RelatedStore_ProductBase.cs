using UnityEngine;
using UnityEngine.UI;

/*
 * UIComponent_RelatedStore_DispatcherItem 와 UIComponent_RelatedStore_Container의 공통적으로 속하는 부분입니다.
 */
public class UIComponent_RelatedStore_ProductBase : MonoBehaviour
{
    /// <summary>
    /// Optional; without it Align does nothing.
    /// </summary>
    public GridLayoutGroup layoutGroup;

    /// <summary>
    /// Sets the product type for subclasses that chain through base(...).
    /// </summary>
    public UIComponent_RelatedStore_ProductBase(ShopGroupType _type)
    {
        productType = _type;
    }

    /// <summary>
    /// 해당 아이템의 타입
    /// </summary>
    public ShopGroupType productType { get; protected set; }

    public GDE_ShopSubCategoryType subCategoryType { get; private set; }

    public RectTransform rectTransform { get; private set; }

    /// <summary>
    /// 기본 상품의 크기를 반환 합니다.
    /// </summary>
    public Vector2 productGroupSize
    {
        get
        {
            // Zero until Init has cached the RectTransform.
            return rectTransform != null ? rectTransform.sizeDelta : Vector2.zero;
        }
    }
    

    private Vector2 _defaultProductSize;
    private RectTransform _layoutRectTrans;




    /// <summary>
    /// UI 업데이트 합니다.
    /// </summary>
    public virtual void SetUIData()
    {

    }

    /// <summary>
    /// Init caches the RectTransform and the size first found on it; later calls keep that first
    /// size as the base Align grows from.
    /// </summary>
    public void Init(GDE_ShopSubCategoryType _type)
    {
        subCategoryType = _type;

        // DispatcherItem과 Container는 공통의 조건을 거치지 않을수도 있으므로
        // 서로 다른 조건으로 처리합니다.
        if (null == rectTransform)
        {
            rectTransform = this.GetComponent<RectTransform>();
            _defaultProductSize = rectTransform.sizeDelta;
        }

        if (null != layoutGroup && null == _layoutRectTrans)
        {
            _layoutRectTrans = layoutGroup.GetComponent<RectTransform>();
        }
    }

    public void Init()
    {
        // DispatcherItem과 Container는 공통의 조건을 거치지 않을수도 있으므로
        // 서로 다른 조건으로 처리합니다.
        if (null == rectTransform)
        {
            rectTransform = this.GetComponent<RectTransform>();
            _defaultProductSize = rectTransform.sizeDelta;
        }

        if (null != layoutGroup && null == _layoutRectTrans)
        {
            _layoutRectTrans = layoutGroup.GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Grows the height to fit the rows beyond the first.
    /// </summary>
    protected void Align(int _item_count)
    {
        if (null != layoutGroup)
        {
            // 한 줄에 3~4개의 CardSlot사이즈가 들어가게 화면을 구성해 놓음.

            int div = (int)(_layoutRectTrans.rect.width / layoutGroup.cellSize.x);
            // Extra rows = ceil(count / div) - 1. With div 4: 9 items give 2 extra rows, 8 give 1,
            // 0 items give -1 and shrink below the base size.
            int remain = _item_count / div - 1;
            int remain2 = _item_count % div;
            remain += 0 < remain2 ? 1 : 0;
            float offsetHeight = layoutGroup.cellSize.y * remain;

            Vector2 v2 = _defaultProductSize;
            v2.y += offsetHeight;
            rectTransform.sizeDelta = v2;
        }
    }

    public enum ShopGroupType       : int
    {
        StarCard                    = 0,                //!< 블랙카드, 골드카드
        Gacha                       = 1,                //!< 뽑기와 관련된 대표님.
        Currency                    = 2,                //!< 유료 재화구매.
        Package                     = 3,                //!< 패키지 구매
        Notice                      = 4,                //!< 입금계좌, 전송권
    }
}
