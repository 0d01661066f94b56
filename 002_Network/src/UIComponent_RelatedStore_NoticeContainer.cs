/*
 * Store section for the notice group. It passes the notice group type to the base constructor,
 * opens the store notice popup in the lobby when its button is clicked, and a static factory
 * builds it from the out-game prefab.
 */
using UnityEngine;
using RenneRa.Window;

/*
 * 상점에서 보여질 공지아이템 컨테이너 입니다.
 */
public class UIComponent_RelatedStore_NoticeContainer : UIComponent_RelatedStore_ProductBase
{
    /// <summary>
    /// Unity calls this parameterless constructor when it creates the component, and that call is
    /// how productType becomes Notice.
    /// </summary>
    public UIComponent_RelatedStore_NoticeContainer() : base(ShopGroupType.Notice)
    { }

    public void OnBtnClick_Notice()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_STORE_NOTICE, true);
    }

    public static UIComponent_RelatedStore_NoticeContainer CreateComponent(Transform parent)
    {
        GameObject srcObj = null;
        srcObj = UIUtility.CreateComponent_OutGame("UIComponent_RelatedStore_NoticeContainer");

        var newObj = Object.Instantiate<GameObject>(srcObj);
        newObj.transform.localScale = srcObj.transform.localScale;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.SetParent(parent, false);
        newObj.SetActive(true);

        return newObj.GetComponent<UIComponent_RelatedStore_NoticeContainer>();
    }

}
