/*
 * Fills a purchase-confirmation item view from one shop table row: product sprite, the localized
 * product name as title and inside a reconfirm message, goods and bonus amounts, then the price.
 * Init is the entry point. It fills the text fields, then calls SetPriceText and SetPriceIcon,
 * which both branch on the row's PriceType. USD rows show a store-formatted price with no icon.
 * Other price types show a gold-formatted price beside an icon loaded for that type. Each field is
 * null-checked before it is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_PopUp_BuyNormal_Item : MonoBehaviour
{
    //  product image.
    public Image productImage;

    //  price icon.
    public Image priceIcon;

    //  price.
    public UIComponent_MoneyText priceText;
    public UIComponent_MoneyText priceText_USD;

    //  desc
    public Text descText;
    public Text titleText;

    //  real cash icon text
    public Text realCashIconText;

    //  value
    public UIComponent_MoneyText goodsdValueText;
    public UIComponent_MoneyText bonusText;

    //--------------------------------------------------------------
    public void Init(GDS_ClientDefine.GDS_Shop _db_shop)
    {
        // A null row returns at once, so the view keeps whatever it showed before.
        if(null == _db_shop)
        {
            return;
        }

        if(null != productImage)
        {
            productImage.sprite = UIUtility.LoadSprite_CardPack(_db_shop.ID);
        }

        // The localized name is looked up once and reused for both the reconfirm message and the
        // title.
        string product_name = UIUtility.GetProduct_Name_LK(_db_shop.InName);

        //  message.
        if (null != descText)
        {
            descText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_BUY_RECONFIRM", product_name);
        }

        //  title.
        if(null != titleText)
        {
            titleText.text = product_name;
        }

        //  bonus.
        if(null != bonusText)
        {
            bonusText.SetMoney(_db_shop.GoodsBonusValue);
        }

        //  value.
        if(null != goodsdValueText)
        {
            goodsdValueText.SetMoney(_db_shop.GoodsValue);
        }

        SetPriceText(_db_shop);
        SetPriceIcon(_db_shop.PriceType);
    }

    private void SetPriceText(GDS_ClientDefine.GDS_Shop _db_shop)
    {
        // Only this branch reads BillingCode and Price_USD; both go to ProductInfoMgr, which
        // returns the display string.
        if(GDE_PriceType.USD == _db_shop.PriceType)
        {
            Helper_UI.SetActive(priceText_USD, true);
            Helper_UI.SetActive(priceText, false);

            if (null != priceText_USD)
            {
                priceText_USD.SetMoney(Singleton.Data.SingletonData<ProductInfoMgr>.Instance.GetFormattedPrice(_db_shop.BillingCode, _db_shop.Price_USD));
            }
        }
        else
        {
            Helper_UI.SetActive(priceText_USD, false);
            Helper_UI.SetActive(priceText, true);

            if (null != priceText)
            {
                // Every non-USD price type is formatted as Gold here; SetPriceIcon's per-type
                // sprite is what tells the currencies apart.
                priceText.SetMoney(UIUtility.Util_MakeMoneyString(GDE_RewardType.Gold, _db_shop.Price));
            }
        }
    }

    private void SetPriceIcon(GDE_PriceType _price_type)
    {
        // realCashIconText is hidden in both branches, so neither price type shows it.
        if(GDE_PriceType.USD == _price_type)
        {
            Helper_UI.SetActive(priceIcon, false);
            Helper_UI.SetActive(realCashIconText, false);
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
}
