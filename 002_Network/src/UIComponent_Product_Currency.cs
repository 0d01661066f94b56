///=====================================================
/// UIComponent_Product_Currency
///=====================================================
using UnityEngine;
using UnityEngine.UI;
using Singleton;
using Data = Singleton.Data;
using RenneRa;
using RenneRa.Manager;
using RenneRa.Window;
using common.util;
using common;
using Transform = UnityEngine.Transform;

/// <summary>
/// Product tile for a currency item in the store. It is bound to one product ID and shows either
/// the normal layout or the bonus layout, depending on the shop row for that ID.
/// </summary>
public class UIComponent_Product_Currency : UILinker
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public GameObject       normalObj;
    /// <summary>
    /// Shown in place of normalObj when the product's GoodsBonusValue is above zero. SetUpComponent
    /// always turns exactly one of the two on.
    /// </summary>
    public GameObject       bonusObj;
    /// <summary>
    /// Optional sale badge. When it is not bound, SetUpComponent skips it.
    /// </summary>
    public UIComponent_Product_SaleType         saleTypeUI;

    //=====================================================
    // const values
    //=====================================================

    //=====================================================
    // public values
    //=====================================================
    public int              ProductID   { get; protected set; }

    //=====================================================
    // private values
    //=====================================================


    #region Native UI Event

    //=====================================================
    //
    //=====================================================
    void Awake()
    {
        // get components
        LinkAllComponent();
    }

    //=====================================================
    //
    //=====================================================
    public void SetUIData(int ProductID)
    {
        // Stored before SetUpComponent because the shop lookup reads ProductID.
        // OnBtnClick_Purchase later passes this same ID to the buy window.
        this.ProductID = ProductID;

        // If no shop row exists for the ID, SetUpComponent returns without changes, but the tile
        // is still activated below with whatever it showed before.
        SetUpComponent();

        // Activated last. CreateComponent leaves new instances inactive, so the tile only appears
        // once its data has been filled.
        gameObject.SetActive(true);
    }

    //=====================================================
    //
    //=====================================================
    void SetUpComponent()
    {
        // The row comes from the lobby status by product ID. A null result ends setup, so no
        // layout or sale badge is touched.
        GDS_ClientDefine.GDS_Shop _db_Product = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(ProductID);
        if (null == _db_Product) { return; }

        // The choice is strict: a bonus of 0 or less picks the normal layout. For example, a bonus
        // of 500 picks the bonus layout and shows 500 in Bonus_Value_Text.
        if ( 0 < _db_Product.GoodsBonusValue )
        {
            Helper_UI.SetActive(bonusObj, true);
            Helper_UI.SetActive(normalObj, false);
            SetBonusUI(_db_Product);
        }
        else
        {
            Helper_UI.SetActive(bonusObj, false);
            Helper_UI.SetActive(normalObj, true);
            SetNormalUI(_db_Product);
        }

        if (null != saleTypeUI)
        {
            // The sale badge is set from the same row after either layout has been filled.
            saleTypeUI.Init(_db_Product.SaleType);
        }
    }

    /// <summary>
    /// Fills the normal layout through linker names that have no Bonus prefix. The bonus layout
    /// uses its own set of names, so each layout keeps separate text and image elements.
    /// </summary>
    void SetNormalUI(GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        SetProductName("Product_Stack", _db_Shop);
        SetProductImage("Product_Image", _db_Shop);

        SetProductValue("Goods_Value_Text", _db_Shop);
        SetPriceIcon("Cost_Icon", "MonetaryUnit_Text", _db_Shop);
        SetPriceText("Cost_Text", "Cost_Text_USD", _db_Shop);
    }

    /// <summary>
    /// Same steps as SetNormalUI, applied to the Bonus-prefixed elements. It adds a SetBonusText
    /// step for the extra amount.
    /// </summary>
    void SetBonusUI(GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        SetProductName("Product_Bonus_Stack", _db_Shop);
        SetProductImage("Product_Bonus_Image", _db_Shop);

        SetProductValue("Goods_Bonus_Value_Text", _db_Shop);
        SetBonusText("Bonus_Value_Text", _db_Shop);
        SetPriceIcon("Bonus_Cost_Icon", "Bonus_MonetaryUnit_Text", _db_Shop);
        SetPriceText("Bonus_Cost_Text", "Bonus_Cost_Text_USD", _db_Shop);
    }

    /// <summary>
    /// For USD prices, both the icon and the unit text are hidden. For every other price type, the
    /// icon is shown with a sprite chosen by that price type. The unit text is hidden in both
    /// branches.
    /// </summary>
    void SetPriceIcon(string _linker_cost, string _linker_unit_text, GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        if (_db_Shop.PriceType == GDE_PriceType.eUSD)
        {
            Helper_UI.SetActive(GetLinked_Image(_linker_cost), false);
            Helper_UI.SetActive(GetLinked_Text(_linker_unit_text), false);
        }
        else
        {
            Helper_UI.SetActive(GetLinked_Image(_linker_cost), true);
            Helper_UI.SetActive(GetLinked_Text(_linker_unit_text), false);
            Helper_Linker.SetSprite(this, _linker_cost, UIUtility.LoadSprite_PriceIcon(_db_Shop.PriceType));
        }
    }

    void SetBonusText(string _linker_name, GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        Helper_Linker.SetMoney_Notation(this, _linker_name, _db_Shop.GoodsBonusValue);
    }

    /// <summary>
    /// Exactly one of the two price texts is visible. USD prices show the string that
    /// ProductInfoMgr formats from BillingCode and Price_USD. Every other price type shows Price
    /// formatted as a ruby money string.
    /// </summary>
    void SetPriceText(string _linker_name, string _linker_usd_name, GDS_ClientDefine.GDS_Shop _db_shop)
    {
        if (_db_shop.PriceType == GDE_PriceType.eUSD)
        {
            Helper_UI.SetActive(GetLinked_MoneyText(_linker_usd_name), true);
            Helper_UI.SetActive(GetLinked_MoneyText(_linker_name), false);
            Helper_Linker.SetMoney(this, _linker_usd_name, Data.SingletonData<ProductInfoMgr>.Instance.GetFormattedPrice(_db_shop.BillingCode, _db_shop.Price_USD));
        }
        else
        {
            Helper_UI.SetActive(GetLinked_MoneyText(_linker_usd_name), false);
            Helper_UI.SetActive(GetLinked_MoneyText(_linker_name), true);
            Helper_Linker.SetMoney(this, _linker_name, UIUtility.Util_MakeMoneyString(GDE_RewardType.eRUBY, _db_shop.Price));
        }
    }

    void SetProductName(string _linker_name, GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        // The localization key is built by prefixing InName with GOODS_NAME_. The text color comes
        // from the product's SubCategoryType.
        Helper_Linker.SetText(this, _linker_name, Data.SingletonData<Localization>.Instance.GetLocalizeStr("GOODS_NAME_" + _db_Shop.InName));
        Helper_Linker.SetTextColor(this, _linker_name, UIUtility.GetProduct_StackColor(_db_Shop.SubCategoryType));
    }

    void SetProductValue(string _linker_name, GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        Helper_Linker.SetMoney_Notation(this, _linker_name, _db_Shop.GoodsValue);
    }

    void SetProductImage(string _linker_name, GDS_ClientDefine.GDS_Shop _db_Shop)
    {
        // The sprite is looked up by the row's Icon name in the out-game store atlas.
        Sprite _addSprite = Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>( ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE, _db_Shop.Icon );
        Helper_Linker.SetSprite(this, _linker_name, _addSprite);
    }

    #endregion

    //=====================================================
    // protected functions
    //=====================================================

    //=====================================================
    // public functions
    //=====================================================
    #region Event Callback Functions

    public void OnBtnClick_Purchase()
    {
        // Purchases are ignored while the lobby reports a buy window already open. This keeps
        // repeated taps from stacking windows.
        bool _bOpenBuyWindow = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOpenBuyWindow();
        if (_bOpenBuyWindow == true) { return; }
        UI_PopUpWindow_Store_BuyNormal _wnd = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL) as UI_PopUpWindow_Store_BuyNormal;
        // The window opens only if it exists and is not already shown. It is shown first and then
        // initialised with this tile's ProductID.
        if (null != _wnd && false == _wnd.IsShown)
        {
            AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(_wnd.WndID, true);
            _wnd.Init(ProductID);
        }
    }
    #endregion

    #region UI Create
    /// <summary>
    /// Instantiates the prefab and copies the prefab's scale. Local position is zeroed, then the
    /// object is parented with worldPositionStays false, so the local values are kept relative to
    /// the parent. The object is left inactive until SetUIData.
    /// </summary>
    public static UIComponent_Product_Currency CreateComponent(Transform parent)
    {
        GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_Product_Currency");
        GameObject _gameObject = UnityEngine.GameObject.Instantiate(_prefab) as GameObject;
        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = UnityEngine.Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);
        return _gameObject.GetComponent<UIComponent_Product_Currency>();
    }
    #endregion
}
