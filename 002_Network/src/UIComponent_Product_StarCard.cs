///=====================================================
/// UIComponent_Product_StarCard
///=====================================================
using UnityEngine;
using UnityEngine.UI;
using Transform = UnityEngine.Transform;
using RenneRa;
using RenneRa.Manager;
using RenneRa.Window;
using common.util;
using common;

/// <summary>
/// Store tile for a random star card. It embeds a small card view, a price and an upgrade progress
/// gauge, all keyed by one star card DB ID.
/// </summary>
public class UIComponent_Product_StarCard : UILinker
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public UIComponent_PopUp_CardUpgradeProgress      upgradeGage;
    /// <summary>
    /// Parent transform for the small card view that Awake creates once per tile.
    /// </summary>
    public Transform        starCardTrans;

    //=====================================================
    // cosnt values
    //=====================================================
    private const float     STARCARD_SCALE  = 1.3f;

    //=====================================================
    // public values
    //=====================================================
    protected int       StarCardID;

    //=====================================================
    // private values
    //=====================================================
    private UIComponent_StarCard_S                            _starCard;     // starcard s


    #region Native UI Event

    //=====================================================
    //
    //=====================================================
    void Awake()
    {
        // get components
        LinkAllComponent();

        // The small card is created once here and reused by every SetUIData call. It is scaled by
        // STARCARD_SCALE on x and y, for example 1.3 times its prefab size.
        _starCard = UIComponent_StarCard_S.CreateComponent(starCardTrans);
        if (null != _starCard)
        {
            Vector2 _vec2Scale  = Vector2.one;
            _vec2Scale.x = _vec2Scale.y = STARCARD_SCALE;
            _starCard.transform.localScale = _vec2Scale;
        }
        Helper_UI.SetActive(_starCard, true);
    }

    //=====================================================
    //
    //=====================================================
    public void SetUIData(int starCardID)
    {
        // Stored first because SetUpComponent, SetProgressBar and OnBtnClick_Purchase all read
        // StarCardID.
        StarCardID = starCardID;

        // Unlike the currency tile, this one is activated before its contents are filled.
        gameObject.SetActive(true);

        SetUpComponent();
    }

    /// <summary>
    /// Public so the gauge can be refreshed for the current StarCardID without redoing the card and
    /// price setup.
    /// </summary>
    public void SetProgressBar()
    {
        if (null != upgradeGage)
        {
            upgradeGage.Init(StarCardID);
        }
    }

    //=====================================================
    //
    //=====================================================
    void SetUpComponent()
    {
        if (null != _starCard)
        {
            // The card is always drawn as not owned, from its DB ID.
            _starCard.SetNotOwnedDeck_ForGacha(StarCardID);
        }

        // The price comes from the random star card product row. If there is no row, the icon and
        // cost text keep their previous values, and the progress bar is still refreshed.
        GDS_ClientDefine.GDS_Shop _db_Row = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_RandomStarcardByID(StarCardID);
        if (null != _db_Row)
        {
            Helper_Linker.SetSprite(this, "Coin_Icon", UIUtility.LoadSprite_PriceIcon(_db_Row.PriceType));
            // The price type is passed along so the amount is formatted to match the icon set
            // above.
            Helper_Linker.SetMoney_Notation(this, "Cost_Text", _db_Row.Price, _db_Row.PriceType);
        }

        SetProgressBar();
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
        bool _bOpenBuyWindow = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOpenBuyWindow();
        if (_bOpenBuyWindow == true) { return; }
        // When IsBuyStarCard is false, a sold-out message is shown instead of the buy window.
        bool bBuyStarCard = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsBuyStarCard(StarCardID);
        if (false != bBuyStarCard)
        {
            UI_PopUpWindow_Store_BuyStarcard _wnd = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD) as UI_PopUpWindow_Store_BuyStarcard;
            // Like the currency tile, the window is shown before being initialised with the card
            // ID, and only if it is not already shown.
            if (null != _wnd && false == _wnd.IsShown)
            {
                AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(_wnd.WndID, true);
                _wnd.Init(StarCardID);
            }
        }
        else
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.ShowMsgBox_RandomCardSoldOut(StarCardID);
        }
    }

    #endregion

    #region UI Create
    /// <summary>
    /// Same creation steps as the currency tile. The result is inactive until SetUIData is called.
    /// </summary>
    public static UIComponent_Product_StarCard CreateComponent(Transform parent)
    {
        GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_Product_StarCard");
        GameObject _gameObject = UnityEngine.GameObject.Instantiate(_prefab) as GameObject;
        _gameObject.transform.localScale = _prefab.transform.localScale;
        _gameObject.transform.localPosition = UnityEngine.Vector3.zero;
        _gameObject.transform.SetParent(parent, false);
        _gameObject.SetActive(false);
        return _gameObject.GetComponent<UIComponent_Product_StarCard>();
    }
    #endregion
}
