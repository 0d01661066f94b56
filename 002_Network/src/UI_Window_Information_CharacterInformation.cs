/// <summary>
/// A player's profile at the table: name, character, money and assets.
/// </summary>
public class UI_Window_Information_CharacterInformation : UI_Window_Information
{
	public UI_Window_Information_CharacterInformation() : base(RenneRa.Window.WindowID.INFORMATION_CHARACTER_INFORMATION)
	{
		ShowTime = 0f;
	}

	public void SetWindowData(long UserID)
	{
		GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(UserID);
		// An unknown user leaves all texts from the last player shown.
		if (player == null)
			return;
		GDS_ClientDefine.GDS_Character character = common.util.singleton<common.GameDB>.instance.FindCharacter(player.CharacterID);
		Linker.SetText("Name_Text", player.Name);
		// An unknown character shows an empty name instead of a key.
		Linker.SetText("Character_Text", (character == null) ? "" : LK(character.Name));
		Linker.SetMoney("Money_Text", player.Money);
		Linker.SetMoney("TotalMoney_Text", player.TotalMoney);
	}
}
