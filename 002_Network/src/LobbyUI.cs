using System;
using System.Collections.Generic;
using common.dto.web;
using RenneRa.Window;
using Singleton.Data;
using UnityEngine;

/// <summary>
/// The lobby's UI entry points: the first window (login), the main window after login, the auto
/// popups, the message box, and one Show/Hide call per lobby window, which hands the window its
/// data and shows it through the window manager.
/// </summary>
public class LobbyUI : AbstractGlobalInstance<LobbyUI>
{
	public enum ButtonState
	{
		NONE,
		ONE_BTN_CONFIRM,
		ONE_BTN_PURCHASE,
		ONE_BTN_PRESENT,
		TWO_BTN_CONFIRM_AND_CANCEL,
		TWO_BTN_CONFIRM_AND_PURCHASE,
		TWO_BTN_CONFIRM_AND_PURCHASE_COST,
		TWO_BTN_CANCEL_AND_SELL_COST,
		TWO_BTN_CANCEL_AND_CLEAR_COST,
	}

	public UI_Window_Main_Controller _Controller;

	/// <summary>
	/// Auto popups asked for before the lobby is entered wait here; from the entry on, the first is
	/// showing and each takes itself off when it hides.
	/// </summary>
	private readonly List<WindowID> _autoPopupList = new List<WindowID>();
	private bool _isAutoPopupOpen = false;

	private static WindowOutGameManager Manager
	{
		get { return AbstractGlobalInstance<WindowOutGameManager>.Get(); }
	}

	private static T Window<T>(WindowID _id) where T : WindowBase
	{
		return Manager.GetWindow(_id) as T;
	}

	private void Show(WindowID _id)
	{
		if (false == _isAutoPopupOpen && Manager.GetWindow(_id) is UI_AutoPopupWindow_Base)
		{
			if (false == _autoPopupList.Contains(_id))
				_autoPopupList.Add(_id);
			return;
		}
		Manager.ShowWindowLobby(_id, true);
	}

	private void Hide(WindowID _id)
	{
		Manager.HideWindowLobby(_id, true);
	}

	public static void CreateInstance()
	{
		if (null == Get())
		{
			GameObject go = new GameObject("_LOBBY_UI");
			go.transform.position = Vector3.zero;
			go.AddComponent<LobbyUI>();
		}
	}

	#region Main
	/// <summary>
	/// The lobby opens on the login window; the main window waits for the login.
	/// </summary>
	public void InitializeLobbyUI()
	{
		// The store's data reaches the main window's asset marks from the login's shop list on.
		_Controller = Window<UI_Window_Main_Controller>(WindowID.MAIN_WINDOW_CONTROLLER);
		UI_Window_Main_Login login = Window<UI_Window_Main_Login>(WindowID.MAIN_WINDOW_LOGIN);
		login.SetWindowData();
		Show(WindowID.MAIN_WINDOW_LOGIN);
		Debug.Log("LobbyUI::InitializeLobbyUI() login window shown.");
	}

	public void InitMainWindow()
	{
		_Controller = Window<UI_Window_Main_Controller>(WindowID.MAIN_WINDOW_CONTROLLER);
		Show(WindowID.MAIN_WINDOW_CONTROLLER);

		// What the login left waiting opens once the lobby is entered: the day's attendance (the
		// window takes itself off the auto popups when it hides) and last week's ranking reward.
		ClientLobbyStatus status = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		if (status.isAttendReward)
		{
			Window<UI_Window_RelatedWorldTour_Attendance>(WindowID.RELATED_WORLDTOUR_ATTENDANCE).Init(true);
			_autoPopupList.Add(WindowID.RELATED_WORLDTOUR_ATTENDANCE);
		}
		if (status.rankingRewardFlag)
			status.TryRanking_Rewad();
	}

	public void MainUI_ShowCreateNickName()
	{
		Show(WindowID.MAIN_WINDOW_CREATE_NICKNAME);
	}

	public void OpenAutoPopupList()
	{
		_isAutoPopupOpen = true;
		if (0 < _autoPopupList.Count)
			Manager.ShowWindowLobby(_autoPopupList[0], true);
	}

	/// <summary>
	/// Taking off the popup that is showing opens the next one.
	/// </summary>
	public void RemoveAutoPopup(WindowID _id)
	{
		bool wasFirst = 0 < _autoPopupList.Count && _autoPopupList[0] == _id;
		_autoPopupList.Remove(_id);

		if (wasFirst && 0 < _autoPopupList.Count)
			Manager.ShowWindowLobby(_autoPopupList[0], true);
	}
	#endregion

	#region Message box
	/// <summary>
	/// _texts are the title key and the description: a key when _is_localize, else the text itself.
	/// </summary>
	public void CreatePopUpWindow_Default(Action<ButtonID> _callback, ButtonState _state, bool _is_localize, params string[] _texts)
	{
		UI_Window_PopUp_MessageBox box = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);
		string desc = 1 < _texts.Length ? _texts[1] : string.Empty;

		box.SetPopUpID(PopUpID.DEFAULT);
		box.SetMessageEvent(_callback);
		box.SetTitle(0 < _texts.Length ? _texts[0] : string.Empty);
		box.SetButtonState(_state);
		if (_is_localize)
			box.SetData_Bagic_Localize(desc);
		else
			box.SetData_Bagic(desc);

		Show(WindowID.POPUP_WINDOW_MESSAGEBOX);
	}

	/// <summary>
	/// A box whose texts are those of its popup id ("POPUP_{id}" and "POPUP_{id}_DESC"). _args are
	/// the subject (item UID, reward type, star card, skill or product id), up to two values for the
	/// description (INVALID_VALUE_LONG leaves one out), and the cost of the cost buttons.
	/// </summary>
	public void CreateMessageBox(PopUpID _id, ButtonState _state = ButtonState.ONE_BTN_CONFIRM, Action<ButtonID> _callback = null, params object[] _args)
	{
		UI_Window_PopUp_MessageBox box = Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX);
		long subject = Arg(_args, 0);
		List<string> values = new List<string>();
		for (int i = 1; i < 3 && i < _args.Length; ++i)
		{
			if (DataDefine.INVALID_VALUE_LONG != Arg(_args, i))
				values.Add(Convert.ToString(_args[i]));
		}
		string desc = SingletonData<Localization>.Instance.GetLocalizeStr(string.Format("POPUP_{0}_DESC", _id), values.ToArray());

		box.SetPopUpID(_id);
		box.SetMessageEvent(_callback);
		box.SetTitle(string.Format("POPUP_{0}", _id));
		box.SetButtonState(_state, Arg(_args, 3));

		switch (_id)
		{
			case PopUpID.ASK_SELL_ITEM:
			case PopUpID.ASK_EQUIP_ITEM:
			case PopUpID.ASK_UNEQUIP_ITEM:
			case PopUpID.NOT_UPGRADE_ITEM_MAX_LEVEL:
			case PopUpID.NOT_EQUIP_ITEM_SLOT_IS_FULL:
			case PopUpID.MAKE_ITEM_COMPLETE:
				box.SetData_Item(subject, desc);
				break;
			case PopUpID.ATTENDANCE_ITEM_REWARD:
			case PopUpID.TUTORIAL_REWARD:
			case PopUpID.MAKE_STAR_DUST_COMPLETE:
				box.SetData_Reward((GDE_RewardType)subject, desc, (int)Arg(_args, 1));
				break;
			case PopUpID.MAKE_STAR_CARD_COMPLETE:
				box.SetData_ProductStarCard((int)subject, desc, (int)Arg(_args, 1));
				break;
			case PopUpID.ADS_BOUNS_BOX:
				box.SetData_ADSBonusBox();
				break;
			case PopUpID.CAN_NOT_OVERLAP_SKILL:
				box.SetData_SkillOverlap((int)subject, (GDE_StarCardGrade)Arg(_args, 1));
				break;
			case PopUpID.ASK_PRODUCT_CURRENCY_PURCHASE:
				box.SetData_ProductCurrency((int)subject);
				break;
			default:
				box.SetData_Bagic(desc);
				break;
		}

		Show(WindowID.POPUP_WINDOW_MESSAGEBOX);
	}

	private static long Arg(object[] _args, int _index)
	{
		return _index < _args.Length && null != _args[_index] ? Convert.ToInt64(_args[_index]) : 0;
	}
	#endregion

	#region Swipe windows
	public void SwipeUI_ActiveNotClickable(bool _is_active)
	{
		Window<UI_Window_Swipe_Character>(WindowID.SWIPE_WINDOW_CHARACTER).ActiveNotClickable(_is_active);
	}

	public void SwipeUI_ActiveChangeCardDeck(long _star_card_uid)
	{
		Window<UI_Window_Swipe_CardDeck>(WindowID.SWIPE_WINDOW_CARDDECK).ActiveChangeCardDeck(_star_card_uid);
	}

	public void SwipeUI_SetEffectText()
	{
		Window<UI_Window_Swipe_CardDeck>(WindowID.SWIPE_WINDOW_CARDDECK).SetEffectText();
	}
	#endregion

	#region Card deck
	public void RelatedCardDeckUI_ShowStarCardSetEffect()
	{
		// Shown first: the window hooks its list's slots up when it shows.
		Show(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT);
		Window<UI_Window_RelatedCardDeck_StarCardSetEffect>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT).SetWindowData();
	}

	public void RelatedCardDeckUI_ShowStarCardInformation(long _star_card_uid)
	{
		Show(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION);
		Window<UI_Window_RelatedCardDeck_StarCardInformation>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION).SetOwnedStarCard(_star_card_uid);
	}

	public void RelatedCardDeckUI_HideStarCardInformation()
	{
		Hide(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION);
	}

	public void RelatedCardDeckUI_ShowStarCardPromotionAsk(long _star_card_uid)
	{
		// Shown first: its card selector makes its cards when it wakes.
		Show(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK);
		Window<UI_Window_RelatedCardDeck_StarCardPromotionAsk>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK).SetWindowData(_star_card_uid);
	}

	public void RelatedCardDeckUI_HideStarCardPromotionAsk()
	{
		Hide(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK);
	}

	public void RelatedCardDeckUI_ShowStarCardPromotionReconfirm(long _star_card_uid, int _black_card_id)
	{
		Window<UI_Window_RelatedCardDeck_StarCardPromotionReconfirm>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM).SetWindowData(_star_card_uid, _black_card_id);
		Show(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM);
	}

	public void RelatedCardDeckUI_ShowStarCardPromotionCompletion(long _star_card_uid, int _black_card_id)
	{
		Window<UI_Window_RelatedCardDeck_StarCardPromotionCompletion>(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_COMPLETION).SetWindowData(_star_card_uid, _black_card_id);
		Show(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_COMPLETION);
	}
	#endregion

	#region Character
	public void RelatedCharacterUI_ShowCharacterCollect()
	{
		Show(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_COLLECT);
	}

	public void RelatedCharacterUI_ShowCharacterPurchase(int _character_id)
	{
		Window<UI_Window_RelatedCharacter_CharacterPurchase>(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE).SetWindowData(_character_id);
		Show(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE);
	}

	public void RelatedCharacterUI_ShowCharacterPreview(int _character_id)
	{
		Window<UI_Window_RelatedCharacter_CharacterPreview>(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW).SetWindowData(_character_id);
		Show(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW);
	}

	public void RelatedCharacterUI_ShowDiceCollect()
	{
		Show(WindowID.RELATED_CHARACTER_WINDOW_DICE_COLLECT);
	}

	public void RelatedCharacterUI_ShowDicePurchase(int _dice_id, int _index)
	{
		Window<UI_Window_RelatedCharacter_DicePurchase>(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE).SetWindowData(_dice_id, _index);
		Show(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE);
	}

	public void RelatedCharacterUI_ShowDicePreview(int _dice_id)
	{
		Window<UI_Window_RelatedCharacter_DicePreview>(WindowID.RELATED_CHARACTER_WINDOW_DICE_PREVIEW).Init(_dice_id);
		Show(WindowID.RELATED_CHARACTER_WINDOW_DICE_PREVIEW);
	}

	public void RelatedCharacterUI_ShowItemSupervise(long _character_uid)
	{
		// Shown first: the slots its list makes wake only in a shown window.
		Show(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
		Window<UI_Window_RelatedCharacter_ItemSupervise>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE).SetWindowData(_character_uid);
	}

	public void RelatedCharacterUI_HideItemSupervise()
	{
		Hide(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
	}

	public void RelatedCharacterUI_ShowItemDetailInfo(long _character_uid, long _item_uid, int _first_wearable_index)
	{
		Window<UI_Window_RelatedCharacter_ItemDetailInfo>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO).SetWindowData(_character_uid, _item_uid, _first_wearable_index);
		Show(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO);
	}

	public void RelatedCharacterUI_HideItemDetailInfo()
	{
		Hide(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO);
	}

	public void RelatedCharacterUI_ShowItemUpgrade(long _item_uid)
	{
		// Shown first: the material list's slots wake (and find their buttons) only in a shown window.
		Show(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE);
		Window<UI_Window_RelatedCharacter_ItemUpgrade>(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE).SetWindowData(_item_uid);
	}

	/// <summary>
	/// The voice window lists the voices to listen to; its purchase box shows only while they are
	/// not bought, so looking and buying open the same window.
	/// </summary>
	public void RelatedCharacterUI_ShowVoicePurchase(int _character_id)
	{
		Window<UI_Window_RelatedCharacter_VoicePurchase>(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE).SetWindowData(_character_id);
		Show(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE);
	}

	public void RelatedCharacterUI_ShowVoiceLookInfo(int _character_id)
	{
		RelatedCharacterUI_ShowVoicePurchase(_character_id);
	}
	#endregion

	#region Store
	public void RelatedStoreUI_ShowGettingGoldGem(int _shop_id, long _amount, Vector3 _pos)
	{
		Show(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS);
		Window<UI_Window_RelatedStore_Getting_Goods>(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS).PlayAni(_shop_id, _amount, _pos);
	}
	#endregion

	#region World tour
	public void RelatedWorldTour_UpdateNewMark()
	{
		Window<UI_Window_Swipe_WorldTour>(WindowID.SWIPE_WINDOW_WORLDTOUR).SetNewMark();
	}

	public void RelatedWorldTour_ShowMatchingSchema()
	{
		Show(WindowID.RELATED_WORLDTOUR_MATCHING_SCHEME);
	}

	public void RelatedWorldTour_ShowMatchingLoading()
	{
		Show(WindowID.RELATED_WORLDTOUR_MATCHING_LOADING);
	}

	public void RelatedWorldTour_HideMatchingLoading()
	{
		Hide(WindowID.RELATED_WORLDTOUR_MATCHING_LOADING);
	}

	/// <summary>
	/// The match server refused for too many matchings: the loading ends with a notice.
	/// </summary>
	public void RelatedWorldTour_OpenSubWindow_MatchingLimit()
	{
		RelatedWorldTour_HideMatchingLoading();
		CreatePopUpWindow_Default(null, ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_MATCHING_LIMIT", "LOBBY_MATCHING_LIMIT_DESC");
	}

	public void ShowRelatedWorldTour_FreeMoneyCharge()
	{
		Show(WindowID.RELATED_WORLDTOUR_FREE_MONEY_CHARGE);
	}

	public void RelatedWorldTour_ShowOfficeEdit(int _office_id)
	{
		Window<UI_Window_RelatedWorldTour_OfficeEdit>(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT).SetWindowData(_office_id);
		Show(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT);
	}

	public void RelatedWorldTour_ShowMailBox()
	{
		Show(WindowID.RELATED_WORLDTOUR_MAIL_BOX);
	}

	public void RelatedWorldTour_ShowMailBox_GetItemList(List<MAIL> _mails)
	{
		// Shown first: the window takes its list's slots when it shows.
		Show(WindowID.POPUP_WINDOW_GET_MAIL_LIST);
		Window<UI_PopUpWindow_MailBox_GetItemList>(WindowID.POPUP_WINDOW_GET_MAIL_LIST).Init(_mails);
	}

	public void RelatedWorldTour_ShowMailBox_GetItemList(MAIL _mail)
	{
		// Shown first: the window takes its list's slots when it shows.
		Show(WindowID.POPUP_WINDOW_GET_MAIL_LIST);
		Window<UI_PopUpWindow_MailBox_GetItemList>(WindowID.POPUP_WINDOW_GET_MAIL_LIST).Init(_mail);
	}

	/// <summary>
	/// Opened by the player: the stamp of the day is shown without its animation.
	/// </summary>
	public void RelatedWorldTour_ShowAttendance()
	{
		Window<UI_Window_RelatedWorldTour_Attendance>(WindowID.RELATED_WORLDTOUR_ATTENDANCE).Init(false);
		Show(WindowID.RELATED_WORLDTOUR_ATTENDANCE);
	}

	public void RelatedWorldTour_ShowMission()
	{
		Show(WindowID.RELATED_WORLDTOUR_MISSION);
		Window<UI_Window_RelatedWorldTour_Mission>(WindowID.RELATED_WORLDTOUR_MISSION).Init();
	}

	public void RelatedWorldTour_ShowFriend()
	{
		Show(WindowID.RELATED_WORLDTOUR_FRIEND);
	}

	public void RelatedWorldTour_ShowFriend_AllSend(int _send_friend_count, long _get_gold)
	{
		Window<UI_PopUpWindow_Friend_AllSend>(WindowID.POPUP_WINDOW_FRIEND_ALL_SEND).Init(_send_friend_count, _get_gold);
		Show(WindowID.POPUP_WINDOW_FRIEND_ALL_SEND);
	}

	public void RelatedWorldTour_ShowFriendPartyMatching()
	{
		Show(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING);
	}

	/// <summary>
	/// The organizer sees the list of the party's invitations; a guest, the party it joined.
	/// </summary>
	public void RelatedWorldTour_ShowFriendPartyMatchingList(bool _is_party_organizer)
	{
		Debug.LogFormat("LobbyUI party matching list, organizer = '{0}'", _is_party_organizer);
		Show(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING_LIST);
	}

	public void RelatedWorldTour_ShowRanking()
	{
		Window<UI_Window_RelatedWorldTour_Ranking>(WindowID.RELATED_WORLDTOUR_RANKING).Init();
		Show(WindowID.RELATED_WORLDTOUR_RANKING);
	}

	public void RelatedWorldTour_ShowRanking_Reward(int _rank, long _score)
	{
		Window<UI_PopUpWindow_Ranking_Weekly_Reward>(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD).Init(_rank, _score);
		Show(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD);
	}

	public void RelatedWorldTour_ShowRanking_RewardList()
	{
		Window<UI_PopUpWindow_Ranking_Weekly_RewardList>(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD_LIST).Init();
		Show(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD_LIST);
	}

	public void RelatedWorldTour_ShowCollection()
	{
		Window<UI_Window_RelatedWorldTour_Collection>(WindowID.RELATED_WORLDTOUR_COLLECTION).Init();
		Show(WindowID.RELATED_WORLDTOUR_COLLECTION);
	}

	public void RelatedWorldTour_ShowOption()
	{
		Window<UI_PopupWindow_Option>(WindowID.POPUP_WINDOW_OPTION).Init();
		Show(WindowID.POPUP_WINDOW_OPTION);
	}

	/// <summary>
	/// The guide pages of a window, from _view_index on.
	/// </summary>
	public void RelatedWorldTour_ShowTutorial(WindowID _win_id, int _view_index = 0)
	{
		Window<UI_PopUpWindow_Tutorial>(WindowID.POPUP_WINDOW_TUTORIAL).Init(_win_id, _view_index);
		Show(WindowID.POPUP_WINDOW_TUTORIAL);
	}

	public void RelatedWorldTour_ShowTutorialChapter()
	{
		Window<UI_Window_RelatedWorldTour_TutorialChapter>(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER).SetWindowData();
		Show(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER);
	}

	public void RelatedWorldTour_ShowTutorialFinalReward()
	{
		Show(WindowID.RELATED_WORLDTOUR_TUTORIAL_FINAL_REWARD);
	}

	public void RelatedWorldTour_HideTutorialFinalReward()
	{
		Hide(WindowID.RELATED_WORLDTOUR_TUTORIAL_FINAL_REWARD);
	}
	#endregion
}
