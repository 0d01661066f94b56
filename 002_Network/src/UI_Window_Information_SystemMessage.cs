using common.logic.game;

/// <summary>
/// A line of system news for everyone at the table (a buff, a failed skill, a game event).
/// </summary>
public class UI_Window_Information_SystemMessage : UI_Window_Information
{
	public string Message { get; private set; }

	public UI_Window_Information_SystemMessage() : base(RenneRa.Window.WindowID.INFORMATION_SYSTEM_MESSAGE)
	{
	}

	public void SetMessage(SystemMessageID msgID)
	{
		// The key comes from the enum's name, "SYSTEM_MSG_" plus msgID.
		Show(LK("SYSTEM_MSG_" + msgID));
	}

	public void SetMessage_PlayerBuff(long userID, int buffID, GDE_StarCardGrade starcardGrade)
	{
		GDS_ClientDefine.GDS_PlayerBuff buff = common.util.singleton<common.GameDB>.instance.FindPlayerBuff(buffID);
		GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(userID);
		// An unknown player gives an empty name. An unknown buff shows its raw number, not
		// localized. The grade goes in as its enum name.
		Show(LK("SYSTEM_MSG_PLAYER_BUFF", (player == null) ? "" : player.Name, (buff == null) ? buffID.ToString() : LK(buff.Name), starcardGrade.ToString()));
	}

	public void SetMessage_BlockBuff(string skillName, GDE_StarCardGrade starcardGrade)
	{
		Show(LK("SYSTEM_MSG_BLOCK_BUFF", LK(skillName), starcardGrade.ToString()));
	}

	public void SetMessage_StarCardSkillFailed(string LK_Msg, string LK_SkillName)
	{
		Show(LK(LK_Msg, LK(LK_SkillName)));
	}

	public void SetMessage_SMSkillFailed(string LK_Msg, string LK_SkillName)
	{
		Show(LK(LK_Msg, LK(LK_SkillName)));
	}

	void Show(string msg)
	{
		// Message keeps the last text shown, for callers to read back.
		Message = msg;
		Linker.SetText("Message_Text", msg);
	}
}
