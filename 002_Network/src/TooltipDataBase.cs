using UnityEngine;
using DefineTooltip;

/// <summary>
/// What a tooltip target shows; its kind picks the tooltip view.
/// </summary>
public abstract class TooltipDataBase : MonoBehaviour
{
	public TooltipType tooltipType { get; private set; }

	protected TooltipDataBase(TooltipType _type)
	{
		tooltipType = _type;
	}
}
