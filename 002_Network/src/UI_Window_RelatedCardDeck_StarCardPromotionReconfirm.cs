/*
 * Shows a confirmation prompt before a star card is promoted, using an owned star card and a black
 * card. SetWindowData stores the owned card's UID and the black card's ID, then fills the two card
 * components and a localized prompt. Confirm sends a starcard_evolve request with both values. An
 * OK reply opens the completion window, closes the ask and information windows, updates the lobby
 * status and refreshes the card deck swipe window before this window hides. Cancel only hides the
 * window through the window manager.
 */
using Network.Web.Client;
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;
using common;
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;

public class UI_Window_RelatedCardDeck_StarCardPromotionReconfirm : UI_Window_RelatedCardDeck
{
    [SerializeField]
    private Transform StarCardHolder;
    [SerializeField]
    private Transform BlackCardHolder;

    protected UILinker Linker;
    protected UIComponent_StarCard_L StarCard;
    protected UIComponent_StarCard_L BlackCard;
    /// <summary>
    /// Stays 0 until SetWindowData runs, and is sent unchanged in the promotion request.
    /// </summary>
    protected long StarCardUID = 0;
    protected int BlackCardID = 0;

    public UI_Window_RelatedCardDeck_StarCardPromotionReconfirm() : base(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM, true)
    {

    }

    // Use this for initialization
    protected override void InitWindow()
    {
        // The linker is linked before the cards are attached, so the "Reconfirm_Text" lookup in
        // SetupComponent can resolve.
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();

        // Creates the StarCard and BlackCard components that SetupComponent fills, so
        // SetWindowData depends on InitWindow having already run.
        AttachComponent();

        base.InitWindow();
    }

    public void SetWindowData(long starCardUID, int blackCardID)
    {
        StarCardUID = starCardUID;
        BlackCardID = blackCardID;

        SetupComponent();
    }

    private void SetupComponent()
    {
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (null != lobbyStatus)
        {
            // If lobby status or this lookup is null, both cards stay as they were and the prompt
            // text is not set.
            GDS_ClientDefine.GDS_StarCard starCard = lobbyStatus.GetDBStarCard(0, BlackCardID);
            if (null != starCard)
            {
                // Both cards are drawn at BASIC_GRADE, whatever their real grade is: the owned
                // card by UID and the black card by ID.
                StarCard.SetOwnedStarCard(StarCardUID, GDE_StarCardGrade.BASIC_GRADE);
                BlackCard.SetNotOwnedStarCard(BlackCardID, GDE_StarCardGrade.BASIC_GRADE);
                Helper_UI.SetActive(StarCard, true);
                Helper_UI.SetActive(BlackCard, true);

                string messageKey = "LOBBY_STARCARD_SELECTBLACKCARDTOUPGRADE_RECONFIRM";
                string title = UIUtility.GetStarCard_Title_LK(starCard.Title);
                string name = UIUtility.GetStarCard_Name_LK(starCard.Name);
                // The prompt is formatted with the black card's localized title and name, in that
                // order.
                string message = Localization.Instance.GetLocalizeStr(messageKey, title, name);

                Helper_Linker.SetText(Linker, "Reconfirm_Text", message);
            }
        }
    }

    private void OnRequest_StarCardPromotion()
    {
        common.net.msg.web.request.starcard_evolve request = new common.net.msg.web.request.starcard_evolve(StarCardUID, BlackCardID);
        if (null != request)
        {
            HttpProtocolManager.GetInstance().Request(request, OnSuccess_StarCardPromotion, null, true);
        }
    }

    private void OnSuccess_StarCardPromotion(common.net.msg.web.response.header response)
    {
        // Any result other than OK does nothing here, so the window stays open.
        if (response.result_code == result.OK)
        {
            common.net.msg.web.response.starcard_evolve msg = response as common.net.msg.web.response.starcard_evolve;
            // The completion window gets the same UID and ID that were sent, before the windows
            // behind it are hidden.
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_ShowStarCardPromotionCompletion(StarCardUID, BlackCardID);

            AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_HideStarCardPromotionAsk();
            AbstractGlobalInstance<LobbyUI>.Get().RelatedCardDeckUI_HideStarCardInformation();
            // Account and star card list come from the response, and they are stored before the
            // card deck swipe window reloads from that data.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(msg.account_info);
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalStarCardList(msg.starcard_list);
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);
            HideWindow(true);
        }
    }

    public void OnBtnClicked_Confirm()
    {
        OnRequest_StarCardPromotion();
    }

    public void OnBtnClicked_Cancel()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(this.WndID, true);
    }

    private void AttachComponent()
    {
        StarCard = UIComponent_StarCard_L.CreateComponent(StarCardHolder);
        BlackCard = UIComponent_StarCard_L.CreateComponent(BlackCardHolder);
    }
}
