/*
 * Asks the player to confirm buying a character and sends the buy request. SetWindowData runs
 * SetupComponent, which fills the confirmation text, the price display, the rendered model and six
 * option slots. The price display is either one price or several dual-price rows, each tinted by
 * whether the player can afford it. The purchase buttons check affordability, record the chosen
 * currency in CurrentPriceType, send buy_character and hide the window. A success response updates
 * the account and the owned characters and tells three other lobby windows to refresh. Hiding or
 * closing also closes LobbyRTMgr's purchase preview.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using RenneRa.ClientDefine;
using GDE_Character_Enum;
using RenneRa.Window;
using GDS_ClientDefine;

public class UI_Window_RelatedCharacter_CharacterPurchase : UI_Window_RelatedCharacter
{
    #region UIObject
    [SerializeField]
    private RawImage                    CharacterImage;
    [SerializeField]
    private Transform                   OptionContainer;
    #endregion

    /// <summary>
    /// Linked in InitWindow; price and text objects are found through it by name.
    /// </summary>
    protected UILinker                  Linker;
    protected int                       CharacterID;
    /// <summary>
    /// Set by the purchase button just before OnRequest_CharPurchase reads it, so the request
    /// carries the currency of the button that was pressed.
    /// </summary>
    protected GDE_PriceType             CurrentPriceType;
    /// <summary>
    /// Six slots are allocated here but stay null until AttachComponent creates them; slot i shows
    /// option i+1, so options 1 to 6.
    /// </summary>
    protected UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot[]   CharacterOptionList = new UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot[6];

    public UI_Window_RelatedCharacter_CharacterPurchase() :
        base(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE)
    {
    }
    protected override void InitWindow()
    {
        Linker  = GetComponent<UILinker>();
        Linker.LinkAllComponent();
        // AttachComponent must run before any SetWindowData call; otherwise SetCharacterOptionList
        // would call into null slots.
        AttachComponent();
        base.InitWindow();
    }

    public override void HideWindow(bool isAnimation)
    {
        // Every hide path closes the preview, including Cancel and the hide that follows a
        // purchase.
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseCharacterPurchaseWindow();
        base.HideWindow(isAnimation);
    }

    //***********************************************************************
    // 데이터 갱신
    //***********************************************************************
    public void SetWindowData(int characterID)
    {
        CharacterID = characterID;
        SetupComponent();
    }

    //***********************************************************************
    // UIObject 설정
    //***********************************************************************
    private void SetupComponent()
    {
        // For an unknown character ID, setup stops here and the text, prices and model of the
        // previous character stay on screen.
        GDS_ClientDefine.GDS_Character charStruct = common.util.singleton<common.GameDB>.instance.FindCharacter(CharacterID);
        if (null == charStruct)
        {
            return;
        }

        // Name
        {
            string name         = UIUtility.GetCharacterItem_Name(charStruct.Name);
            // The character's display name is inserted into the localized confirmation sentence.
            string buyConfirm   = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_CHARACTER_BUY_CONFIRM", name);
            Helper_Linker.SetText(Linker, "Question_Text", buyConfirm);
        }

        // Price
        if (GDE_PriceType.DUAL == charStruct.PriceType)
        {
            // For a DUAL character, Price is used as the lookup for the list of alternative
            // prices. Row i fills objects numbered i+1; for example, row 0 fills "Price01_Icon"
            // and "PurchaseCost01_Money".
            var dualPriceList = common.util.singleton<common.GameDB>.instance.FindDualPriceList(charStruct.Price);
            if (null != dualPriceList)
            {
                for (int count = dualPriceList.Count, i = 0; i < count; ++i)
                {
                    string priceIconName        = string.Format("Price0{0}_Icon", i + 1);
                    string purchaseCostMoneyName= string.Format("PurchaseCost0{0}_Money", i + 1);
                    Sprite priceSprite          = UIUtility.LoadSprite_PriceIcon(dualPriceList[i].PriceType);
                    
                    // Affordability is checked per row with that row's currency and amount; the
                    // first color marks an affordable row and the second an unaffordable one.
                    string colorStr             = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseCharacter(dualPriceList[i].PriceType, dualPriceList[i].Price) ? "FBE444" : "DB3D3D";
                    Color color                 = UIUtility.HexToColor(colorStr);

                    Helper_Linker.SetSprite(Linker, priceIconName, priceSprite);
                    Helper_Linker.SetMoney_Notation(Linker, purchaseCostMoneyName, dualPriceList[i].Price);
                    Helper_Linker.SetMoneyColor(Linker, purchaseCostMoneyName, color);
                }
                // If the dual list isn't found, the "Price" toggle is not switched and keeps
                // whichever mode was shown before.
                Helper_Linker.ToggleLinkedObject(Linker, "Price", "Dual");
            }
        }
        else
        {
            Sprite priceSprite = UIUtility.LoadSprite_PriceIcon(charStruct.PriceType);
            // The single-price check asks about the character ID, not about a currency and amount
            // as the dual rows do.
            string colorStr = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseCharacter(CharacterID) ? "FBE444" : "DB3D3D";
            Color color = UIUtility.HexToColor(colorStr);
            
            Helper_Linker.SetSprite(Linker, "Price_Icon", priceSprite);
            Helper_Linker.SetMoney(Linker, "PurchaseCost_Money", charStruct.Price);
            Helper_Linker.SetMoneyColor(Linker, "PurchaseCost_Money", color);
            Helper_Linker.ToggleLinkedObject(Linker, "Price", "Single");
        }

        // Character
        SetCharacter();
        // The option slots are refreshed after the model, on every setup.
        SetCharacterOptionList();
    }

    private void SetCharacter()
    {
        if (null != CharacterImage)
        {
            AbstractGlobalInstance<LobbyRTMgr>.Get().OpenCharacterPurchaseWindow(CharacterImage, CharacterID);
        }
    }

    private void SetCharacterOptionList()
    {
        for (int count = CharacterOptionList.Length, i = 0; i < count; ++i)
		{
            // The option enum is 1-based, so slot 0 gets option 1.
            CharacterOptionList[i].SetOptionData(CharacterID, (GDE_Option)(i + 1));
            Helper_UI.SetActive(CharacterOptionList[i], true);
		}
    }

    private void OnRequest_CharPurchase()
    {
        common.net.msg.web.request.buy_character req = new common.net.msg.web.request.buy_character();
        if(null != req)
        {
            req.character_id    = CharacterID;  // 구매할 캐릭터의 id
            req.price_type      = CurrentPriceType;     // 구매할 때 소비되는 재화 타입
            // The reply arrives in OnSuccess_CharPurchase. The caller hides this window right
            // after sending, so the handler touches only shared lobby state and other windows.
            Network.Web.Client.HttpProtocolManager.GetInstance().Request(req, OnSuccess_CharPurchase, null, true);
        }
    }

    private void OnSuccess_CharPurchase(common.net.msg.web.response.header response)
    {
        // Responses with any other result code are ignored here, so nothing in the lobby changes.
        if (response.result_code == common.net.msg.web.result.SUCCESS)
        {
            common.net.msg.web.response.buy_character res = response as common.net.msg.web.response.buy_character;
            // The account is updated before the asset display is refreshed, so the shown currency
            // reflects the spent amount.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(res.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.AddCharacter(res.character_info);

            // 재화표시
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();

            // These three windows are notified so their character lists include the newly bought
            // character.
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_COLLECT);
        }
    }

    //***********************************************************************
    // 이벤트 함수
    // OnBtnClick_Close()               : 닫기 버튼 클릭
    //***********************************************************************
    public override void OnBtnClick_Close()
    {
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseCharacterPurchaseWindow();
        base.OnBtnClick_Close();
    }

    public void OnBtnClick_Cancel()
    {
        // Cancel goes through HideWindow, so the preview is closed as on every hide.
        HideWindow(true);
    }

    public void OnBtnClick_Preview()
    {
        // Opens the preview window for the same character ID.
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowCharacterPreview(CharacterID);
    }

    public void OnBtnClick_Purchase_Single()
    {
        GDS_ClientDefine.GDS_Character charStruct = common.util.singleton<common.GameDB>.instance.FindCharacter(CharacterID);
        if (null == charStruct)
        {
            return;
        }

        // If the player can afford it, the request is sent and the window hides. Otherwise only a
        // gold or diamond shortfall popup is shown, and for any other price type nothing happens
        // and the window stays open.
        if (true == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseCharacter(CharacterID))
        {
            CurrentPriceType = charStruct.PriceType;
            OnRequest_CharPurchase();
            HideWindow(true);
        }
        else
        {
            if (GDE_PriceType.GOLD == charStruct.PriceType)
            {
                AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(charStruct.Price, PopUpID.NOT_ENOUCH_GOLD_PURCHASE_CHARACTER, WndID);
            }
            else if (GDE_PriceType.DIAMOND == charStruct.PriceType)
            {
                AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_CHARACTER);
            }
        }
    }

    /// <summary>
    /// index is the 0-based dual row that was clicked; index 0 matches the "Price01" objects. A
    /// missing character, a non-dual price, a missing list or an out-of-range index makes it return
    /// without any effect.
    /// </summary>
    public void OnBtnClick_Purchase_Dual(int index)
    {
        GDS_ClientDefine.GDS_Character charStruct = common.util.singleton<common.GameDB>.instance.FindCharacter(CharacterID);
        if (null == charStruct)
        {
            return;
        }

        if (charStruct.PriceType != GDE_PriceType.DUAL)
        {
            return;
        }
        
        var dualPriceList = common.util.singleton<common.GameDB>.instance.FindDualPriceList(charStruct.Price);
        if (null == dualPriceList)
        {
            return;
        }

        if (index >= 0 && index < dualPriceList.Count)
        {
            // Unlike the single purchase, this path hides the window whether or not the player can
            // afford the price.
            if (true == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseCharacter(dualPriceList[index].PriceType, dualPriceList[index].Price))
            {
                CurrentPriceType = dualPriceList[index].PriceType;
                OnRequest_CharPurchase();
                HideWindow(true);
            }
            else
            {
                if (GDE_PriceType.GOLD == dualPriceList[index].PriceType)
                {
                    // The chosen row's price, not the Price field (the dual list's key).
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(dualPriceList[index].Price, PopUpID.NOT_ENOUCH_GOLD_PURCHASE_CHARACTER, WndID);
                }
                else if (GDE_PriceType.POLT == dualPriceList[index].PriceType)
                {
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_POLY_PURCHASE_CHARACTER);
                }
                else if (GDE_PriceType.DIAMOND == dualPriceList[index].PriceType)
                {
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_CHARACTER);
                }

                HideWindow(true);
            }
        }
    }

    private void AttachComponent()
    {
        for (int count = CharacterOptionList.Length, i = 0; i < count; ++i)
        {
            // Each slot is created through CreateComponent with OptionContainer passed in; the
            // array length fixes the count at six.
            CharacterOptionList[i] = UIComponent_RelatedCharacter_CharacterPurchaseWindow_OptionSlot.CreateComponent(OptionContainer);
        }
    }
}
