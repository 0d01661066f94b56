/*
 * Presents the tutorial's final reward choice: star cards grouped by star group, one group at a
 * time in a paging scroll view. InitWindow finds the child components, closes the confirm
 * sub-window, and builds the group table and a toggle button for each group. A group pick rebuilds
 * the cards and records CurrentGroup. The select button hands the card at the current page to the
 * black card sub-window, which sends the reward request. Hiding either asks for a nickname or
 * checks the session and requests the shop product list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Window_RelatedWorldTour_TutorialFinalReward : UI_AutoPopupWindow_Base
{


    [SerializeField]
    private UIButton NextButton;
    [SerializeField]
    private UIButton PreButton;

    [SerializeField]
    protected Transform CardContainer;

    protected UIPagingScrollView ScrollView;
    protected UIComponent_StarGroupButton_Group GroupToggle;
    protected UI_SubWindow_SelectBlackCard SubWindow_SelectBlackCard;

    /// <summary>
    /// Card IDs per star group, in the order the game DB returns them.
    /// GetCurrentSelectedBlackCardCardID relies on a card's position in its list matching its page
    /// in the scroll view.
    /// </summary>
    protected Dictionary<GDE_StarGroup, List<int>> AllRewardCardsByGroup = new Dictionary<GDE_StarGroup, List<int>>();

    /// <summary>
    /// Set only by OnEventSelectGroup and read when a card is selected.
    /// </summary>
    private GDE_StarGroup CurrentGroup;


    public UI_Window_RelatedWorldTour_TutorialFinalReward()
        : base(RenneRa.Window.WindowID.RELATED_WORLDTOUR_TUTORIAL_FINAL_REWARD)
    {
    }

 
    protected override  void InitWindow ()
	{
        SubWindow_SelectBlackCard = transform.FindChild("SubWindow_SelectBlackCard").GetComponent<UI_SubWindow_SelectBlackCard>();
        SubWindow_SelectBlackCard.CloseSubWindow();


        GroupToggle = transform.FindChild("GroupButtons").GetComponent<UIComponent_StarGroupButton_Group>();
        GroupToggle.AddListener(OnEventSelectGroup);

        ScrollView = transform.FindChild("StarCardSelector").GetComponent<UIPagingScrollView>();

        // Runs after GroupToggle is found, because it also creates the group buttons.
        MakeAllRewardCardByGroup();

        base.InitWindow();
    }

    public override  void ShowWindow(bool isAnimation)
    {

        // The mutant group is selected again each time the window is shown.
        GroupToggle.SelectGroup(GDE_StarGroup.STAR_GROUP_MUTANT);
        base.ShowWindow(isAnimation);
    }

    public override void HideWindow (bool isAnimation)
	{


        string nickname = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountNickName();

        // A null nickname leads to nickname creation instead of the session check and the shop
        // product request.
        if (nickname == null)
        {
            AbstractGlobalInstance<LobbyUI>.Get().MainUI_ShowCreateNickName();
        }
        else
        {
            //계정 상태 체크 
            Network.Web.WebHandler.Instance.IsAliveSession();

            AbstractGlobalInstance<LobbyManager >.Get ().LobbyStatus.OnRequest_ShopProductList (true);
        }

        base.HideWindow(isAnimation);
	}




    public void Update()
    {

        // The arrow buttons are re-evaluated every frame instead of on page events.
        UpdatePageButtonState();
    }

    private void OnEventSelectGroup(GDE_StarGroup g)
    {
        // Children are destroyed from the last index down because DestroyImmediate removes each
        // one at once, which would shift the lower indices.
        for (int i = CardContainer.childCount - 1; i >= 0; --i)
        {
            DestroyImmediate(CardContainer.GetChild(i).gameObject);
        }

        // g must be a key of AllRewardCardsByGroup. MakeAllRewardCardByGroup creates buttons only
        // for such groups.
        List<int> cardList = AllRewardCardsByGroup[g];

        for (int i = 0; i < cardList.Count; i++)
        {
            UIComponent_StarCard_L starCard = UIComponent_StarCard_L.CreateComponent(CardContainer);
            starCard.SetNotOwnedStarCard(cardList[i], GDE_StarCardGrade.STAR_GRADE_RARE);

            starCard.gameObject.SetActive(true);

            starCard.gameObject.transform.localScale = Vector3.one * 1.3f;
        }
        // The paging is reset after the cards are replaced, because page indices are later used as
        // indices into this group's list.
        ScrollView.ResetContents();
        CurrentGroup = g;
    }
    private void MakeAllRewardCardByGroup ()
    {
        List<int> cardList = new List<int>();
        // Cards are grouped by the Group field of their DB entry, and each list keeps the ID order
        // from GetAllTutorialBlackCardIDs.
        common.util.singleton<common.GameDB>.instance.GetAllTutorialBlackCardIDs(ref cardList);
        for (int i = 0; i < cardList.Count; i++)
        {

            GDS_ClientDefine.GDS_StarCard starCard = common.util.singleton<common.GameDB>.instance.FindStarCard(cardList[i]);
            if (!AllRewardCardsByGroup.ContainsKey(starCard.Group))
                AllRewardCardsByGroup.Add(starCard.Group, new List<int>());

            AllRewardCardsByGroup[starCard.Group].Add(starCard.ID);
        }

        // Buttons are made in enum order, from the mutant value while the integer value stays
        // below 9, skipping groups with no cards.
        for (GDE_StarGroup i = GDE_StarGroup.STAR_GROUP_MUTANT; (int)i < 9; ++i)
        {
            if (AllRewardCardsByGroup.ContainsKey(i))
                GroupToggle.MakeAllStarGroupButton(i);
        }
    }
    private void UpdatePageButtonState()
    {
        // Next is hidden on the last page and Prev on the first, so with a single page both are
        // hidden. SetActive is called only when the state changes.
        if (ScrollView.CurrentPage == ScrollView.PageCount - 1)
        {
            if (NextButton.gameObject.activeInHierarchy)
                NextButton.gameObject.SetActive(false);
        }
        else
        {
            if (!NextButton.gameObject.activeInHierarchy)
                NextButton.gameObject.SetActive(true);
        }

        if (ScrollView.CurrentPage == 0)
        {
            if (PreButton.gameObject.activeInHierarchy)
                PreButton.gameObject.SetActive(false);
        }
        else
        {
            if (!PreButton.gameObject.activeInHierarchy)
                PreButton.gameObject.SetActive(true);
        }
    }
    public void OnClick_Select ()
    {
        SubWindow_SelectBlackCard.OpenSubWindow();
        SubWindow_SelectBlackCard.SetBlackCard(GetCurrentSelectedBlackCardCardID());
    }

    private int GetCurrentSelectedBlackCardCardID ()
    {

        // For example, if CurrentGroup holds [101, 205, 307] and the view is on page 1, the result
        // is 205.
        return AllRewardCardsByGroup[CurrentGroup][ScrollView.CurrentPage];

    }


}
