/*
 * Tooltip kinds; None is zero and so the default, and Description is one.
 */
namespace DefineTooltip
{
	public enum TooltipType
	{
		None,
		Description
	}
}
