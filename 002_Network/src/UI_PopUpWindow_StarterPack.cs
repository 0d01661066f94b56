/*
 * Shows the starter pack offer. On each show it looks up the starter pack product, writes its
 * formatted price and, by the current language, picks between a notice box and a description. The
 * buy button hands the purchase to the lobby status, and the notice button opens the store notice
 * window.
 */
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;

public class UI_PopUpWindow_StarterPack : UI_PopUpWindow_Base
{
    public GameObject noticeBoxObj                   = null;
    public GameObject descObj                        = null;

    public UIComponent_MoneyText priceText_USD       = null;

    public UI_PopUpWindow_StarterPack()
        : base(WindowID.POPUP_WINDOW_STARTER_PACK, true)
    { }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        GDS_ClientDefine.GDS_Shop product = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.STARTER_PACK_PRODUCT_ID);

        if (null != product)
        {
            if(null != priceText_USD)
            {
                // The price is written only when the product exists; both the billing code and the
                // USD price go to the product info formatter.
                priceText_USD.SetMoney(SingletonData<ProductInfoMgr>.Instance.GetFormattedPrice(product.BillingCode, product.Price_USD));
            }

            SetActiveNotice();
        }
    }

    public void OnBtnClick_Buy()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_StarterPack();
    }

    public void OnBtnClick_Notice()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_STORE_NOTICE, true);
    }

    private void SetActiveNotice()
    {
        // When noticeBoxObj is unset, neither object is toggled.
        if(null != noticeBoxObj)
        {
            // Korean shows the notice box and hides the description; any other language does the
            // reverse.
            bool useNoticeBox = (Language.KOREAN == SingletonData<Localization>.Instance.CurrentLang);
            Helper_UI.SetActive(noticeBoxObj, useNoticeBox);
            Helper_UI.SetActive(descObj, !useNoticeBox);
        }
    }
}
