using UnityEngine;

using common.logic.game;

/// <summary>
/// A speech bubble over a player's frame: what he is deciding, or his emoticon.
/// </summary>
public class UI_Window_HUD_PlayerBubbleMsg : WindowInGame
{
	protected UILinker Linker;

	public long Who { get; private set; }
	public string Message { get; private set; }

	public UI_Window_HUD_PlayerBubbleMsg() : base(RenneRa.Window.WindowID.HUD_PLAYER_BUBBLE_MSG, false)
	{
	}

	protected override void InitWindow()
	{
		// The Linker is set up here. ShowPlayerBubbleMsg before InitWindow would hit a null
		// Linker.
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public void ShowPlayerBubbleMsg(long Who, PlayerActionID ActID)
	{
		// The key is built from the enum's name, for example "INGAME_BUBBLE_" followed by the
		// ActID name.
		ShowPlayerBubbleMsg(Who, Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("INGAME_BUBBLE_" + ActID));
	}

	public void ShowPlayerBubbleMsg(long Who, string msg)
	{
		this.Who = Who;
		Message = msg;
		Linker.SetText("Bubble_Text", msg);
		Transform pos = AbstractGlobalInstance<GameUI>.Get().GetPlayerStatusPicturePos(Who);
		// With no picture position, the bubble stays where it was last placed.
		if (pos != null)
			transform.position = pos.position;
	}

	public void HidePlayerBubbleMsg()
	{
		// A null Message marks that no bubble is up.
		Message = null;
		AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);
	}
}
