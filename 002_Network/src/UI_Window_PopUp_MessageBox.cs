/*
 * Implements a reusable message box whose body and button row are chosen by switching named child
 * groups through the UILinker. Callers pick a content layout with one of the SetData methods, set
 * the title and button layout, and register a callback with SetMessageEvent. A confirm, cancel or
 * accept click marks the box for hiding and invokes the callback with the matching ButtonID. It
 * then hides the window and removes it from the escape manager. HideWindow drops the callback, so
 * each showing needs its own registration. The item and star-card slot components are created once
 * in InitWindow under their holders.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using RenneRa;
using RenneRa.UI;
using RenneRa.Window;

using Singleton;
using Singleton.Data;
using Singleton.Component;

using common.dto.web;
using common.api;

// 각종 메시지 박스 생성 할 수 있는 팝업 뷰어

public class UI_Window_PopUp_MessageBox : WindowOutGame
{
    protected UILinker  Linker;

    protected PopUpID   CurrentPopUpID;

    [SerializeField]
    protected Transform ItemHolder;
    protected UIComponent_ItemSlot Item;

    [SerializeField]
    protected Transform StarCardHolder;
    protected UIComponent_StarCard_S StarCard;

    [SerializeField]
    protected GameObject CloseBtnObj;

    /// <summary>
    /// When true, a button event hides the window after the callback runs. Each of the confirm,
    /// cancel and accept handlers sets it to true.
    /// </summary>
    public bool isHide { get; set; }

    public UI_Window_PopUp_MessageBox() : base(WindowID.POPUP_WINDOW_MESSAGEBOX, isEscape: true) {}



    /// <summary>
    /// 창 초기화
    /// </summary>
    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        // Runs after linking and before the base init. The Item and StarCard fields are assigned
        // here, and SetData_Item and SetData_ProductStarCard depend on them.
        AttachComponent();

        base.InitWindow();
    }
 
    /// <summary>
    /// 창 보여주기
    /// </summary>
    /// <param name="isAnimation"> 애니메이션 여부 </param>
    public override void ShowWindow(bool isAnimation)
    {
        // 기존 부모 동작 지원
        base.ShowWindow(isAnimation);

        // Moving the transform last among its siblings makes Unity UI draw the box over the other
        // windows under the same parent.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 창 닫기
    /// </summary>
    /// <param name="isAnimation"> 애니메이션 여부 </param>
    public override void HideWindow(bool isAnimation)
    {
        // Clearing the callback on every hide means a later showing of this shared box cannot fire
        // a previous caller's handler.
        if(null != OnNotifyMessageHandler)
        {
            OnNotifyMessageHandler = null;
        }

        // 기존 부모 동작 지원
        base.HideWindow(isAnimation);
    }

    public void SetPopUpID(PopUpID popUpID)
    {
        CurrentPopUpID = popUpID;
    }

    /// <summary>
    /// Single callback slot: SetMessageEvent replaces the handler rather than adding one.
    /// </summary>
    Action<ButtonID>    OnNotifyMessageHandler = null;

    public void SetMessageEvent(Action<ButtonID> callbackFunction)
    {
        OnNotifyMessageHandler = callbackFunction;
    }

    public void SetTitle(string LK_Title)
    {
        // An empty key keeps the title text already shown. The string != operator compares
        // contents.
        if(String.Empty != LK_Title)
            Helper_Linker.SetText(Linker, "Title_Text", Localization.Instance.GetLocalizeStr(LK_Title));
    }

    public void SetActive_CloseBtn(bool _is_active)
    {
        Helper_UI.SetActive(CloseBtnObj, _is_active);
    }

    /// <summary>
    /// cost and priceType are used only by the cost layouts, and priceType is cast to GDE_PriceType
    /// to load the price icon. A state not listed here leaves the button row unchanged.
    /// </summary>
    public void SetButtonState(LobbyUI.ButtonState btnState, Int64 cost = 0, Int64 priceType = 2)
    {
        switch (btnState)
        {
        case LobbyUI.ButtonState.ONE_BTN_CONFIRM:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Confirm");
            break;

        case LobbyUI.ButtonState.ONE_BTN_PURCHASE:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Purchase");
            break;

        case LobbyUI.ButtonState.ONE_BTN_PRESENT:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Present");
            break;

        case LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "ConfirmAndCancel");
            break;

        case LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_PURCHASE:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "ConfirmAndPurchase");
            break;

        case LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_PURCHASE_COST:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "ConfirmAndPurchaseCost");
            Helper_Linker.SetMoney(Linker, "PurchaseCost", cost);
            Helper_Linker.SetSprite(Linker, "Price_Icon", UIUtility.LoadSprite_PriceIcon((GDE_PriceType)priceType));
            break;

        case LobbyUI.ButtonState.TWO_BTN_CANCEL_AND_SELL_COST:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "CancelAndSellCost");
            Helper_Linker.SetMoney(Linker, "SellCost", cost);
            break;

        case LobbyUI.ButtonState.TWO_BTN_CANCEL_AND_CLEAR_COST:
            Helper_Linker.ToggleLinkedObject(Linker, "Btn", "CancelAndClearCost");
            Helper_Linker.SetMoney(Linker, "ClearCost", cost);
            break;
        }
    }

    public void SetData_Bagic(string dest)
    {
        // 기본 문구 보여주기 설정 되어있도록 유니티 에디터에서 설정함.
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "Basic");

        // The Basic layout is selected even for an empty string, in which case the previous
        // description text stays.
        if (String.Empty != dest)
            Linker.GetLinked_Text("Desc_Text").text = dest;
    }

    public void SetData_Bagic_Localize(string dest)
    {
        // 기본 문구 보여주기 설정 되어있도록 유니티 에디터에서 설정함.
        Linker.ToggleLinkedObject("Content", "Basic");

        // Works like SetData_Bagic but treats dest as a localization key.
        if (String.Empty != dest)
            Linker.GetLinked_Text("Desc_Text").text = Localization.Instance.GetLocalizeStr(dest);
    }

    public void SetData_Item(Int64 itemUID, string content)
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "Item");

        CHARACTER_ITEM itemData = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(itemUID);
        // If the item is not found among owned items, the Item layout is still selected, but the
        // slot and question text keep their previous contents.
        if (null == itemData)
            return;

        Item.SetOwnedItem(itemUID);
        Item.SetButtonState(false);
        Item.gameObject.SetActive(true);

        Helper_Linker.SetText(Linker, "ItemAsk_Text", content);
    }

    public void SetData_Reward(GDE_RewardType _reward_type, string _desc, int _count = 1)
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "Reward");

        Helper_Linker.SetSprite(Linker, "Reward_Image", UIUtility.LoadSprite_RewardType(_reward_type, _count));
        Helper_Linker.SetText(Linker, "Reward_Desc_Text", _desc);
        Helper_Linker.SetText(Linker, "Reward_Count_Text", UIUtility.Util_MakeMoneyString(_reward_type, _count));
    }

    public void SetData_ProductStarCard(int starCardID, string content, int _count = 1)
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "ProductStarCard");

        // Card id 0 skips the card setup. The count text is "x" followed by the count, so 3 gives
        // "x3".
        if(starCardID != 0)
        {
            StarCard.SetNotOwnedDeck(starCardID);
            StarCard.gameObject.SetActive(true);
        }

        Helper_Linker.SetText(Linker, "Product_Ask", content);
        Helper_Linker.SetText(Linker, "StarCard_Count_Text", "x" + _count);
    }

    public void SetData_ADSBonusBox()
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "ADSBonusBox");


        // The gacha box id comes from the game DB constant "UnityADS_FreeBox". The box image is
        // set only if that gacha entry exists.
        Int32 defaultGachaID = common.util.singleton<common.GameDB>.instance.FindConstance("UnityADS_FreeBox");
        GDS_ClientDefine.GDS_GachaList gachaBoxInfo = common.util.singleton<common.GameDB>.instance.FindGachaInfo(defaultGachaID);
        if (null != gachaBoxInfo)
        {
            Helper_Linker.SetSprite(Linker, "ADS_BBox_Image", UIUtility.LoadSprite_GachaBoxImage(gachaBoxInfo.ID));
        }
    }

    public void SetData_ProductCurrency(int productID)
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "ProductCurrency");

        // The product entry supplies the icon from the store atlas, the name key inserted into
        // LOBBY_SHOP_BUY_RECONFIRM, and the GoodsValue shown as the stack count.
        GDS_ClientDefine.GDS_Shop productInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID(productID);

        Sprite productImage = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE, productInfo.Icon);
        string askMessage = Localization.Instance.GetLocalizeStr("LOBBY_SHOP_BUY_RECONFIRM",
                                                               UIUtility.GetProduct_Name_LK(productInfo.InName));



        Helper_Linker.SetSprite(Linker, "Product_Image", productImage);
        Helper_Linker.SetText(Linker, "ProductAsk_Text", askMessage);
        Helper_Linker.SetText(Linker, "ProductStack_Text", productInfo.GoodsValue.ToString());
    }

    public void SetData_SkillOverlap(int starcardSkillID, GDE_StarCardGrade starcardGrade)
    {
        Helper_Linker.ToggleLinkedObject(Linker, "Content", "SkillOverlap");

        // When the skill lookup fails, the SkillOverlap layout is still selected, but none of its
        // texts or its icon are filled.
        GDS_ClientDefine.GDS_StarCardSkill starcardSkillInfo = common.util.singleton<common.GameDB>.instance.FindStarCardSkill_UIMain(starcardSkillID);
        if(null != starcardSkillInfo)
        {
            Helper_Linker.SetText(Linker, "SkillName_Text", UIUtility.GetStarCard_SkillName_LK(starcardSkillInfo.Name));
            Helper_Linker.SetText(Linker, "SkillDesc_Text", UIUtility.GetStarCard_SkillDesc_LK(starcardSkillInfo.Name, starcardGrade));
            Helper_Linker.SetText(Linker, "SkillTrigger_Text", UIUtility.GetStarCard_SkillTrigger_LK(starcardSkillInfo.TriggerType));

            Sprite sprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_SKILL_ICON, starcardSkillInfo.SkillIcon);
            Helper_Linker.SetSprite(Linker, "SkillIcon_Image", sprite);
        }
    }

    void OnNotifyMessageEvent(ButtonID btnID)
    {
        if (null != OnNotifyMessageHandler)
            OnNotifyMessageHandler(btnID);

        // The callback runs before the hide, and HideWindow then clears it. OnBtnClick_Close goes
        // straight to HideWindow, so it never calls the callback and does not touch the escape
        // manager here.
        if (isHide)
        {
            HideWindow(true);
            SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(WndID);
        }
    }

    public void OnBtnClick_Close()
    {
        HideWindow(true);
    }

    public void OnBtnClick_Confirm()
    {
        isHide = true;
        OnNotifyMessageEvent(ButtonID.BUTTON_CONFIRM);
    }

    public void OnBtnClick_Cancel()
    {
        isHide = true;
        OnNotifyMessageEvent(ButtonID.BUTTON_CANCEL);
    }

    public void OnBtnClick_Accept()
    {
        isHide = true;
        OnNotifyMessageEvent(ButtonID.BUTTON_ACCEPT);
    }

	private void AttachComponent()
	{
		// Both components are parented under holders assigned in the inspector and are reused by
		// every SetData call.
		Item = UIComponent_ItemSlot.CreateComponent(ItemHolder);
		StarCard = UIComponent_StarCard_S.CreateComponent(StarCardHolder);
	}
}
