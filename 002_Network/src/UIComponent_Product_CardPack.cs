using RenneRa.Window;
using UnityEngine;

/// <summary>
/// A card pack's tile in the store's gacha group: shown as a currency tile, tapped it opens the card pack's buy window.
/// </summary>
public class UIComponent_Product_CardPack : UIComponent_Product_Currency
{
	public new void OnBtnClick_Purchase()
	{
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOpenBuyWindow())
			return;
		var window = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK) as UI_PopUpWindow_Store_BuyCardPack;
		if (null != window && false == window.IsShown)
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(window.WndID, true);
			window.Init(ProductID);
		}
	}

	public static new UIComponent_Product_CardPack CreateComponent(Transform parent)
	{
		return UIUtility.Attach<UIComponent_Product_CardPack>(UIUtility.CreateComponent_OutGame("UIComponent_Product_CardPack"), parent, false);
	}
}
