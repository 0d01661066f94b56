/*
 * Serializable gacha kinds; None is -1, so default(GachaType) is Gold (zero), not None.
 */
using System;

namespace Client_GachaData
{
	[Serializable]
	public enum GachaType
	{
		None = -1,
		Gold,
		Dia,
		StarCard,
		Character,
		Dice,
		Item
	}
}
