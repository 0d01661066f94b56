using System.Collections.Generic;
using common.dto;

/// <summary>
/// A ranking list that can show this week's or last week's ranking.
/// </summary>
public class RelatedWorldTour_Ranking_WeekGroup : RelatedWorldTour_Ranking_Group
{
	public void OnClickWeek(int _week_index)
	{
		bool thisWeek = Client_RankingData.RankingWeekType.ThisWeek == (Client_RankingData.RankingWeekType)_week_index;
		List<ranking_user> list = (Client_RankingData.RankingCategoryType.Club == CategoryType)
			? LobbyManager.Get().LobbyStatus.GetRanking_ClubList(thisWeek)
			: LobbyManager.Get().LobbyStatus.GetRanking_AllList(thisWeek);
		SetRankingList(CategoryType, list);
		Init();
	}
}
