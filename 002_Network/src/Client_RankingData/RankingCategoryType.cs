/*
 * Ranking scopes across three groups; All is zero and so the default value.
 */
namespace Client_RankingData
{
	public enum RankingCategoryType
	{
		All,
		Club,
		Friend
	}
}
