/*
 * Fills a single store item view from a shop entry: product image, price, localized title and
 * reconfirm text, and a price marker chosen by price type. Its buy button sends the stored shop id
 * to the lobby status as a currency purchase.
 */
using Singleton.Data;
using UnityEngine;
using UnityEngine.UI;


public class UI_PopUpWindow_Store_BuyNormal_Item : MonoBehaviour
{
    public Image productImage;
    public Image priceIcon;
    public UIComponent_MoneyText priceText;
    public Text descText;
    public Text titleText;
    public Text realCashIconText;

    /// <summary>
    /// Set by Init, even when the shop entry is missing.
    /// </summary>
    private int _shopID                                 = 0;

    public void Init(int _shop_id)
    {
        _shopID                                         = _shop_id;

        GDS_ClientDefine.GDS_Shop productShop           = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(_shop_id);

        if (null == productShop)
        {
            return;
        }

        if (null != productImage)
        {
            // The image is loaded by shop id, not by any product field.
            productImage.sprite                         = UIUtility.LoadSprite_CardPack(_shop_id);
        }

        if (null != priceText)
        {
            priceText.SetMoney(productShop.Price);
        }

        // The localized name serves both as the title and as the argument of the reconfirm
        // message.
        string productName                              = UIUtility.GetProduct_Name_LK(productShop.InName);

        if (null != descText)
        {
            descText.text                               = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_BUY_RECONFIRM", productName);
        }

        if (null != titleText)
        {
            titleText.text                              = productName;
        }

        SetPriceIcon(productShop.PriceType);
    }

    /// <summary>
    /// Dev_Cash prices show a localized monetary unit text in place of the icon; every other price
    /// type shows its icon and hides the text.
    /// </summary>
    private void SetPriceIcon(GDE_PriceType _price_type)
    {
        if(GDE_PriceType.Dev_Cash == _price_type)
        {
            Helper_UI.SetActive(priceIcon, false);
            Helper_UI.SetActive(realCashIconText, true);

            if(null != realCashIconText)
            {
                realCashIconText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_COMMON_MONETARY_UNIT");
            }
        }
        else
        {
            Helper_UI.SetActive(priceIcon, true);
            Helper_UI.SetActive(realCashIconText, false);

            if (null != priceIcon)
            {
                priceIcon.sprite = UIUtility.LoadSprite_PriceIcon(_price_type);
            }
        }
    }

    public void OnBtnClick_Buy()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_Currency(_shopID);
    }
}
