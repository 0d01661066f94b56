/// <summary>
/// The emoticons a player can show the table; his own bubble shows the one picked.
/// </summary>
public class UI_Window_Menu_Emoticon : WindowInGame
{
	public UI_Window_Menu_Emoticon() : base(RenneRa.Window.WindowID.MENU_EMOTICON, true)
	{
	}

	public void OnBtnClick_Emoticon(int emoticonID)
	{
		WindowInGameManager.Get().HideWindowInGame(WndID);
		long me = AbstractGlobalInstance<GameManager>.Get().MyID;
		AbstractGlobalInstance<GameUI>.Get().ShowHUD_PlayerBubbleMsg(me, Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("EMOTICON_" + emoticonID));
	}
}
