using System.Collections.Generic;

/// <summary>
/// The players' frames around the board, one for each seat.
/// </summary>
public class UI_Window_Main_UnitFrame : WindowInGame
{
	/// <summary>
	/// There is one frame per board position.
	/// </summary>
	Dictionary<GameDefine.BoardPosition, UIComponent_Main_UnitFrameWindow_PlayerStatus> PlayerStatus = new Dictionary<GameDefine.BoardPosition, UIComponent_Main_UnitFrameWindow_PlayerStatus>();

	public UI_Window_Main_UnitFrame() : base(RenneRa.Window.WindowID.MAIN_WINDOW_UNIT_FRAME, false)
	{
	}

	public void Initialize()
	{
		foreach (GamePlayer player in AbstractGlobalInstance<GamePlayerManager>.Get().GetAllPlayers())
		{
			// Initialize can run again; it only adds frames for seats not yet seen. A seat already
			// framed keeps the player it was first given.
			if (PlayerStatus.ContainsKey(player.BoardPos))
				continue;
			UIComponent_Main_UnitFrameWindow_PlayerStatus status = UIComponent_Main_UnitFrameWindow_PlayerStatus.CreateComponent(transform);
			status.SetPlayer(player);
			PlayerStatus.Add(player.BoardPos, status);
		}
	}

	public UIComponent_Main_UnitFrameWindow_PlayerStatus GetPlayerStatusUI(GameDefine.BoardPosition BoardPos)
	{
		UIComponent_Main_UnitFrameWindow_PlayerStatus status;
		// The result is null for a seat with no frame.
		return PlayerStatus.TryGetValue(BoardPos, out status) ? status : null;
	}
}
