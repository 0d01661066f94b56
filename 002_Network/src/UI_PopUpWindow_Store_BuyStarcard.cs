/*
 * Runs the star card purchase popup. Init stores the card id, replays any purchase animation
 * flagged by a buy button, and refreshes the upgrade progress, title, remaining buy count, card
 * slots, gauge arrows, and button labels and prices. The remaining count fetched there gates both
 * buy buttons: the single button buys one, the other buys the whole remaining count, and a count
 * of 0 shows a sold-out message instead. HideWindow calls Clear, which resets the id, count and
 * animation flags and stops both animations.
 */
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpWindow_Store_BuyStarcard : UI_PopUpWindow_Base
{
    /// <summary>
    /// Quantity bought by the single buy button, also used as its label value and price multiplier.
    /// </summary>
    private const int BTN_BUY_ONE                            = 1;

    public Animation aniHundred                              = null;
    public Animation aniOne                                  = null;
    public Text btnHundredText                               = null;
    public Text btnOneText                                   = null;
    public UIComponent_MoneyText btnHundredGoldText          = null;
    public UIComponent_MoneyText btnOneGoldText              = null;
    public Text titleText                                    = null;
    public Text buyCountText                                 = null;

    public UIComponent_PopUp_CardUpgradeProgress upgradeProgress = null;
    public UIComponent_StarCard_S[] starCardArray            = null;
    public Image[] arrowArray                                = null;

    private int _starCardID                                  = 0;
    /// <summary>
    /// Remaining purchasable count, fetched from the lobby status in SetText and again in
    /// SetBtnText; the buy handlers read the value from the last Init.
    /// </summary>
    private int _buyCount                                    = 0;

    /// <summary>
    /// Set by a buy button and consumed by SetAni on the next Init, unless Clear runs first.
    /// </summary>
    private bool _isAniOne                                   = false;
    private bool _isAniHundred                               = false;

    public UI_PopUpWindow_Store_BuyStarcard()
        : base(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD, true)
    {

    }

    public int StarCardID
    {
        get
        {
            return _starCardID;
        }
    }

    public override void HideWindow(bool isAnimation)
    {
        // Clearing before hiding resets the flags and stops any running purchase animation.
        Clear();

        base.HideWindow(isAnimation);
    }

    public void Init(int _card_id)
    {
        _starCardID = _card_id;

        // Runs before the texts are refreshed, so a flag set by the last buy click plays its
        // animation when the popup is initialized again.
        SetAni();

        SetUpgradeProgress();
        SetText();
        SetStarCard();
        SetArrowSprite();

        SetBtnText();
    }

    public void Clear()
    {
        _starCardID                                          = 0;
        _buyCount                                            = 0;

        _isAniOne                                            = false;
        _isAniHundred                                        = false;

        if (null != aniOne)
        {
            AnimationUtil.StopAnimation(aniOne);
        }

        if (null != aniHundred)
        {
            AnimationUtil.StopAnimation(aniHundred);
        }
    }
    
    private void SetAni()
    {
        if (null == aniOne || null == aniHundred)
        {
            return;
        }

        // Both clips are reset before at most one is played; when both flags are set, the
        // single-pack clip wins and the hundred flag stays set.
        AnimationUtil.ResetAni(aniOne, "Buy_Starcard_1pack");
        AnimationUtil.ResetAni(aniHundred, "Buy_Starcard_100pack");

        if (_isAniOne)
        {
            AnimationUtil.PlayAnimation(aniOne, "Buy_Starcard_1pack", WrapMode.Once, 1f);

            _isAniOne                                       = false;
        }
        else if (_isAniHundred)
        {
            AnimationUtil.PlayAnimation(aniHundred, "Buy_Starcard_100pack", WrapMode.Once, 1.3f);

            _isAniHundred                                   = false;
        }
    }

    private void SetUpgradeProgress()
    {
        if (null != upgradeProgress)
        {
            upgradeProgress.Init(_starCardID);
        }
    }

    private void SetStarCard()
    {
        if (null != starCardArray && 0 < starCardArray.Length)
        {
            int _length       = starCardArray.Length;

            for (int _i = 0; _i < _length; ++_i)
            {
                // Every slot in the array is set to the same card id.
                starCardArray[_i].SetNotOwnedDeck_ForGacha(_starCardID);
            }
        }
    }

    private void SetArrowSprite()
    {
        if (null != arrowArray && 0 < arrowArray.Length)
        {
            int haveCount                               = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedStarCardStack(_starCardID);
            int upgreadCount                            = UIUtility.GetStarCardUpgredCount(_starCardID);
            
            // When the owned stack reaches the upgrade requirement, the second arrow sprite is
            // used: owning 5 with 4 required picks Arrow02, while owning 3 picks Arrow01.
            string arrowSpriteName                      = (upgreadCount <= haveCount) ? "Out_Card_Gage_Arrow02" : "Out_Card_Gage_Arrow01";

            Sprite sprite                               = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_CARD, arrowSpriteName);

            int _length                                 = arrowArray.Length;

            for (int _i = 0; _i < _length; ++_i)
            {
                arrowArray[_i].sprite                  = sprite;
            }
        }
    }

    private void SetText()
    {
        if (null != titleText)
        {
            // The title is written only when both the random star card product and the star card
            // data exist.
            var product                                         = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_RandomStarcardByID(_starCardID);
            
            if (null != product)
            {
                var starCardInfo                                = common.util.singleton<common.GameDB>.instance.FindStarCard(_starCardID);

                if (null != starCardInfo)
                {
                    var starCardName                            = UIUtility.GetStarCard_Name_LK(starCardInfo.Name);

                    titleText.text                              = UIUtility.GetProduct_Name_LK(product.InName, starCardName);
                }
            }
        }

        if (null != buyCountText)
        {
            _buyCount = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetBuyStarCardCount(_starCardID);

            // Shown as "x" followed by the count, for example x37.
            buyCountText.text                                   = "x" + _buyCount.ToString();
        }
    }

    private void SetBtnText()
    {
        if (null == btnHundredText || null == btnOneText)
        {
            return;
        }

        if (null == btnHundredGoldText || null == btnOneGoldText)
        {
            return;
        }

        GDS_ClientDefine.GDS_StarCard starData  = common.util.singleton<common.GameDB>.instance.FindStarCard(_starCardID);

        if (null != starData)
        {
            // Fetched again here so the labels and prices use the current count even when
            // buyCountText is unset.
            _buyCount = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetBuyStarCardCount(_starCardID);

            string starCardName                 = UIUtility.GetStarCard_Name_LK(starData.Name);

            // The single button shows 1 while any cards remain and 0 otherwise. With a count of
            // 37, the other button shows 37 and is priced by GetHundredGold, and the single one is
            // priced at Price times 1.
            int _buyCountTemp                   = (0 < _buyCount) ? BTN_BUY_ONE : 0;

            btnHundredText.text                 = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_CATEGORY_RANDOMCARD_BUYBUTTON", starCardName, _buyCount.ToString());
            btnOneText.text                     = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_CATEGORY_RANDOMCARD_BUYBUTTON", starCardName, _buyCountTemp.ToString());

            var starCardProduct                 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_RandomStarcardByID(_starCardID);

            if (null != starCardProduct)
            {
                btnHundredGoldText.SetMoney(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetHundredGold(starCardProduct, _buyCount));
                btnOneGoldText.SetMoney(starCardProduct.Price * _buyCountTemp);
            }
        }
    }

    /// <summary>
    /// Closes the popup only when the reported button is the confirm button.
    /// </summary>
    private void OnMsgEvent_HideWindow(ButtonID _btn_id)
    {
        if (ButtonID.BUTTON_CONFIRM == _btn_id)
        {
            HideWindow(true);
        }
    }

    public void OnBtnClick_Buy_One()
    {
        // A count of 0 means sold out, so no purchase is attempted.
        if (0 < _buyCount)
        {
            _isAniOne = true;
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_StarCard(_starCardID, BTN_BUY_ONE);            
        }
        else
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.ShowMsgBox_RandomCardSoldOut(_starCardID);
        }
    }

    public void OnBtnClick_Buy_Hundred()
    {
        if (0 < _buyCount)
        {
            _isAniHundred = true;
            // Buys the whole remaining count, whatever its size.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_StarCard(_starCardID, _buyCount);
        }
        else
        {
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.ShowMsgBox_RandomCardSoldOut(_starCardID);
        }
    }
}
