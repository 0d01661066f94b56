/*
 * Lets the player choose which black card an owned star card will be promoted into. SetWindowData
 * stores the UID and loads the swipe selector with the card's table ID. Each completed swipe
 * rebuilds the option slots, so they compare the source card with the target now selected, and
 * Confirm passes both to the reconfirm window.
 */
using common;
using common.define;
using common.dto.web;
using common.param;
using Network.Web.Client;
using Singleton;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using common.util;
using Singleton.Component;
using GDE.DataInterface;
using RenneRa.Window;
using Localize;

public class UI_Window_RelatedCardDeck_StarCardPromotionAsk : UI_Window_RelatedCardDeck
{
    [SerializeField] Transform OptionContainer;


    protected UIComponent_BlackCard_SwipeSelector SwipeSelector;
    protected long StarCardUID = 0;

    protected UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot[] StarCardOptionList = new UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot[common.logic.game.Const.STARCARD_OPTION_COUNT];

    public UI_Window_RelatedCardDeck_StarCardPromotionAsk() : base(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK, true)
    { }

    protected override void InitWindow()
    {
        base.InitWindow();
    }

    /// <summary>
    /// The selector is found by child name, a frame is yielded, and then the option slots are
    /// created; SetWindowData needs both in place.
    /// </summary>
    public override IEnumerator Initialize_AfterAwake_Async()
    {
        SwipeSelector = this.transform.FindChild("StarCardSelector").GetComponent<UIComponent_BlackCard_SwipeSelector>();
        yield return null;
        yield return AttachComponent();
    }

    public void SetWindowData(long starCardUID)
    {
        this.StarCardUID = starCardUID;
        SetupComponent();
    }

    /// <summary>
    /// Nothing is set up when the UID matches no owned card, so the selector keeps whatever cards
    /// it had.
    /// </summary>
    private void SetupComponent()
    {
        STARCARD starCard = LobbyManager.Get().LobbyStatus.FindStarCardFromStarCardUID(StarCardUID);
        if (null == starCard)
        {
            return;
        }

        SwipeSelector.ReadyAllCards(starCard.STARCARD_ID);
        SwipeSelector.SetEventHandler(OnSwipeComplete);
        SetStarCardOptionList();
    }

    private void SetStarCardOptionList()
    {
        STARCARD starCard = LobbyManager.Get().LobbyStatus.FindStarCardFromStarCardUID(StarCardUID);
        if (null == starCard)
        {
            return;
        }

        // Slot i shows option value i + 1 for the source card ID against the selector's current
        // choice.
        for (int i = 0, count = StarCardOptionList.Length; i < count; i++)
        {
            StarCardOptionList[i].SetOptionData((GDE_StarCardOption)(i + 1), starCard.STARCARD_ID, SwipeSelector.GetCurrentSelectedStarCardID());
        }
    }


    private void OnSwipeComplete()
    {
        SetStarCardOptionList();
    }

    public void OnBtnClicked_Confirm()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_ShowStarCardPromotionReconfirm(StarCardUID, SwipeSelector.GetCurrentSelectedStarCardID());
    }

    public void OnBtnClicked_Cancel()
    {
        HideWindow(true);
    }

    /// <summary>
    /// Slots are created one at a time, and each callback writes through its own copy of the index.
    /// </summary>
    private IEnumerator AttachComponent()
    {
        int _count = StarCardOptionList.Length;
        for (int i = 0; i < _count; i++)
        {
            int _index = i;
            yield return UIComponent_RelatedCardDeck_StarCardPromotionAskWindow_OptionSlot.CreateComponent_Async(OptionContainer, (c) => StarCardOptionList[_index] = c);
        }
    }
}
