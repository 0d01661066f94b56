using UnityEngine.UI;
using RenneRa.Window;

/// <summary>
/// After the free poly recharge: the poly now held.
/// </summary>
public class UI_Window_RelatedWorldTour_FreeMoneyCharge : UI_Window_RelatedWorldTour
{
	public Text polyText = null;

	public UI_Window_RelatedWorldTour_FreeMoneyCharge() : base(WindowID.RELATED_WORLDTOUR_FREE_MONEY_CHARGE) {}

	public override void ShowWindow(bool isAnimation)
	{
		if (null != polyText)
			polyText.text = UIUtility.Util_MakeMoneyString_InsertComma(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountPoly());
		base.ShowWindow(isAnimation);
	}
}
