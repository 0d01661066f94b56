using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// Makes the lobby windows. Each id is made from the prefab of its window class's name, which the
/// class stands for; an id whose class is not built is not registered. A made window is kept under
/// its id and handed on. The swipe pages are listed in page order.
/// </summary>
public class WindowOutGameFactory
{
	private static readonly KeyValuePair<WindowID, string>[] SwipeWindows =
	{
		Pair(WindowID.SWIPE_WINDOW_CHARACTER, "UI_Window_Swipe_Character"),
		Pair(WindowID.SWIPE_WINDOW_CARDDECK, "UI_Window_Swipe_CardDeck"),
		Pair(WindowID.SWIPE_WINDOW_WORLDTOUR, "UI_Window_Swipe_WorldTour"),
		Pair(WindowID.SWIPE_WINDOW_STORE, "UI_Window_Swipe_Store"),
		Pair(WindowID.SWIPE_WINDOW_COMMUNITY, "UI_Window_Swipe_Community"),
	};

	private static readonly KeyValuePair<WindowID, string>[] OutGameWindows =
	{
		Pair(WindowID.MAIN_WINDOW_LOGIN, "UI_Window_Main_Login"),
		Pair(WindowID.MAIN_WINDOW_CONTROLLER, "UI_Window_Main_Controller"),
		Pair(WindowID.MAIN_WINDOW_CREATE_NICKNAME, "UI_Window_Main_CreateNickName"),
		Pair(WindowID.MAIN_WINDOW_LOADING, "UI_Window_Main_Loading"),
		Pair(WindowID.POPUP_WINDOW_COLLECTION_CARD_INFO, "UI_PopUpWindow_CollectionCardInfo"),
		Pair(WindowID.POPUP_WINDOW_FRIEND_ALL_SEND, "UI_PopUpWindow_Friend_AllSend"),
		Pair(WindowID.POPUP_WINDOW_FRIEND_REQUEST, "UI_PopUpWindow_RequestFriend"),
		Pair(WindowID.POPUP_WINDOW_GACHA, "UI_PopUpWindow_Gacha"),
		Pair(WindowID.POPUP_WINDOW_GACHA_RESULT, "UI_PopUpWindow_GachaResult"),
		Pair(WindowID.POPUP_WINDOW_GET_MAIL_LIST, "UI_PopUpWindow_MailBox_GetItemList"),
		Pair(WindowID.POPUP_WINDOW_GUIDE, "UI_PopUpWindow_Guide"),
		Pair(WindowID.POPUP_WINDOW_INDUCE_ACCOUNT_LINK, "UI_PopUpWindow_InduceAccountLink"),
		Pair(WindowID.POPUP_WINDOW_INDUCE_GAME_REVIEW, "UI_PopUpWindow_InduceGameReview"),
		Pair(WindowID.POPUP_WINDOW_MESSAGEBOX, "UI_Window_PopUp_MessageBox"),
		Pair(WindowID.POPUP_WINDOW_MISSION_REWARD, "UI_PopupWindow_Missin_Reward"),
		Pair(WindowID.POPUP_WINDOW_OPTION, "UI_PopupWindow_Option"),
		Pair(WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT, "UI_PopupWindow_Option_ResetAccount"),
		Pair(WindowID.POPUP_WINDOW_OUTGAME_NOTICE, "UI_PopUpWindow_Notice"),
		Pair(WindowID.POPUP_WINDOW_PARTY_MATCHING, "UI_PopUpWindow_PartyMatching"),
		Pair(WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST, "UI_PopUpWindow_PartyMatching_Request"),
		Pair(WindowID.POPUP_WINDOW_PROFILE, "UI_PopupWindow_Profile"),
		Pair(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD, "UI_PopUpWindow_Ranking_Weekly_Reward"),
		Pair(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD_LIST, "UI_PopUpWindow_Ranking_Weekly_RewardList"),
		Pair(WindowID.POPUP_WINDOW_STARCARD_BACK, "UI_PopUpWindow_CardBack"),
		Pair(WindowID.POPUP_WINDOW_STARTER_PACK, "UI_PopUpWindow_StarterPack"),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK, "UI_PopUpWindow_Store_BuyCardPack"),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK_BONUS, "UI_PopUpWindow_Store_BuyCardPack_Bonus"),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, "UI_PopUpWindow_Store_BuyNormal"),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD, "UI_PopUpWindow_Store_BuyStarcard"),
		Pair(WindowID.POPUP_WINDOW_STORE_NOTICE, "UI_PopUpWindow_Store_Notice"),
		Pair(WindowID.POPUP_WINDOW_TUTORIAL, "UI_PopUpWindow_Tutorial"),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION, "UI_Window_RelatedCardDeck_StarCardInformation"),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK, "UI_Window_RelatedCardDeck_StarCardPromotionAsk"),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_COMPLETION, "UI_Window_RelatedCardDeck_StarCardPromotionCompletion"),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM, "UI_Window_RelatedCardDeck_StarCardPromotionReconfirm"),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT, "UI_Window_RelatedCardDeck_StarCardSetEffect"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_COLLECT, "UI_Window_RelatedCharacter_CharacterCollect"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW, "UI_Window_RelatedCharacter_CharacterPreview"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE, "UI_Window_RelatedCharacter_CharacterPurchase"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_COLLECT, "UI_Window_RelatedCharacter_DiceCollect"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_PREVIEW, "UI_Window_RelatedCharacter_DicePreview"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE, "UI_Window_RelatedCharacter_DicePurchase"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO, "UI_Window_RelatedCharacter_ItemDetailInfo"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE, "UI_Window_RelatedCharacter_ItemSupervise"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE, "UI_Window_RelatedCharacter_ItemUpgrade"),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE, "UI_Window_RelatedCharacter_VoicePurchase"),
		Pair(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS, "UI_Window_RelatedStore_Getting_Goods"),
		Pair(WindowID.RELATED_WORLDTOUR_ATTENDANCE, "UI_Window_RelatedWorldTour_Attendance"),
		Pair(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY, "UI_Window_RelatedWorldTour_CharacterDeploy"),
		Pair(WindowID.RELATED_WORLDTOUR_COLLECTION, "UI_Window_RelatedWorldTour_Collection"),
		Pair(WindowID.RELATED_WORLDTOUR_CRAFT, "UI_Window_RelatedWorldTour_Craft"),
		Pair(WindowID.RELATED_WORLDTOUR_FRIEND, "UI_Window_RelatedWorldTour_Friend"),
		Pair(WindowID.RELATED_WORLDTOUR_MAIL_BOX, "UI_Window_RelatedWorldTour_MailBox"),
		Pair(WindowID.RELATED_WORLDTOUR_MISSION, "UI_Window_RelatedWorldTour_Mission"),
		Pair(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT, "UI_Window_RelatedWorldTour_OfficeEdit"),
		Pair(WindowID.RELATED_WORLDTOUR_RANKING, "UI_Window_RelatedWorldTour_Ranking"),
		Pair(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER, "UI_Window_RelatedWorldTour_TutorialChapter"),
		Pair(WindowID.RELATED_WORLDTOUR_TUTORIAL_FINAL_REWARD, "UI_Window_RelatedWorldTour_TutorialFinalReward"),
	};

	private readonly Dictionary<WindowID, WindowBase> CreatedWindows = new Dictionary<WindowID, WindowBase>();
	private GameObject CacheRoot;

	private static KeyValuePair<WindowID, string> Pair(WindowID _id, string _class_name)
	{
		return new KeyValuePair<WindowID, string>(_id, _class_name);
	}

	public void SetWindowCacheRoot(GameObject _root)
	{
		CacheRoot = _root;
	}

	public void GetAllRegistedWindowID_Swipe(ref List<WindowID> _list)
	{
		Registered(SwipeWindows, _list);
	}

	public void GetAllRegistedWindowID_OutGame(ref List<WindowID> _list)
	{
		Registered(OutGameWindows, _list);
	}

	/// <summary>
	/// Null for an id not made yet.
	/// </summary>
	public WindowBase GetWindow(WindowID _id)
	{
		WindowBase window;
		CreatedWindows.TryGetValue(_id, out window);
		return window;
	}

	/// <summary>
	/// Hands on null for an id the factory does not know; an id made before is handed on again.
	/// </summary>
	public IEnumerator CreateWindowAsync(WindowID _id, Action<WindowBase> _on_created)
	{
		WindowBase window = GetWindow(_id);
		Type type = FindType(_id);
		if (null == window && null != type)
		{
			GameObject prefab = null;
			yield return UIUtility.CreateWindow_OutGame_Async(type.Name, p => prefab = p);
			GameObject go = UnityEngine.Object.Instantiate(prefab, null == CacheRoot ? null : CacheRoot.transform);
			go.name = type.Name;
			window = go.GetComponent(type) as WindowBase;
			if (null != window)
				CreatedWindows[_id] = window;
		}
		_on_created(window);
	}

	private static void Registered(KeyValuePair<WindowID, string>[] _windows, List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, string> w in _windows)
			if (null != UIUtility.FindWindowClass(w.Value))
				_list.Add(w.Key);
	}

	private static Type FindType(WindowID _id)
	{
		foreach (KeyValuePair<WindowID, string> w in SwipeWindows)
			if (w.Key == _id)
				return UIUtility.FindWindowClass(w.Value);
		foreach (KeyValuePair<WindowID, string> w in OutGameWindows)
			if (w.Key == _id)
				return UIUtility.FindWindowClass(w.Value);
		return null;
	}
}
