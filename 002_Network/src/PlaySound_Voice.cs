using Singleton.Component;

/// <summary>
/// Plays the announcer's system voices, named after their type; a dice voice with the dice's
/// prefix is that dice's own recording.
/// </summary>
public class PlaySound_Voice
{
	public enum VoiceType
	{
		NONE = 0,
		GAME_END_WIN,
		GAME_END_LOSE,
		INGAME_MY_TURN,
		INGAME_STARTPOS_MY_TURN,
		LOBBY_CLEANUP_ITEMS,
		LOBBY_START_WORLDTOUR,
		LOBBY_YOU_ARE_INVITED_TO_PARTY,
		SYSTEM_AIRPLANE_CHOOSE_A_PLACE_TO_FLY,
		SYSTEM_AWARD_CHOOSE_A_CONCERT_TO_HOLD_THE_AWARDS_CEREMONY_AT,
		SYSTEM_CONCERT_CHOOSE_THE_CONCERT_TO_UPGRADE,
		SYSTEM_DONATION_FAILED,
		SYSTEM_DOONATION_WAVE,
		SYSTEM_EXCHANGE_CHOOSE_A_CONCERT,
		SYSTEM_FUND_CHANCE,
		SYSTEM_FUND_DONATE_TO_INTERNATIONAL_FUNDS,
		SYSTEM_FUND_DONATIONS_WERE_WAIVED,
		SYSTEM_MINIGAME_CHOOSE,
		SYSTEM_SKILL_CHOOSE_BLOCK,
		SYSTEM_SKILL_CHOOSE_TARGET,
		SYSTEM_SMCARD_GET_CEO,
		SYSTEM_SMCARD_GET_LUCKEY,
		SYSTEM_SMCARD_GET_UNLUCKEY,
		SYSTEM_SMCARD_USE,
		SYSTEM_STARTPOS_DONATION_FAILED,
		SYSTEM_STARTPOS_DOONATION_WAVE,
		SYSTEM_STARTPOS_GET_INCENTIVE,
		SYSTEM_STUDIO_CHOOSE_HOWTO_ESCAPE,
		SYSTEM_TRANSFER_CHOOSE_A_CONCERT,
	}

	public static ulong Play_SystemVoice(VoiceType type)
	{
		if (VoiceType.NONE == type)
			return 0uL;

		return SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_CHARACTER, type.ToString(), false);
	}

	/// <summary>
	/// Without a prefix the system voice plays.
	/// </summary>
	public static ulong Play_DiceVoice(VoiceType type, string dice_prefix)
	{
		if (VoiceType.NONE == type || string.IsNullOrEmpty(dice_prefix))
			return Play_SystemVoice(type);

		return SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_DICE, dice_prefix + "_" + type, false);
	}
}
