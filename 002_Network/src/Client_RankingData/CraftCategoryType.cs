/*
 * Craft ranking categories, with Break as the zero and default value.
 */
namespace Client_RankingData
{
	public enum CraftCategoryType
	{
		Break,
		StarCard,
		Item
	}
}
