/*
 * Shows a purchase confirmation for one dice and sends the buy request. SetWindowData stores the
 * dice id, then fills the question text, the price block, the preview image and the option slots
 * from the GameDB dice row. InitWindow must run first, because it creates Linker and the option
 * slots. A DUAL-priced dice gets one price row and one button per dual-price entry; any other dice
 * gets a single price row. A purchase button checks affordability through LobbyStatus, records the
 * chosen price type, sends the request and hides the window; the response later updates the
 * account, adds the dice and refreshes lobby windows.
 */
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using common;
using common.util;
using common.dto.web;
using common.net.msg.web;
using Res = common.net.msg.web.response;
using Req = common.net.msg.web.request;
using Network.Web.Client;
using GDS_ClientDefine;

public class UI_Window_RelatedCharacter_DicePurchase : UI_Window_RelatedCharacter
{
    //------------------------------------------------
    // Inspector Variable
    //------------------------------------------------
    [SerializeField] private RawImage DiceImage;
    /// <summary>
    /// Parent transform for the option slots that AttachComponent creates at init.
    /// </summary>
    [SerializeField] private Transform OptionContainer;
    //------------------------------------------------
    // Instance Variable
    //------------------------------------------------
    protected UILinker Linker;
    protected int Index;
    protected int DiceID;

    /// <summary>
    /// Price type of the row the player picked; the purchase buttons set it right before
    /// OnRequest_DicePurchase copies it into the request.
    /// </summary>
    protected GDE_PriceType CurrentPriceType;

    /// <summary>
    /// One slot per dice option; the array is sized by the shared constant, but its elements stay
    /// null until AttachComponent fills them.
    /// </summary>
    protected UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot[] DiceOptionList = new UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot[common.logic.game.Const.DICE_OPTION_COUNT];

    public UI_Window_RelatedCharacter_DicePurchase() : base(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE) { }

    protected override void InitWindow()
    {
        // Linker must be linked before SetupComponent looks up named elements through it.
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        AttachComponent();

        base.InitWindow();
    }
    public override void HideWindow(bool isAnimation)
    {
        // Releases the preview that SetDice opened through the same manager, so every path that
        // closes this window also ends the preview.
        AbstractGlobalInstance<LobbyRTMgr>.Get().CloseDicePurchaseWindow();

        base.HideWindow(isAnimation);
    }
    public void SetWindowData(int DiceID, int Index)
    {
        this.DiceID = DiceID;
        this.Index = Index;

        // Each call rebuilds the whole view, so the window can be reused for another dice.
        SetupComponent();
    }
    private void SetupComponent()
    {
        GDS_Dice find_Data = singleton<GameDB>.instance.FindDice(DiceID);
        // An unknown id leaves the texts, prices, preview and option slots as they were last set.
        if (find_Data == null) return;

        string DiceName = UIUtility.GetDice_Name(find_Data.Name);
        string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_DICE_BUY_RECONFIRM", DiceName);
        Helper_Linker.SetText(Linker, "Question_Text", msg);

        // For DUAL, find_Data.Price is the key of the dual price list rather than an amount; each
        // list entry supplies its own type and amount.
        if (find_Data.PriceType == GDE_PriceType.DUAL)
        {
            List<GDS_DualPrice> dualList = singleton<GameDB>.instance.FindDualPriceList(find_Data.Price);
            if (dualList != null)
            {
                int count = dualList.Count;
                for (int i = 0; i < count; i++)
                {
                    // Element names come from a 1-based index: entry 0 writes Price01_Icon and
                    // PurchaseCost01_Money, and entry 1 writes Price02_Icon and
                    // PurchaseCost02_Money. The prefab therefore needs one pair per list entry.
                    string linker_priceType = string.Format("Price0{0}_Icon", i+1);
                    string linker_priceAmount = string.Format("PurchaseCost0{0}_Money", i + 1);

                    Sprite priceTypeIcon = UIUtility.LoadSprite_PriceIcon(dualList[i].PriceType);
                    // Affordability is checked per entry against that entry's own type and amount,
                    // so one row can show the affordable color while another shows the shortfall
                    // color.
                    string colorValue = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseDice(dualList[i].PriceType, dualList[i].Price) ? "FBE444" : "DB3D3D";
                    Color color = UIUtility.HexToColor(colorValue);

                    Helper_Linker.SetSprite(Linker, linker_priceType, priceTypeIcon);
                    Helper_Linker.SetMoney(Linker, linker_priceAmount, (long)dualList[i].Price);
                    Helper_Linker.SetMoneyColor(Linker, linker_priceAmount, color);
                }
                // Runs only when the list exists; a null list leaves the price toggle in whatever
                // state it had.
                Helper_Linker.ToggleLinkedObject(Linker, "Price", "Dual");
            }
        }
        else
        {
            Sprite priceTypeIcon = UIUtility.LoadSprite_PriceIcon(find_Data.PriceType);
            // The single-price check goes by dice id alone, unlike the dual rows, which pass a
            // type and an amount.
            string colorValue = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseDice(DiceID) ? "FBE444" : "DB3D3D";
            Color color = UIUtility.HexToColor(colorValue);

            Helper_Linker.SetSprite(Linker, "Price_Icon", priceTypeIcon);
            Helper_Linker.SetMoney(Linker, "PurchaseCost_Money", find_Data.Price);
            Helper_Linker.SetMoneyColor(Linker, "PurchaseCost_Money", color);

            Helper_Linker.ToggleLinkedObject(Linker, "Price", "Single");
        }

        SetDice();
        SetDiceOptionList();
    }
    private void SetDice()
    {
        if (null != DiceImage)
        {
            // Hands the RawImage and dice id to the manager; this step is skipped when no image is
            // assigned in the inspector.
            AbstractGlobalInstance<LobbyRTMgr>.Get().OpenDicePurchaseWindow(DiceImage, DiceID);
        }
    }
    private void SetDiceOptionList()
    {
        GDS_Dice DiceDB = singleton<GameDB>.instance.FindDice(DiceID);
        if (DiceDB == null) return;

        // Slots are filled only when exactly four exist, matching Ability_1 to Ability_4; with any
        // other count, every slot keeps its previous data and visibility.
        if (DiceOptionList.Length == 4)
        {
            // A slot whose ability is NONE gets no new data and is only hidden below, so it may
            // still hold an earlier dice's values.
            if (DiceDB.Ability_1 != GDE_Option.NONE)
            {
                DiceOptionList[0].SetOptionData(DiceID, DiceDB.Ability_1, DiceDB.AbilityValBase_1, DiceDB.AbilityValMax_1);
            }
            if (DiceDB.Ability_2 != GDE_Option.NONE)
            {
                DiceOptionList[1].SetOptionData(DiceID, DiceDB.Ability_2, DiceDB.AbilityValBase_2, DiceDB.AbilityValMax_2);
            }
            if (DiceDB.Ability_3 != GDE_Option.NONE)
            {
                DiceOptionList[2].SetOptionData(DiceID, DiceDB.Ability_3, DiceDB.AbilityValBase_3, DiceDB.AbilityValMax_3);
            }
            if (DiceDB.Ability_4 != GDE_Option.NONE)
            {
                DiceOptionList[3].SetOptionData(DiceID, DiceDB.Ability_4, DiceDB.AbilityValBase_4, DiceDB.AbilityValMax_4);
            }
            //-----------------------------------
            DiceOptionList[0].gameObject.SetActive(DiceDB.Ability_1 == GDE_Option.NONE ? false : true);
            // Example: a dice with abilities 1 and 2 set and abilities 3 and 4 NONE shows slots 0
            // and 1 and hides slots 2 and 3.
            DiceOptionList[1].gameObject.SetActive(DiceDB.Ability_2 == GDE_Option.NONE ? false : true);
            DiceOptionList[2].gameObject.SetActive(DiceDB.Ability_3 == GDE_Option.NONE ? false : true);
            DiceOptionList[3].gameObject.SetActive(DiceDB.Ability_4 == GDE_Option.NONE ? false : true);
        }
    }
    //------------------------------------------------
    // Request
    //------------------------------------------------
    private void OnRequest_DicePurchase()
    {
        Req.dice_buy req = new Req.dice_buy();
        if (req != null)
        {
            req.dice_id = DiceID;
            req.price_type = CurrentPriceType;

            // The button handlers hide the window right after this call, so the response arrives
            // after the window has closed; OnSuccess_DicePurchase touches only lobby-wide state.
            HttpProtocolManager.GetInstance().Request(req, OnSuccess_DicePurchase);
        }
    }
    private void OnSuccess_DicePurchase(Res.header response)
    {
        // Any other result code changes nothing on the client.
        if (response.result_code == result.SUCCESS)
        {
            Res.dice_buy msg = response as Res.dice_buy;

            // The account is stored first, then the new dice, before the asset bar and the
            // character and dice collection windows refresh from the updated status.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(msg.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.AddDice(msg.dice_info);

            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
            AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_DICE_COLLECT);
        }
    }

    //------------------------------------------------
    // Event 
    //------------------------------------------------
    public void OnBtnClick_Cancel()
    {
        HideWindow(true);
    }
    public void OnBtnClick_Preview()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowDicePreview(DiceID);
    }
    public void OnBtnClick_Purchase_Single()
    {
        GDS_Dice find_Data = singleton<GameDB>.instance.FindDice(DiceID);
        if (find_Data == null) return;

        // When the dice is affordable, its own price type goes into the request.
        if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseDice(DiceID))
        {
            CurrentPriceType = find_Data.PriceType;
            OnRequest_DicePurchase();
            HideWindow(true);
        }
        else
        {
            // Only GOLD and DIAMOND have shortfall popups, and any other type just closes the
            // window. The gold popup receives the price and this window's id; the diamond popup
            // receives only its popup id.
            if (find_Data.PriceType == GDE_PriceType.GOLD)
            {
                AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(find_Data.Price, PopUpID.NOT_ENOUGH_GOLD_PURCHASE_DICE, WndID);
            }
            else if (find_Data.PriceType == GDE_PriceType.DIAMOND)
            {
                AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_DICE);
            }
            // The window is hidden in both branches, so a failed check also closes it.
            HideWindow(true);
        }
    }
    public void OnBtnClick_Purchase_Dual(int index)
    {
        GDS_Dice find_Data = singleton<GameDB>.instance.FindDice(DiceID);
        if (find_Data == null) return;
        // Only DUAL dice have price rows; for any other dice this handler does nothing.
        if (find_Data.PriceType != GDE_PriceType.DUAL) return;

        List<GDS_DualPrice> dualList = singleton<GameDB>.instance.FindDualPriceList(find_Data.Price);
        if (dualList == null) return;

        // An index outside the list returns without sending or hiding, so the window stays open.
        if (index >= 0 && index < dualList.Count)
        {
            if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseDice(dualList[index].PriceType, dualList[index].Price))
            {
                // The request carries only the dice id and this row's price type.
                CurrentPriceType = dualList[index].PriceType;
                OnRequest_DicePurchase();
                HideWindow(true);
            }
            else
            {
                if (dualList[index].PriceType == GDE_PriceType.GOLD)
                {
                    // The chosen row's price, not find_Data.Price (for a DUAL dice, the price list's key).
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(dualList[index].Price, PopUpID.NOT_ENOUGH_GOLD_PURCHASE_DICE, WndID);
                }
                else if (dualList[index].PriceType == GDE_PriceType.DIAMOND)
                {
                    AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_DICE);
                }
                HideWindow(true);
            }
        }
    }
    //------------------------------------------------
    private void AttachComponent()
    {
        // Creates a new slot under OptionContainer for each array element; SetDiceOptionList
        // addresses them as 0 to 3 in creation order.
        int maxCnt = DiceOptionList.Length;
        for (int i = 0; i < maxCnt; i++)
        {
            DiceOptionList[i] = UIComponent_RelatedCharacter_DicePurchaseWindow_OptionSlot.CreateComponent(OptionContainer);
        }
    }
}
