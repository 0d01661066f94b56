using DefineTooltip;

/// <summary>
/// A description tooltip's text: a localization key and its arguments.
/// </summary>
public class UIComponent_TooltipData_Desc : TooltipDataBase
{
	public string kDesc;

	public string[] paramArray;

	public UIComponent_TooltipData_Desc() : base(TooltipType.Description)
	{
	}

	public void SetData(string _key, params string[] _params)
	{
		kDesc = _key;
		paramArray = _params;
	}
}
