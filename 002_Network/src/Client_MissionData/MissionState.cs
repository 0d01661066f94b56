/*
 * Mission states; Complete is zero, so an unset value reads as Complete, not None.
 */
namespace Client_MissionData
{
	public enum MissionState
	{
		Complete,
		Progressing,
		None,
		Reward
	}
}
