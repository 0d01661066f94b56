/*
 * Shows a plain currency purchase popup that fills one of two item layouts from a shop entry and
 * sends the stored shop id to the lobby status on buy.
 */
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpWindow_Store_BuyNormal : UI_PopUpWindow_Base
{
    public UIComponent_PopUp_BuyNormal_Item nomalItem    = null;
    public UIComponent_PopUp_BuyNormal_Item bonusItem    = null;

    private int _shopID                             = 0;

    public UI_PopUpWindow_Store_BuyNormal()
        : base(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, true)
    {

    }

    public void Init(int _shop_id)
    {
        // Stored first, so the buy button uses it even when Init returns early.
        _shopID = _shop_id;

        if (null == nomalItem || null == bonusItem)
        {
            return;
        }

        GDS_ClientDefine.GDS_Shop productShop = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(_shop_id);

        if (null == productShop)
        {
            return;
        }

        // A positive GoodsBonusValue picks the bonus layout; zero or less picks the plain one, and
        // the other layout is hidden.
        if (0 < productShop.GoodsBonusValue)
        {
            Helper_UI.SetActive((Component)bonusItem, true);
            Helper_UI.SetActive((Component)nomalItem, false);

            bonusItem.Init(productShop);
        }
        else
        {
            Helper_UI.SetActive((Component)nomalItem, true);
            Helper_UI.SetActive((Component)bonusItem, false);

            nomalItem.Init(productShop);
        }
    }

    public void OnBtnClick_Buy()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_Currency(_shopID);
    }    
}
