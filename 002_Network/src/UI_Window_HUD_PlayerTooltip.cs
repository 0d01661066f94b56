using UnityEngine;

using common.logic.game;

/// <summary>
/// A short note by a player's frame about what just happened to him.
/// </summary>
public class UI_Window_HUD_PlayerTooltip : WindowInGame
{
	protected UILinker Linker;

	public UI_Window_HUD_PlayerTooltip() : base(RenneRa.Window.WindowID.HUD_PLAYER_TOOLTIP, false)
	{
	}

	protected override void InitWindow()
	{
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public void ShowPlayerTooltip(long who, SystemMessageID msgID)
	{
		Linker.SetText("Tooltip_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("SYSTEM_MSG_" + msgID));
		Transform pos = AbstractGlobalInstance<GameUI>.Get().GetPlayerStatusPicturePos(who);
		if (pos != null)
			transform.position = pos.position;
	}
}
