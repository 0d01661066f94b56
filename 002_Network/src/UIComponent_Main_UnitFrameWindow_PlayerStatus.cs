using UnityEngine;

/// <summary>
/// One player's frame: name, cash and total, lit while it is his turn. Money that moves on the
/// board flies to and from the frame's coin mark.
/// </summary>
public class UIComponent_Main_UnitFrameWindow_PlayerStatus : MonoBehaviour
{
	public Transform CoinMark;
	public Transform Picture;

	protected UILinker Linker;
	public GamePlayer Player { get; private set; }
	public bool IsTurn { get; private set; }

	public static UIComponent_Main_UnitFrameWindow_PlayerStatus CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_Main_UnitFrameWindow_PlayerStatus"));
		go.transform.SetParent(parent, false);
		return go.GetComponent<UIComponent_Main_UnitFrameWindow_PlayerStatus>();
	}

	public void SetPlayer(GamePlayer player)
	{
		Player = player;
		// The linker must be set before OnChangeMoney runs, since that method writes through it.
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		Linker.SetText("Name_Text", player.Name);
		// Draws the current money at once, with before and after the same.
		OnChangeMoney(player.Money, player.Money);

		player.SetChangeMoneyCallback(OnChangeMoney);
		// Unsubscribed in OnDestroy. IsTurn stays false until the first turn change.
		AbstractGlobalInstance<GameUI>.Get().TurnPlayerChangedListner += OnTurnPlayerChanged;
		AbstractGlobalInstance<GameUI>.Get().AddPlayerStatusCoinMarkPos(player.UserID, CoinMark);
		AbstractGlobalInstance<GameUI>.Get().AddPlayerStatusPicturePos(player.UserID, Picture);
	}

	void OnChangeMoney(long BeforeMoney, long AfterMoney)
	{
		Linker.SetMoney("Money_Text", AfterMoney);
		Linker.SetMoney("TotalMoney_Text", Player.TotalMoney);
	}

	void OnTurnPlayerChanged(long TurnPlayerID)
	{
		IsTurn = TurnPlayerID == Player.UserID;
		Linker.SetActiveLinkedGO("Turn_Glow", IsTurn);
	}

	void OnDestroy()
	{
		// GameUI may already be gone when the frame is destroyed.
		if (AbstractGlobalInstance<GameUI>.Get() != null)
			AbstractGlobalInstance<GameUI>.Get().TurnPlayerChangedListner -= OnTurnPlayerChanged;
	}

	public void OnBtnClick_Picture()
	{
		AbstractGlobalInstance<GameUI>.Get().InformationUI_ShowCharacterInformation(Player.UserID);
	}
}
