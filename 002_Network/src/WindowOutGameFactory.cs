using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// Makes the lobby windows. Each id is made from its window class on a prefab of the class's name,
/// under the cache root; a made window is kept under its id and handed on. The swipe pages are
/// listed in page order.
/// </summary>
public class WindowOutGameFactory
{
	private static readonly KeyValuePair<WindowID, Type>[] SwipeWindows =
	{
		Pair(WindowID.SWIPE_WINDOW_CHARACTER, typeof(UI_Window_Swipe_Character)),
		Pair(WindowID.SWIPE_WINDOW_CARDDECK, typeof(UI_Window_Swipe_CardDeck)),
		Pair(WindowID.SWIPE_WINDOW_WORLDTOUR, typeof(UI_Window_Swipe_WorldTour)),
		Pair(WindowID.SWIPE_WINDOW_STORE, typeof(UI_Window_Swipe_Store)),
		Pair(WindowID.SWIPE_WINDOW_COMMUNITY, typeof(UI_Window_Swipe_Community)),
	};

	private static readonly KeyValuePair<WindowID, Type>[] OutGameWindows =
	{
		Pair(WindowID.MAIN_WINDOW_LOGIN, typeof(UI_Window_Main_Login)),
		Pair(WindowID.MAIN_WINDOW_CONTROLLER, typeof(UI_Window_Main_Controller)),
		Pair(WindowID.MAIN_WINDOW_CREATE_NICKNAME, typeof(UI_Window_Main_CreateNickName)),
		Pair(WindowID.MAIN_WINDOW_LOADING, typeof(UI_Window_Main_Loading)),
		Pair(WindowID.POPUP_WINDOW_CHATTING, typeof(UI_PopupWindow_Chatting)),
		Pair(WindowID.POPUP_WINDOW_COLLECTION_CARD_INFO, typeof(UI_PopUpWindow_CollectionCardInfo)),
		Pair(WindowID.POPUP_WINDOW_FRIEND_ALL_SEND, typeof(UI_PopUpWindow_Friend_AllSend)),
		Pair(WindowID.POPUP_WINDOW_FRIEND_REQUEST, typeof(UI_PopUpWindow_RequestFriend)),
		Pair(WindowID.POPUP_WINDOW_GACHA, typeof(UI_PopUpWindow_Gacha)),
		Pair(WindowID.POPUP_WINDOW_GACHA_RESULT, typeof(UI_PopUpWindow_GachaResult)),
		Pair(WindowID.POPUP_WINDOW_GET_MAIL_LIST, typeof(UI_PopUpWindow_MailBox_GetItemList)),
		Pair(WindowID.POPUP_WINDOW_GUIDE, typeof(UI_PopUpWindow_Guide)),
		Pair(WindowID.POPUP_WINDOW_INDUCE_ACCOUNT_LINK, typeof(UI_PopUpWindow_InduceAccountLink)),
		Pair(WindowID.POPUP_WINDOW_INDUCE_GAME_REVIEW, typeof(UI_PopUpWindow_InduceGameReview)),
		Pair(WindowID.POPUP_WINDOW_MESSAGEBOX, typeof(UI_Window_PopUp_MessageBox)),
		Pair(WindowID.POPUP_WINDOW_MISSION_REWARD, typeof(UI_PopupWindow_Missin_Reward)),
		Pair(WindowID.POPUP_WINDOW_OPTION, typeof(UI_PopupWindow_Option)),
		Pair(WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT, typeof(UI_PopupWindow_Option_ResetAccount)),
		Pair(WindowID.POPUP_WINDOW_OUTGAME_NOTICE, typeof(UI_PopUpWindow_Notice)),
		Pair(WindowID.POPUP_WINDOW_PARTY_MATCHING, typeof(UI_PopUpWindow_PartyMatching)),
		Pair(WindowID.POPUP_WINDOW_PARTY_MATCHING_REQUEST, typeof(UI_PopUpWindow_PartyMatching_Request)),
		Pair(WindowID.POPUP_WINDOW_PROFILE, typeof(UI_PopupWindow_Profile)),
		Pair(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD, typeof(UI_PopUpWindow_Ranking_Weekly_Reward)),
		Pair(WindowID.POPUP_WINDOW_RANKING_WEEKLY_REWARD_LIST, typeof(UI_PopUpWindow_Ranking_Weekly_RewardList)),
		Pair(WindowID.POPUP_WINDOW_STARCARD_BACK, typeof(UI_PopUpWindow_CardBack)),
		Pair(WindowID.POPUP_WINDOW_STARTER_PACK, typeof(UI_PopUpWindow_StarterPack)),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK, typeof(UI_PopUpWindow_Store_BuyCardPack)),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK_BONUS, typeof(UI_PopUpWindow_Store_BuyCardPack_Bonus)),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, typeof(UI_PopUpWindow_Store_BuyNormal)),
		Pair(WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD, typeof(UI_PopUpWindow_Store_BuyStarcard)),
		Pair(WindowID.POPUP_WINDOW_STORE_NOTICE, typeof(UI_PopUpWindow_Store_Notice)),
		Pair(WindowID.POPUP_WINDOW_TUTORIAL, typeof(UI_PopUpWindow_Tutorial)),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_INFORMATION, typeof(UI_Window_RelatedCardDeck_StarCardInformation)),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_ASK, typeof(UI_Window_RelatedCardDeck_StarCardPromotionAsk)),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_COMPLETION, typeof(UI_Window_RelatedCardDeck_StarCardPromotionCompletion)),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_PROMOTION_RECONFIRM, typeof(UI_Window_RelatedCardDeck_StarCardPromotionReconfirm)),
		Pair(WindowID.RELATED_CARDDECK_WINDOW_STARCARD_SETEFFECT, typeof(UI_Window_RelatedCardDeck_StarCardSetEffect)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_COLLECT, typeof(UI_Window_RelatedCharacter_CharacterCollect)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PREVIEW, typeof(UI_Window_RelatedCharacter_CharacterPreview)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_CHARACTER_PURCHASE, typeof(UI_Window_RelatedCharacter_CharacterPurchase)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_COLLECT, typeof(UI_Window_RelatedCharacter_DiceCollect)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_PREVIEW, typeof(UI_Window_RelatedCharacter_DicePreview)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_DICE_PURCHASE, typeof(UI_Window_RelatedCharacter_DicePurchase)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_DETAIL_INFO, typeof(UI_Window_RelatedCharacter_ItemDetailInfo)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE, typeof(UI_Window_RelatedCharacter_ItemSupervise)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE, typeof(UI_Window_RelatedCharacter_ItemUpgrade)),
		Pair(WindowID.RELATED_CHARACTER_WINDOW_VOICE_PURCHASE, typeof(UI_Window_RelatedCharacter_VoicePurchase)),
		Pair(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS, typeof(UI_Window_RelatedStore_Getting_Goods)),
		Pair(WindowID.RELATED_WORLDTOUR_ATTENDANCE, typeof(UI_Window_RelatedWorldTour_Attendance)),
		Pair(WindowID.RELATED_WORLDTOUR_CHARACTER_DEPLOY, typeof(UI_Window_RelatedWorldTour_CharacterDeploy)),
		Pair(WindowID.RELATED_WORLDTOUR_COLLECTION, typeof(UI_Window_RelatedWorldTour_Collection)),
		Pair(WindowID.RELATED_WORLDTOUR_CRAFT, typeof(UI_Window_RelatedWorldTour_Craft)),
		Pair(WindowID.RELATED_WORLDTOUR_FRIEND, typeof(UI_Window_RelatedWorldTour_Friend)),
		Pair(WindowID.RELATED_WORLDTOUR_MAIL_BOX, typeof(UI_Window_RelatedWorldTour_MailBox)),
		Pair(WindowID.RELATED_WORLDTOUR_MISSION, typeof(UI_Window_RelatedWorldTour_Mission)),
		Pair(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT, typeof(UI_Window_RelatedWorldTour_OfficeEdit)),
		Pair(WindowID.RELATED_WORLDTOUR_RANKING, typeof(UI_Window_RelatedWorldTour_Ranking)),
		Pair(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER, typeof(UI_Window_RelatedWorldTour_TutorialChapter)),
		Pair(WindowID.RELATED_WORLDTOUR_TUTORIAL_FINAL_REWARD, typeof(UI_Window_RelatedWorldTour_TutorialFinalReward)),
	};

	private readonly Dictionary<WindowID, WindowBase> CreatedWindows = new Dictionary<WindowID, WindowBase>();
	private GameObject CacheRoot;

	private static KeyValuePair<WindowID, Type> Pair(WindowID _id, Type _type)
	{
		return new KeyValuePair<WindowID, Type>(_id, _type);
	}

	public void SetWindowCacheRoot(GameObject _root)
	{
		CacheRoot = _root;
	}

	public void GetAllRegistedWindowID_Swipe(ref List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, Type> w in SwipeWindows)
			_list.Add(w.Key);
	}

	public void GetAllRegistedWindowID_OutGame(ref List<WindowID> _list)
	{
		foreach (KeyValuePair<WindowID, Type> w in OutGameWindows)
			_list.Add(w.Key);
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

	private static Type FindType(WindowID _id)
	{
		foreach (KeyValuePair<WindowID, Type> w in SwipeWindows)
			if (w.Key == _id)
				return w.Value;
		foreach (KeyValuePair<WindowID, Type> w in OutGameWindows)
			if (w.Key == _id)
				return w.Value;
		return null;
	}
}
