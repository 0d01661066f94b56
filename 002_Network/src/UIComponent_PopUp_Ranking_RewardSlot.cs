/*
 * Fills one ranking reward row from a list of reward records: a rank label built from the first
 * record, and one reward entry per record in the reward group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UIComponent_PopUp_Ranking_RewardSlot : ScrollListItem
{
	public UIComponent_RewardGroup rewardGroup;

	public void Init(List<GDS_ClientDefine.GDS_RankingReward> _reward_list)
	{
		// A null or empty list returns early and leaves the row's previous contents untouched.
		if(_reward_list == null || _reward_list.Count <= 0) { return; }

		// The rank range is read from the first entry only.
		SetRank(_reward_list[0].MinRank, _reward_list[0].MaxRank);

		if(null != rewardGroup)
		{
			// Hides all reward entries first so that entries beyond this list's count stay hidden.
			rewardGroup.HideRewardArray();

			for(int i = 0, max = _reward_list.Count; i < max; ++i)
			{
				rewardGroup.Init(i, _reward_list[i].RewardType, _reward_list[i].RewardValue);
			}
		}
	}

	void SetRank(int _min_rank, int _max_rank)
	{
		StringBuilder sb = new StringBuilder();

		// Equal bounds such as 1 and 1 give the localized LOBBY_RANKING_RANK string for "1".
		// Bounds 4 and 10 give "4~" followed by the localized string for "10".
		if(_min_rank == _max_rank)
		{
			sb.AppendFormat(Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_RANKING_RANK", _min_rank.ToString()));
		}
		else
		{
			sb.AppendFormat("{0}~{1}", _min_rank, Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_RANKING_RANK", _max_rank.ToString()));
		}

		Helper_Linker.SetText(this, "Ranking_Num_Text", sb.ToString());
	}
}
