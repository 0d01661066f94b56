/*
 * Slot kinds for a collection entry; None is zero, so it is the default value.
 */
namespace Client_CollectionData
{
	public enum CollectionSlotType
	{
		None,
		Main,
		Sub
	}
}
