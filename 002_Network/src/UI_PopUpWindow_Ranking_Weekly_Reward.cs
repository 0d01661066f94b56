/*
 * Fills the weekly ranking reward popup. Init writes the rank and score into linked texts, sets
 * the grade image to no sprite, and lays out the rewards the game data holds for that rank. The
 * reward list button hands off to the lobby UI.
 */
using UnityEngine;


/// <summary>
/// UI타입 : 팝업윈도우 - 주간 랭킹 보상 
/// </summary>
public class UI_PopUpWindow_Ranking_Weekly_Reward : UI_AutoPopupWindow_Base
{
    public UIComponent_RewardGroup rewardGroup; // 보상 그룹

    private UILinker Linker;  //오브젝트들 참조값

    public UI_PopUpWindow_Ranking_Weekly_Reward()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD)
    {
    }
    protected override void InitWindow()
    {
        Linker = this.GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

    #region Public

    /// <summary>
    /// 데이터 셋팅 및 초기화
    /// </summary>
    public void Init(int _rank, long _score)
    {
        Helper_Linker.SetText(Linker, "Weekly_Rank_Text", _rank.ToString());
        Helper_Linker.SetText(Linker, "Weekly_Socre_Title_Text", _score.ToString());
        Helper_Linker.SetSprite(Linker, "Grade_Image", null);

        SetRewardGroup(_rank);
    }

    #endregion

    #region Private

    /// <summary>
    /// 보상 그룹 갱신
    /// </summary>
    private void SetRewardGroup(int _rank)
    {
        if (null != rewardGroup)
        {
            var reward = common.util.singleton<common.GameDB>.instance.GetRankingReward(_rank);  // Rank를 기준으로 보상 데이터 갖고옴
            if (null != reward
                && 0 < reward.Count)
            {
                // Slots are hidden only when rewards exist, so a rank with no reward data leaves
                // the group as it was. Each reward i then fills slot i with its type and value.
                rewardGroup.HideRewardArray();
                for (int i = 0, max = reward.Count; i < max; ++i)
                {
                    rewardGroup.Init(i,
                        (GDE_RewardType)reward[i].RewardType,
                        reward[i].RewardValue);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// 버튼: 보상 목록  
    /// </summary>
    public void OnBtnClick_RewardList()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowRanking_RewardList();
    }
}
