/*
 * Chooses which ranking week applies; ThisWeek is zero and so the default.
 */
namespace Client_RankingData
{
	public enum RankingWeekType
	{
		ThisWeek,
		LastWeek
	}
}
