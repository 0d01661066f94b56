/*
 * Builds a list of ranking reward tiers from the game database, with no repeated MinRank values,
 * and feeds it to a recycling scroll view. ShowWindow fills _minRanking, keeping the first reward
 * seen for each MinRank, and hooks up the slot callback. Init then asks the scroll for that many
 * rows, and each visible row looks its reward up again by MinRank. HideWindow empties both the
 * scroll and the list, so Init must follow a ShowWindow to get any rows.
 */
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine;

public class UI_PopUpWindow_Ranking_Weekly_RewardList : UI_PopUpWindow_Base
{
    public UI_ScrollContent_Ranking_RewardList scrollContent = null;

    private UILinker Linker;

    public UI_PopUpWindow_Ranking_Weekly_RewardList()
        : base(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD_LIST, true)
    { }

    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);

        InItData();

        if (null != scrollContent)
        {
            scrollContent.eventUpdateItem = OnScrollUpdateListItem;
        }
    }

    public override void HideWindow(bool isAnimation)
    {
        if (null != scrollContent)
        {
            scrollContent.Clear();
        }
        
        ClearMinRanking();

        base.HideWindow(isAnimation);
    }

    public void Init()
    {
        if (null != scrollContent)
        {
            // The row count is the number of distinct MinRank tiers; rewards with MinRank 1, 1 and
            // 5 give 2.
            int minRankingCount                            = null != _minRanking ? _minRanking.Count : 0;

            scrollContent.TryListUpdate(minRankingCount, false);
        }
    }

    private void OnScrollUpdateListItem(int _index, UIComponent_PopUp_Ranking_RewardSlot _slot)
    {
        if (null != _minRanking && _index < _minRanking.Count)
        {
            // The slot gets the database entry for the tier's MinRank rather than the stored
            // object; an index past the list leaves the slot untouched.
            _slot.Init(common.util.singleton<common.GameDB>.instance.GetRankingReward(_minRanking[_index].MinRank));
        }
    }

    /// <summary>
    /// Holds one reward per distinct MinRank, in the order the database enumerates them.
    /// </summary>
    private List<GDS_ClientDefine.GDS_RankingReward> _minRanking = new List<GDS_ClientDefine.GDS_RankingReward>();

    private void InItData()
    {
        ClearMinRanking();

        var dataList                    = common.util.singleton<common.GameDB>.instance.DB_RankingReward.DataList;

        var dataListCor                 = dataList.GetEnumerator();

        while (dataListCor.MoveNext())
        {
            AddMinRanking(dataListCor.Current.Value);
        }
    }

    private void AddMinRanking(GDS_ClientDefine.GDS_RankingReward _reward)
    {
        if (0 < _minRanking.Count)
        {
            // A later entry whose MinRank is already listed is dropped, so the first one
            // enumerated wins.
            GDS_ClientDefine.GDS_RankingReward findReword = _minRanking.Find(data => data.MinRank == _reward.MinRank);

            if (null == findReword)
            {
                _minRanking.Add(_reward);
            }
        }
        else
        {
            _minRanking.Add(_reward);
        }
    }

    private void ClearMinRanking()
    {
        if (null != _minRanking && 0 < _minRanking.Count)
        {
            _minRanking.Clear();
        }
    }
}
