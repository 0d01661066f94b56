/*
 * Shows one star card in a confirmation sub-window and, on confirm, claims that card as a tutorial
 * reward from the web server. Awake builds the card component under CardHolder, and SetBlackCard
 * fills it. The confirm handler sends the request with the displayed card's ID. The success
 * callback stores the returned card and tutorial chapter lists in the lobby status, refreshes the
 * card deck window and hides the tutorial final reward window.
 */
using UnityEngine;
using UnityEngine.UI;


using Network.Web;
using Network.Web.Client;

using common;
using common.util;
using common.net.msg.web.request;
using common.dto.web;

public class UI_SubWindow_SelectBlackCard : SubWindowBase {

    [SerializeField]
    private Transform CardHolder;

    [SerializeField]
    private Button ConfirmButton;

    protected UIComponent_StarCard_L StarCard;
    public void Awake()
    {
        AttachComponent();
    }

    public void SetBlackCard (int starcardID)
    {
        // The card is drawn as not owned at rare grade for whatever ID is passed.
        StarCard.SetNotOwnedStarCard(starcardID, GDE_StarCardGrade.STAR_GRADE_RARE);
        Helper_UI.SetActive(StarCard, true);

        
    }

    public void OnBtnClick_Cancel ()
    {
        CloseSubWindow();
    }

    public void OnBtnClick_Confirm ()
    {

        OnRequest_TutorialReward();

    }

    private void OnRequest_TutorialReward()
    {
        tutorial_reward request = new common.net.msg.web.request.tutorial_reward();

        if (null != request)
        {

            // Disabling the button blocks repeat requests while one is pending. Only the success
            // callback enables it again.
            ConfirmButton.enabled = false;

            request.chapter_id = 3;
           request.starcard_id = StarCard.GetStarCardID();        
            HttpProtocolManager.GetInstance().Request(request,(response)=>{OnSuccess_TutorialReward(response);});
        }
    }

    private void OnSuccess_TutorialReward(common.net.msg.web.response.header response)
    {
        common.net.msg.web.response.tutorial_reward protocol = response as common.net.msg.web.response.tutorial_reward;

        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.AddStarCard(protocol.starcard_info);
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetData_TutorialComplete(protocol.tutorial_chapter_list);
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetData_TutorialReward(protocol.tutorial_chapter_rewarded_list);

        ConfirmButton.enabled = true;

        AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_CARDDECK);

       AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideTutorialFinalReward();
    }

    private void AttachComponent()
    {
        StarCard = UIComponent_StarCard_L.CreateComponent(CardHolder);
        // The card is enlarged 1.3 times, the same scale the final reward window gives its cards.
        StarCard.transform.localScale = Vector3.one * 1.3f;
    }

}
