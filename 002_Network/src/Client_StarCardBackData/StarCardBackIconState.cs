/*
 * Display states for a star card back icon; Nomal is zero and the default.
 */
namespace Client_StarCardBackData
{
	public enum StarCardBackIconState
	{
		Nomal,
		Select,
		Lock
	}
}
