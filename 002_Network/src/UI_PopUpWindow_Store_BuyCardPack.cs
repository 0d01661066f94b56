/*
 * Fills a card pack purchase popup from a shop entry. Init looks up the product by shop id for its
 * name, price and price icon, then follows its GoodsValue to a gacha entry for the pack image,
 * gold range, star card count and random bonus list. The stored shop id drives the buy button, and
 * the stored product name and random list id go to the bonus window when its button is pressed.
 */
using RenneRa.Window;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpWindow_Store_BuyCardPack : UI_PopUpWindow_Base
{
    public Image cardPackImage                       = null;
    public Text goldText                             = null;
    public Text starCardText                         = null;
    public Image priceIconImage                      = null;
    public UIComponent_MoneyText priceText           = null;
    public Text titleText                            = null;
    public GameObject bonusItemObj                   = null;

    /// <summary>
    /// Set by Init and read by the buy handler; it is 0 until Init runs.
    /// </summary>
    private int _shopID                             = 0;
    /// <summary>
    /// Gacha random list id; a value above 0 means the pack has a bonus list and shows the bonus
    /// button.
    /// </summary>
    private int _randomListID                       = 0;

    private string _productName                     = string.Empty;

    public UI_PopUpWindow_Store_BuyCardPack()
        : base(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK, true)
    {

    }

    public void Init(int _shop_id)
    {
        // Stored before the product lookup, so buying still uses this id even when the product is
        // not found.
        _shopID = _shop_id;

        GDS_ClientDefine.GDS_Shop productShop = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(_shop_id);

        if (null != productShop)
        {
            _productName   = productShop.InName;

            if (null != priceText)
            {
                priceText.SetMoney_Notation(productShop.Price, productShop.PriceType);
            }

            if (null != priceIconImage)
            {
                priceIconImage.sprite = UIUtility.LoadSprite_PriceIcon(productShop.PriceType);
            }

            if (null != titleText)
            {
                titleText.text = UIUtility.GetProduct_Name_LK(_productName);
            }

            // The product's GoodsValue is the key into the gacha table; without a match, the
            // image, gold, star card and bonus fields keep their earlier contents.
            GDS_ClientDefine.GDS_GachaList gachaInfo = common.util.singleton<common.GameDB>.instance.FindGachaInfo(productShop.GoodsValue);

            if (null != gachaInfo)
            {
                _randomListID = gachaInfo.RandomListID;

                if (null != cardPackImage)
                {
                    cardPackImage.sprite            = UIUtility.LoadSprite_GachaBoxImage(gachaInfo.ID);
                }

                if (null != goldText)
                {
                    goldText.text                   = GetMinMaxText(gachaInfo.Gold_Min, gachaInfo.Gold_Max);  
                }
                
                if (null != starCardText)
                {
                    starCardText.text               = gachaInfo.StarCard_Stack.ToString();
                }

                if (null != bonusItemObj)
                {
                    bool isShow                     = (0 < _randomListID);
                    Helper_UI.SetActive(bonusItemObj, isShow);
                }
            }
        }
    }

    private string GetMinMaxText(int _min, int _max)
    {
        StringBuilder sb = new StringBuilder();

        // Joins the two amounts, each formatted by the comma helper, with " ~ " between them; a
        // minimum of 1000 and a maximum of 5000 give both formatted values around the tilde.
        sb.AppendFormat("{0} ~ {1}", UIUtility.Util_MakeMoneyString_InsertComma(_min), UIUtility.Util_MakeMoneyString_InsertComma(_max));

        return sb.ToString();
    }

    //================================================================================
    //  Control
    //================================================================================
    public void OnBtnClick_Buy()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_CardPack(_shopID);
    }

    public void OnBtnClick_BonusItem()
    {
        UI_PopUpWindow_Store_BuyCardPack_Bonus bonusWindow = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK_BONUS) as UI_PopUpWindow_Store_BuyCardPack_Bonus;

        // An already shown bonus window is left as it is; otherwise it is opened first and then
        // filled with this pack's name and random list id.
        if (null != bonusWindow && !bonusWindow.IsShown)
        {
            AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(bonusWindow.WndID, true);

            bonusWindow.Init(_productName, _randomListID);
        }
    }
}
