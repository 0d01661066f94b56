/*
 * Translates UI sound categories into named sound resources and plays or stops them through the
 * SoundMgr singleton. The static constructor builds one lookup table from enum value to resource
 * name before any member is used. Play resolves a type through that table and hands the name to
 * SoundMgr with the SOUND_UI resource type. Play returns the instance id from SoundMgr, or 0 when
 * nothing was started. A caller keeps that id, for example for a looping sound, and later passes
 * it to Stop, which ignores 0.
 */
using System.Collections.Generic;

public class PlaySound_UI
{
	/// <summary>
	/// Members without an explicit value number on from the previous one: NONE is 0,
	/// BUTTON_CLICK_DEFAULT through BUTTON_INGAME_ACTIVE_SKILL are 1 to 5, and the block after
	/// HARD_CODED_SOUND continues from 1000. Lookups use these numeric values, so aliases share
	/// entries.
	/// </summary>
	public enum UISoundType
	{
		/// <summary>
		/// NONE has no table entry, so Play(NONE) returns 0 and nothing reaches SoundMgr.
		/// </summary>
		NONE,
		BUTTON_CLICK_DEFAULT,
		BUTTON_GAMESTART,
		BUTTON_MATCH,
		BUTTON_INGAME_MINIGAME,
		BUTTON_INGAME_ACTIVE_SKILL,
		/// <summary>
		/// Numbering restarts here, so TAB_CLICK_DEFAULT is 1001 and SLIDE_STARCARD is 1002.
		/// HARD_CODED_SOUND itself has no table entry, so Play returns 0 for it.
		/// </summary>
		HARD_CODED_SOUND = 1000,
		TAB_CLICK_DEFAULT,
		SLIDE_STARCARD,
		DEFAULT_POPUP_OPEN,
		DEFAULT_POPUP_CLOSE,
		LOBBY_STARCARD_INFO_OPEN,
		LOBBY_STARCARD_INFO_CLOSE,
		LOBBY_DECK_SLOT_SET,
		LOBBY_GIFT_BOX_OPEN,
		LOBBY_GOLD_PAY,
		LOBBY_CLEAR_ATTENDENCE,
		LOBBY_FREE_POLY,
		LOBBY_GACHA_OPENBOX_CARD,
		LOBBY_GACHA_OPENBOX_STARCARD,
		LOBBY_GACHA_OPENBOX_STARCARD_LOOP,
		LOBBY_GACHA_OPENBOX_ROYAL_STARCARD,
		LOBBY_GACHA_OPENBOX_ROYAL_STARCARD_LOOP,
		LOBBY_GACHA_OPENBOX_GOLD,
		LOBBY_GACHA_OPENBOX_GOLD_LOOP,
		LOBBY_GACHA_OPENBOX_ITEM,
		LOBBY_GACHA_OPENBOX_ITEM_LOOP,
		LOBBY_GACHA_OPENBOX_CHARACTER,
		LOBBY_GACHA_OPENBOX_DIA,
		LOBBY_GACHA_OPENBOX_DICE,
		LOBBY_CARD_PROMOTION,
		LOBBY_CARD_UPGRADE,
		LOBBY_DICE_UPGRADE,
		LOBBY_ITEM_UPGRADE,
		LOBBY_DIAS_GAIN,
		LOBBY_GOLDS_GAIN,
		LOBBY_GOLD_GAIN,
		LOBBY_DIA_GAIN,
		LOBBY_POLY_GAIN,
		INGAME_WINDOW_OPEN_HOST_CONCERTHALL,
		INGAME_WINDOW_OPEN_NOTIFY_GAMEOVER,
		INGAME_WINDOW_OPEN_MYCARD,
		INGAME_WINDOW_CLOSE_MYCARD,
		INGAME_BLOCK_TOUCH,
		/// <summary>
		/// Neither skill-mark value has a table entry, so Play returns 0 for both.
		/// </summary>
		INGAME_SKILL_MARK_BLOCK,
		INGAME_SKILL_MARK_PLAYER,
		INGAME_DICE_GAUGE,
		INGAME_MONEY_IN,
		INGAME_MONEY_OUT,
		INGAME_SMCARD_GET,
		INGAME_SMCARD_USE,
		INGAME_OPT_WINDOW_STARCARD_NORMAL,
		INGAME_OPT_WINDOW_STARCARD_BLACK,
		INGAME_MYTURN,
		INGAME_TAX_FREE_OPEN,
		INGAME_TAX_FREE_SUCCESS,
		INGAME_TAX_FREE_FAILED,
		INGAME_BANKRUPTCY,
		INGAME_GAME_RESULT_WIN,
		INGAME_GAME_RESULT_LOSE,
		INGAME_GAME_RESULT_WINLIST,
		INGAME_GAME_RESULT_EXP_UP,
		INGAME_GAME_RESULT_LEVEL_UP,
		INGAME_GAMESTEP_SHOW_ALL_PLAYER,
		INGAME_GAMESTEP_SELECT_ORDER_CARD_START,
		INGAME_GAMESTEP_SELECT_ORDER_CARD_RESULT,
		INGAME_REAYDGAME_2P,
		INGAME_REAYDGAME_3P,
		INGAME_REAYDGAME_4P,
		INGAME_MONOPOLY_VICTORY,
		INGAME_ITEM_SKILL_ACTIVATION,
		/// <summary>
		/// These aliases have the same values as INGAME_GAME_RESULT_WIN and
		/// INGAME_GAME_RESULT_LOSE. Play(LM_APPEAR_WIN) therefore finds "UI_Effect_GameResult_Win".
		/// Adding a separate table entry for an alias would be a duplicate key.
		/// </summary>
		LM_APPEAR_WIN = INGAME_GAME_RESULT_WIN, LM_APPEAR_LOSE = INGAME_GAME_RESULT_LOSE,
	}

	/// <summary>
	/// Filled once by the static constructor. The shown code only reads it afterwards, in Play.
	/// </summary>
	private static Dictionary<UISoundType, string> UISoundDefs;

	/// <summary>
	/// The runtime runs this once, before the first call to Play or Stop. Dictionary.Add throws on
	/// a duplicate key. Here that would surface as a TypeInitializationException and leave the
	/// whole class unusable, so each enum value may be added only once. The order of the Add calls
	/// does not affect lookups.
	/// </summary>
	static PlaySound_UI()
	{
		Dictionary<UISoundType, string> dictionary = new Dictionary<UISoundType, string>();
		dictionary.Add(UISoundType.BUTTON_CLICK_DEFAULT, "UI_Button_Common");
		dictionary.Add(UISoundType.BUTTON_GAMESTART, "UI_Button_GameStart");
		dictionary.Add(UISoundType.BUTTON_MATCH, "UI_Button_MatchingType");
		dictionary.Add(UISoundType.BUTTON_INGAME_MINIGAME, "UI_Button_MiniGame_Select");
		dictionary.Add(UISoundType.BUTTON_INGAME_ACTIVE_SKILL, "UI_Button_ActivateSkill");
		dictionary.Add(UISoundType.TAB_CLICK_DEFAULT, "UI_POPUP_Common_Tab");
		dictionary.Add(UISoundType.DEFAULT_POPUP_OPEN, "UI_POPUP_Common_Open");
		dictionary.Add(UISoundType.DEFAULT_POPUP_CLOSE, "UI_POPUP_Common_Close");
		dictionary.Add(UISoundType.LOBBY_STARCARD_INFO_OPEN, "UI_Card_Info_Open");
		dictionary.Add(UISoundType.LOBBY_STARCARD_INFO_CLOSE, "UI_Card_Info_Close");
		dictionary.Add(UISoundType.LOBBY_GIFT_BOX_OPEN, "UI_GiftBox_Open");
		dictionary.Add(UISoundType.LOBBY_GOLD_PAY, "Reward_Gold_Pay");
		dictionary.Add(UISoundType.LOBBY_DECK_SLOT_SET, "UI_Card_Equip");
		dictionary.Add(UISoundType.SLIDE_STARCARD, "UI_Card_Select_Slide");
		dictionary.Add(UISoundType.LOBBY_CLEAR_ATTENDENCE, "UI_Clear_Attendence");
		dictionary.Add(UISoundType.LOBBY_FREE_POLY, "UI_Effect_Poly_FreeCharg");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_CARD, "UI_Effect_Gacha_OpenBox_Card");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_STARCARD, "UI_Effect_Gacha_OpenBox_StarCard");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_STARCARD_LOOP, "UI_Effect_Gacha_OpenBox_StarCard_Loop");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_ROYAL_STARCARD, "UI_Effect_Gacha_OpenBox_Royal_StarCard");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_ROYAL_STARCARD_LOOP, "UI_Effect_Gacha_OpenBox_Royal_StarCard_Loop");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_GOLD, "UI_Effect_Gacha_OpenBox_Gold");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_GOLD_LOOP, "UI_Effect_Gacha_OpenBox_Gold_Loop");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_ITEM, "UI_Effect_Gacha_OpenBox_Item");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_ITEM_LOOP, "UI_Effect_Gacha_OpenBox_Item_Loop");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_CHARACTER, "UI_Effect_Gacha_OpenBox_Character");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_DIA, "UI_Effect_Gacha_OpenBox_Dia");
		dictionary.Add(UISoundType.LOBBY_GACHA_OPENBOX_DICE, "UI_Effect_Gacha_OpenBox_Dice");
		dictionary.Add(UISoundType.LOBBY_CARD_PROMOTION, "UI_Effect_Card_Promotion");
		dictionary.Add(UISoundType.LOBBY_CARD_UPGRADE, "UI_Effect_Card_Upgrade");
		dictionary.Add(UISoundType.LOBBY_DICE_UPGRADE, "UI_Effect_Dice_Upgrade");
		dictionary.Add(UISoundType.LOBBY_ITEM_UPGRADE, "UI_Effect_Item_Upgrade");
		dictionary.Add(UISoundType.LOBBY_DIAS_GAIN, "Reward_Dias_Gain");
		dictionary.Add(UISoundType.LOBBY_GOLDS_GAIN, "Reward_Golds_Gain");
		dictionary.Add(UISoundType.LOBBY_GOLD_GAIN, "Reward_Gold_Gain");
		dictionary.Add(UISoundType.LOBBY_DIA_GAIN, "Reward_Dia_Gain");
		dictionary.Add(UISoundType.LOBBY_POLY_GAIN, "Reward_Poly_Gain");
		dictionary.Add(UISoundType.INGAME_WINDOW_OPEN_HOST_CONCERTHALL, "UI_POPUP_Concert_Host");
		dictionary.Add(UISoundType.INGAME_WINDOW_OPEN_NOTIFY_GAMEOVER, "UI_POPUP_Notice_GameOver");
		dictionary.Add(UISoundType.INGAME_WINDOW_OPEN_MYCARD, "UI_POPUP_MyCard_Open");
		dictionary.Add(UISoundType.INGAME_WINDOW_CLOSE_MYCARD, "UI_POPUP_MyCard_Close");
		dictionary.Add(UISoundType.INGAME_BLOCK_TOUCH, "UI_Button_Block");
		dictionary.Add(UISoundType.INGAME_DICE_GAUGE, "UI_Button_Dice_Gauge");
		dictionary.Add(UISoundType.INGAME_MONEY_IN, "UI_Effect_Money_Paper_In");
		dictionary.Add(UISoundType.INGAME_MONEY_OUT, "UI_Effect_Money_Paper_out");
		dictionary.Add(UISoundType.INGAME_SMCARD_GET, "UI_Effect_SMCard_Get");
		dictionary.Add(UISoundType.INGAME_SMCARD_USE, "UI_Effect_SMCard_Active");
		dictionary.Add(UISoundType.INGAME_OPT_WINDOW_STARCARD_NORMAL, "UI_Effect_StarCard_Active_Normal");
		dictionary.Add(UISoundType.INGAME_OPT_WINDOW_STARCARD_BLACK, "UI_Effect_StarCard_Active_Black");
		dictionary.Add(UISoundType.INGAME_MYTURN, "UI_Effect_MyTurn");
		dictionary.Add(UISoundType.INGAME_TAX_FREE_OPEN, "UI_Effect_TaxFree_Title");
		dictionary.Add(UISoundType.INGAME_TAX_FREE_SUCCESS, "UI_Effect_TaxFree_Success");
		dictionary.Add(UISoundType.INGAME_TAX_FREE_FAILED, "UI_Effect_TaxFree_Failed");
		dictionary.Add(UISoundType.INGAME_BANKRUPTCY, "UI_UnitFrame_Bankruptcy");
		dictionary.Add(UISoundType.INGAME_GAME_RESULT_WIN, "UI_Effect_GameResult_Win");
		dictionary.Add(UISoundType.INGAME_GAME_RESULT_LOSE, "UI_Effect_GameResult_Lose");
		dictionary.Add(UISoundType.INGAME_GAME_RESULT_WINLIST, "UI_Effect_GameResult_Detail");
		dictionary.Add(UISoundType.INGAME_GAME_RESULT_EXP_UP, "UI_Effect_GameResult_CharExpup");
		dictionary.Add(UISoundType.INGAME_GAME_RESULT_LEVEL_UP, "UI_Effect_GameResult_CharLevelUp");
		dictionary.Add(UISoundType.INGAME_GAMESTEP_SHOW_ALL_PLAYER, "UI_Effect_ReadyGame");
		dictionary.Add(UISoundType.INGAME_GAMESTEP_SELECT_ORDER_CARD_START, "UI_Effect_SelectOrderCard_Start");
		dictionary.Add(UISoundType.INGAME_GAMESTEP_SELECT_ORDER_CARD_RESULT, "UI_Effect_SelectOrderCard_Result");
		dictionary.Add(UISoundType.INGAME_REAYDGAME_2P, "UI_Effect_ReadyGame_2P");
		dictionary.Add(UISoundType.INGAME_REAYDGAME_3P, "UI_Effect_ReadyGame_3P");
		dictionary.Add(UISoundType.INGAME_REAYDGAME_4P, "UI_Effect_ReadyGame_4P");
		dictionary.Add(UISoundType.INGAME_MONOPOLY_VICTORY, "UI_Effect_VictoryTerms_Clear");
		dictionary.Add(UISoundType.INGAME_ITEM_SKILL_ACTIVATION, "UI_POPUP_ItemTrigger");
		// The field is set only after every entry has been added.
		UISoundDefs = dictionary;
	}

	/// <summary>
	/// Looks up the resource name for type. If one exists, it forwards the name, ResType.SOUND_UI
	/// and bLoop to SoundMgr.PlaySound and returns that call's id. For example,
	/// Play(LOBBY_GACHA_OPENBOX_GOLD_LOOP, true) requests "UI_Effect_Gacha_OpenBox_Gold_Loop" as a
	/// looping sound. An unmapped type returns 0 without calling SoundMgr.
	/// </summary>
	public static ulong Play(UISoundType type, bool bLoop = false)
	{
		if (UISoundDefs.ContainsKey(type))
		{
			string text = UISoundDefs[type];
			return Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_UI, text, bLoop);
		}
		// 0 marks "no sound started". Stop checks for this same value.
		return 0uL;
	}

	/// <summary>
	/// Stops a sound started by Play, using the id that Play returned. An id of 0, such as the
	/// result of Play with an unmapped type, is skipped, so callers can pass Play's result straight
	/// through.
	/// </summary>
	public static void Stop(ulong snd_inst_id)
	{
		if (snd_inst_id != 0)
		{
			// The id goes unchanged to SoundMgr.StopEffectSound, along with a fixed false second
			// argument.
			Singleton.Component.SingletonComponent<SoundMgr>.Instance.StopEffectSound(snd_inst_id, false);
		}
	}
}
