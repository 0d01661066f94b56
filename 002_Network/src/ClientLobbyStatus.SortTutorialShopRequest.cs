/*
 * Gives the lobby status its list orderings, its tutorial bookkeeping and its shop purchase flow.
 * The nested IComparer classes each rank one kind of record (characters, dice, star cards,
 * friends, items, offices, set buffs). Several of them call back into LobbyManager's LobbyStatus
 * on every comparison to read ownership, deployment or selectability. Tutorial chapter flags live
 * in the CompleteTutorial and GetTutorialReward maps, and per-window lobby tutorial flags live in
 * PlayerPrefs. Each shop purchase goes OnRequest_* (returns early while a response is pending,
 * builds a request, sends it) → OnSuccess_* (casts the response) → a DoBuy_* method that applies
 * the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Network.Web.Client;

using common;
using common.net;
using common.net.msg;

using common.net.msg.web.response;
using common.net.msg.web.request;
using common.logic.game;

using Multimedia;
using RenneRa.NGUI;
using Singleton.Component;
using common.dto.web;
using Network.Game.Message;
using Network.Game.Client;
using Network.Game.Protocol.Feature;
using Singleton.Data;
using Singleton.Manager;

public partial class ClientLobbyStatus
{
	/// <summary>
	/// True while the chapter 3 entry of GetTutorialReward is false. The entry is read directly,
	/// with no presence check, unlike IsTutorialComplete.
	/// </summary>
	public bool isShowTutorialRewardPopup { get { return !GetTutorialReward[3]; } }

	
	//---------------------------------------

#region --OwnedCharacterSort--
	private class OwnedCharacterSort : IComparer<CHARACTER>
	{
		public OwnedCharacterSort()
		{

		}
		/// <summary>
		/// Ranks by higher ISUSE_CHARACTER first (for a bool, true before false), then by the value
		/// GetLoadClient_Character returns, ascending, then by CHARACTER_ID ascending. For example,
		/// two in-use characters with values 2 and 5 put the 2 first. LobbyManager is looked up
		/// twice per comparison.
		/// </summary>
		public int Compare(CHARACTER id1, CHARACTER id2)
		{
			int level_1 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetLoadClient_Character(id1.CHARACTER_ID);
			int level_2 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetLoadClient_Character(id2.CHARACTER_ID);

			if (id2.ISUSE_CHARACTER.CompareTo(id1.ISUSE_CHARACTER) == 0)
			{
				if (level_1.CompareTo(level_2) == 0)
				{
					return id1.CHARACTER_ID.CompareTo(id2.CHARACTER_ID);
				}
				else
				{
					return level_1.CompareTo(level_2);
				}
			}

			return id2.ISUSE_CHARACTER.CompareTo(id1.ISUSE_CHARACTER);
		}
	}
#endregion

#region --NotOwnedCharacerSort--
	private class NotOwnedCharacerSort : IComparer<GDS_ClientDefine.GDS_Character>
	{
		public NotOwnedCharacerSort()
		{

		}
		/// <summary>
		/// Unowned character definitions are ordered by ID ascending only.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_Character id1, GDS_ClientDefine.GDS_Character id2)
		{
			return id1.ID.CompareTo(id2.ID);
		}
	}
#endregion


#region --OwnedDeployCharacterSort--
	private class OwnedDeployCharacterSort : IComparer<CHARACTER>
	{
		int OfficeID;
		public OwnedDeployCharacterSort(int OfficeID)
		{
			this.OfficeID = OfficeID;
		}
		/// <summary>
		/// Ranks by ISUSE_CHARACTER descending, then deployed characters before undeployed ones
		/// (true sorts first because the comparison is reversed), then by CHARACTER_ID ascending.
		/// The deployment lookup uses CHARACTER_UID, while the final tie-break uses CHARACTER_ID.
		/// </summary>
		public int Compare(CHARACTER id1, CHARACTER id2)
		{
			bool deplopy_1 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOfficeDeployCharID(id1.CHARACTER_UID);
			bool deplopy_2 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOfficeDeployCharID(id2.CHARACTER_UID);

			if (id2.ISUSE_CHARACTER.CompareTo(id1.ISUSE_CHARACTER) == 0)
			{
				if (deplopy_2.CompareTo(deplopy_1) == 0)
				{
					return id1.CHARACTER_ID.CompareTo(id2.CHARACTER_ID);
				}
				else
				{
					return deplopy_2.CompareTo(deplopy_1);
				}
			}

			return id2.ISUSE_CHARACTER.CompareTo(id1.ISUSE_CHARACTER);
		}
	}
#endregion

#region --OwnedDiceSort--
	private class OwnedDiceSort : IComparer<DICE>
	{
		public OwnedDiceSort()
		{

		}
		/// <summary>
		/// Four keys in turn: ISUSE_DICE descending, then the GetLoadClient_Dice value ascending,
		/// then LEV descending, then DICE_ID ascending. A tie on one key falls through to the next.
		/// </summary>
		public int Compare(DICE id1, DICE id2)
		{
			int level_1 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetLoadClient_Dice(id1.DICE_ID);
			int level_2 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetLoadClient_Dice(id2.DICE_ID);
			if (id2.ISUSE_DICE.CompareTo(id1.ISUSE_DICE) == 0)
			{
				if (level_1.CompareTo(level_2) == 0)
				{
					if (id2.LEV.CompareTo(id1.LEV) == 0)
					{
						return id1.DICE_ID.CompareTo(id2.DICE_ID);
					}
					else
					{
						return id2.LEV.CompareTo(id1.LEV);
					}
				}
				else
				{
					return level_1.CompareTo(level_2);
				}
			}

			return id2.ISUSE_DICE.CompareTo(id1.ISUSE_DICE);
		}
	}
#endregion

#region --NotOwnedDiceSort--
	private class NotOwnedDiceSort : IComparer<GDS_ClientDefine.GDS_Dice>
	{
		public NotOwnedDiceSort()
		{

		}
		/// <summary>
		/// Unowned dice definitions are ordered by ID ascending only.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_Dice id1, GDS_ClientDefine.GDS_Dice id2)
		{
			return id1.ID.CompareTo(id2.ID);
		}
	}
#endregion


#region --OnlineFriendData Setting--
	/// <summary>
	/// Pairs a FRIEND record with its online flag so that FriendOnlineSort can rank friends by
	/// presence.
	/// </summary>
	public class OnlineFriendData
	{

		public long serialID;
		public FRIEND friendData;
		public bool isOnline;

		public OnlineFriendData()
		{

		}

		public void SetData(FRIEND _data, bool _is_online)
		{
			friendData = _data;
			isOnline = _is_online;
			// A null friend leaves serialID at 0 instead of throwing; otherwise it copies
			// FRIEND_ACCOUNT_UID.
			serialID = _data == null ? 0 : _data.FRIEND_ACCOUNT_UID;
		}
	}
#endregion

#region --FriendRecommendSort--
	private class FriendRecommendSort : IComparer<FRIEND_RECOMMEND>
	{
		public FriendRecommendSort() { }

		/// <summary>
		/// Most recent LAST_LOGIN_DATE comes first, because the right operand is compared against
		/// the left. Equal dates fall back to USE_CHARACTER_ID ascending.
		/// </summary>
		public int Compare(FRIEND_RECOMMEND _left, FRIEND_RECOMMEND _right)
		{
			int result = _right.LAST_LOGIN_DATE.CompareTo(_left.LAST_LOGIN_DATE);
			if (result == 0)
			{
				return _left.USE_CHARACTER_ID.CompareTo(_right.USE_CHARACTER_ID);
			}
			return result;
		}
	}
#endregion

#region --FriendSort--
	private class FriendSort : IComparer<FRIEND>
	{
		public FriendSort() { }

		/// <summary>
		/// Latest login first, with no tie-break. Entries with equal dates compare as equal, so
		/// their relative order is left to the sort algorithm.
		/// </summary>
		public int Compare(FRIEND _left, FRIEND _right)
		{
			int result = _right.LAST_LOGIN_DATE.CompareTo(_left.LAST_LOGIN_DATE);
			return result;
		}
	}
#endregion

#region --FriendOnlineSort--
	private class FriendOnlineSort : IComparer<OnlineFriendData>
	{
		public FriendOnlineSort() { }

		/// <summary>
		/// Online friends are mapped to 1 and offline ones to 0, then compared in reverse so online
		/// friends lead. Ties go to the higher USER_GRADE_ID. Both friendData references must be
		/// non-null.
		/// </summary>
		public int Compare(OnlineFriendData _left, OnlineFriendData _right)
		{
			int left = _left.isOnline == true ? 1 : 0;
			int right = _right.isOnline == true ? 1 : 0;

			int result = right.CompareTo(left);
			if (result == 0)
			{
				return _right.friendData.USER_GRADE_ID.CompareTo(_left.friendData.USER_GRADE_ID);
			}
			return result;
		}
	}
#endregion

	//-- OwnedItemSort
	private class OwnedItemSort : IComparer<CHARACTER_ITEM>
	{
		private SortType _SortType;

		public OwnedItemSort(SortType SortType)
		{
			_SortType = SortType;
		}
		/// <summary>
		/// Grade orders by CREATE_DATE ascending, then ITEM_ID descending. Grade_Down orders by
		/// GRADE descending, then ITEM_ID descending. Any other SortType makes every pair compare
		/// equal.
		/// </summary>
		public int Compare(CHARACTER_ITEM id1, CHARACTER_ITEM id2)
		{
			switch (_SortType)
			{
				case SortType.Grade:
					{
						if (id1.CREATE_DATE.CompareTo(id2.CREATE_DATE) == 0)
						{
							return id2.ITEM_ID.CompareTo(id1.ITEM_ID);
						}
						else
						{
							return id1.CREATE_DATE.CompareTo(id2.CREATE_DATE);
						}
					}
				case SortType.Grade_Down:
					{
						if (id2.GRADE.CompareTo(id1.GRADE) == 0)
						{
							return id2.ITEM_ID.CompareTo(id1.ITEM_ID);
						}
						else
						{
							return id2.GRADE.CompareTo(id1.GRADE);
						}
					}
			}
			return 0;
		}
	}

	
	/***********************************/
	/*				Lobby			   */
	/***********************************/
	
	#region

	/// <summary>
	/// 튜토리얼 이수 여부 캐싱
	/// </summary>
	/// <param name="Marks"></param>
	public void SetData_TutorialComplete(List<KeyValuePair<int, bool>> Marks)	
	{
		// Each pair overwrites the stored flag for its chapter key. A later duplicate key in the
		// same list wins, and an empty list changes nothing.
		for (int i = 0; i < Marks.Count; i++)
		{
			CompleteTutorial[Marks[i].Key] = Marks[i].Value;
		}
	}

	public void SetData_TutorialReward(List<KeyValuePair<int, bool>> Marks)
	{
		// Same overwrite rule as SetData_TutorialComplete, applied to the reward-received flags.
		for (int i = 0; i < Marks.Count; i++)
		{
			GetTutorialReward[Marks[i].Key] = Marks[i].Value;
		}
	}

	/// <summary>
	/// 인게임 모든 튜토리얼 완료 여부
	/// </summary>
	/// <returns>InGameTutorial All Complete Status</returns>
	public bool IsTutorialComplete()
	{

		// Keys are probed from 1 up to the map's entry count. A probed key that is absent is
		// skipped, and keys outside that range are not read. With keys {1,2,3} all three are
		// checked.
		for(int i=1; i <= CompleteTutorial.Count; i++)
		{
			if(true == CompleteTutorial.ContainsKey(i))
			{
				if(false == CompleteTutorial[i])
				{
					return false;
				}
			}
		}

		// The reward map is scanned the same way, so the result is true only when every probed
		// chapter is both completed and rewarded. Two empty maps give true.
		for (int i = 1; i <= GetTutorialReward.Count; i++)
		{
			if (true == GetTutorialReward.ContainsKey(i))
			{
				if (false == GetTutorialReward[i])
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 특정 챕터 튜토리얼 이수 여부
	/// </summary>
	/// <param name="chapter"></param>
	/// <returns>true - 이수 완료; false - 이수 미완료</returns>
	public bool IsTutorialChapterComplete(int chapter)
	{
		// Indexes the map directly, so the chapter key must already have been stored by
		// SetData_TutorialComplete.
		return CompleteTutorial[chapter];
	}

	/// <summary>
	/// 특정 챕터 튜토리얼 보상 수령 여부
	/// </summary>
	/// <param name="chapter"></param>
	/// <returns>true - 보상 수령 완료; false - 보상 미수령</returns>
	public bool IsTutorialChapterGetReward (int chapter) {
		// Direct lookup, so the chapter must already be present in GetTutorialReward.
		return GetTutorialReward[chapter];
	}

	/// <summary>
	/// Stores 1 under TUTORIAL_KEY and calls PlayerPrefs.Save so the flag is written to disk
	/// immediately.
	/// </summary>
	public void SaveTutorial() {
		UnityEngine.PlayerPrefs.SetInt(TUTORIAL_KEY, 1);
		UnityEngine.PlayerPrefs.Save();
	}

	public static void ClearPlayerPrefs_Tutorial()
	{
		// Removes only the TUTORIAL_KEY flag. The per-window lobby tutorial flags are cleared
		// separately by ClearPlayerPrefs_LobbyTutorialList.
		UnityEngine.PlayerPrefs.DeleteKey(TUTORIAL_KEY);
	}
	public void SaveLobbyTutorial(int _win_id)
	{
		// The key is LOBBY_TUTORIAL_KEY followed by the window id, the same form IsLobbyTutorial
		// reads. No Save call follows, so the write relies on a later PlayerPrefs.Save or Unity's
		// own save on quit.
		UnityEngine.PlayerPrefs.SetInt(LOBBY_TUTORIAL_KEY + _win_id, 1);
	}

	
	public void ClearPlayerPrefs_LobbyTutorialList()
	{
		// Rebuilds each key as LOBBY_TUTORIAL_KEY plus the entry cast to int, matching
		// SaveLobbyTutorial. A null or empty list deletes nothing.
		if (_lobbyTutorialList != null && 0 < _lobbyTutorialList.Length)
		{
			int totalCount = _lobbyTutorialList.Length;
			for (int index = 0; index < totalCount; ++index)
			{
				UnityEngine.PlayerPrefs.DeleteKey(LOBBY_TUTORIAL_KEY + (int)_lobbyTutorialList[index]);
			}
		}
	}

	public bool IsLobbyTutorial(int _win_id)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a window whose tutorial was never
		// saved reads as false.
		return 0 < UnityEngine.PlayerPrefs.GetInt(LOBBY_TUTORIAL_KEY + _win_id);
	}

	#endregion


	public void TryBuy_StarterPack()
	{
		// Resolves the starter pack's shop row. An unknown product ends the attempt silently.
		GDS_ClientDefine.GDS_Shop data = GetProduct_ID(STARTER_PACK_PRODUCT_ID);
		if (data == null)
		{
			//상품정보를 찾지 못했습니다.
			return;
		}
		
			// Only a REAL_CASH-priced starter pack is handled; any other price type does nothing.
			// With in-app billing on, the store purchase starts from BillingCode; otherwise the
			// purchase goes straight to the web server through OnRequest_StarterPack.
			if (data.PriceType == GDE_PriceType.REAL_CASH)
			{
				if (HSPMgr.useInapp)
				{
					PurchaseUtil.Purchase(data.BillingCode);
				}
				else
				{
					OnRequest_StarterPack(STARTER_PACK_PRODUCT_ID);
				}
			}
	}
	/// <summary>
	/// Applies the server result in order: account, bought-product record, then mail. The store UI
	/// and the world tour swipe window are refreshed only after that, so they read the updated
	/// state. Finally the starter pack popup is hidden and a confirmation popup is shown.
	/// </summary>
	private void DoBuy_StarterPack(common.net.msg.web.response.buy_lobby_event _response)
	{
		SetAccount(_response.account_info);
		SetAccountBuyProduct(_response.account_buy_product_info);

		// 메일 받기
		AddMailList(_response.mail_list);

		UpdateStoreUI();

		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(RenneRa.Window.WindowID.SWIPE_WINDOW_WORLDTOUR);
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STARTER_PACK, true);

		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "GOODS_NAME_DAILYDIA", "GOODS_LOBBYEVENT_DAILYDIA_BUY");
	}
	/// <summary>
	/// Receives a billing code after a store purchase. An empty code returns immediately.
	/// </summary>
	public void DoPurchase(string _biling_code)
	{
		if (string.IsNullOrEmpty(_biling_code))
		{
			//널이나 공백이라면 걍 리턴
			return;
		}

		GDS_ClientDefine.GDS_Shop Data = GetProduct_ID(STARTER_PACK_PRODUCT_ID);

		// Only a code equal to the starter pack's non-empty BillingCode counts as a starter pack
		// purchase. Any other code closes the normal store buy popup instead.
		if (Data != null && 
			false == string.IsNullOrEmpty(Data.BillingCode) && 
			0 == _biling_code.CompareTo(Data.BillingCode))
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STARTER_PACK, true);

			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "GOODS_NAME_DAILYDIA", "GOODS_LOBBYEVENT_DAILYDIA_BUY");
		}
		else
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STORE_BUY_NORMAL, true);
		}
	}



	#region --상점--

	/// <summary>
	/// The pending-response check keeps repeated taps from sending overlapping requests. An unknown
	/// star card id resolves to no product and sends nothing.
	/// </summary>
	private void OnRequest_ShopBuyStarCard(int _star_card_id, int _count)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;
		GDS_ClientDefine.GDS_Shop Data = GetProduct_RandomStarcardByID(_star_card_id);
		if (Data != null)
		{
			common.net.msg.web.request.buy_random_starcard star_card_request = new common.net.msg.web.request.buy_random_starcard();
			// The server receives the shop product ID found for the star card, not the star card
			// id itself, along with the bundle count.
			star_card_request.product_id = Data.ID;
			star_card_request.buy_count = _count;

			if (star_card_request != null)
			{
				HttpProtocolManager.GetInstance().Request(star_card_request, OnSuccess_ShopBuyStarCard);
			}
		}
	}

	private void OnSuccess_ShopBuyStarCard(common.net.msg.web.response.header response)
	{
		// The as cast yields null if the response is some other type. DoBuy_StarCard receives the
		// result either way.
		common.net.msg.web.response.buy_random_starcard Result = response as common.net.msg.web.response.buy_random_starcard;

		DoBuy_StarCard(Result);
	}


	/// <summary>
	/// Unlike the buy requests, this has no pending-response check. The flag only selects which
	/// success callback runs.
	/// </summary>
	public void OnRequest_ShopProductList(bool _is_entry_lobby = false)
	{
		// 상품 정보 요청
		common.net.msg.web.request.shop_get_list request = new common.net.msg.web.request.shop_get_list();

		if (request != null)
		{
			if(_is_entry_lobby)
				HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopProductList_EntryLobby); 
			else
				HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopProductList); 
		}
	}
	 
	private void OnSuccess_ShopProductList(common.net.msg.web.response.header response)
	{
		// On success the product list is applied. On any other result code the star card buy popup
		// is closed and _buyStarCardID is reset to 0.
		if (response.result_code == common.net.msg.web.result.SUCCESS)
		{
			common.net.msg.web.response.shop_get_list Result = response as common.net.msg.web.response.shop_get_list;
			DoShop_ProductList(Result); 
		}
		else
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD, true);
			_buyStarCardID = 0;
		}
	}
	/// <summary>
	/// The lobby is entered only after the product list has been applied. A failed result leaves
	/// lobby entry untouched.
	/// </summary>
	public void OnSuccess_ShopProductList_EntryLobby(common.net.msg.web.response.header response)
	{
		if (response.result_code == common.net.msg.web.result.SUCCESS)
		{
			common.net.msg.web.response.shop_get_list Result = response as common.net.msg.web.response.shop_get_list;
			DoShop_ProductList(Result);
			AbstractGlobalInstance<LobbyManager>.Get().EntryToTheLobby();
		}
	}
	
	

	/// <summary>
	/// Card pack, package, dia and gold purchases all follow the same pattern: skip while a
	/// response is pending, set product_id to the shop id, and send with the matching OnSuccess
	/// handler.
	/// </summary>
	private void OnRequest_ShopBuyCardPack(int _shop_id)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.buy_gacha request = new common.net.msg.web.request.buy_gacha();
		request.product_id = _shop_id;

		if (request != null)
		{
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopBuyCardPack); 
		}
	}

	private void OnSuccess_ShopBuyCardPack(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.buy_gacha Result = response as common.net.msg.web.response.buy_gacha;

		DoBuy_CardPack(Result);
	}

	private void OnRequest_ShopBuyPackage(int _shop_id)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.buy_package request = new common.net.msg.web.request.buy_package();
		request.product_id = _shop_id;

		if (request != null)
		{
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopBuyPackage);
		}
	}
	private void OnSuccess_ShopBuyPackage(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.buy_package Result = response as common.net.msg.web.response.buy_package;

		DoBuy_Package(Result);
	}

	private void OnRequest_ShopBuyCurrency_Dia(int _shop_id)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.buy_dia request = new common.net.msg.web.request.buy_dia();
		request.product_id = _shop_id;

		if (request != null)
		{
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopBuyCurrency_Dia);
		}
	}
	private void OnSuccess_ShopBuyCurrency_Dia(common.net.msg.web.response.header response)
	{
	   
		common.net.msg.web.response.buy_dia Result = response as common.net.msg.web.response.buy_dia;

		DoBuy_Currency_Dia(Result);
	}


	private void OnRequest_ShopBuyCurrency_Gold(int _shop_id)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.buy_gold request = new common.net.msg.web.request.buy_gold();
		request.product_id = _shop_id;

		if (request != null)
		{
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_ShopBuyCurrency_Gold);
		}
	}
	private void OnSuccess_ShopBuyCurrency_Gold(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.buy_gold Result = response as common.net.msg.web.response.buy_gold;

		DoBuy_Currency_Gold(Result);
	}

	/// <summary>
	/// Sends the gold amount to exchange as delta_gold. The response is handled by
	/// OnSuccess_ExchangeGold.
	/// </summary>
	private void OnRequest_ExchangeGold(long _gold)
	{
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.exchange_wallet request = new common.net.msg.web.request.exchange_wallet();
		request.delta_gold = _gold;

		if (request != null)
		{
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_ExchangeGold); 
		}
	}
	private void OnSuccess_ExchangeGold(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.exchange_wallet Result = response as common.net.msg.web.response.exchange_wallet;

		// Only account_info from the response is applied. Then the window recorded in
		// _renewalWindowID is asked to reload its server data.
		DoBuy_ExchangeGold(Result.account_info);
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(_renewalWindowID);
	}

	/// <summary>
	/// 스타터팩 상품 구입 요청
	/// </summary>
	/// <param name="_shop_id">상품 Id</param>
	private void OnRequest_StarterPack(int _shop_id)
	{
		// Has the same pending-response guard as the other buy requests, and is used when in-app
		// billing is off.
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;
		common.net.msg.web.request.buy_lobby_event request = new common.net.msg.web.request.buy_lobby_event();
		if (request != null)
		{

			request.product_id = _shop_id;
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_StarterPack);
		}
	}

	/// <summary>
	/// 스타터팩 상품 구입 요청 성공
	/// </summary>
	/// <param name="response"></param>
	private void OnSuccess_StarterPack(common.net.msg.web.response.header response)
	{
		// Casts to buy_lobby_event and hands the result to DoBuy_StarterPack, which applies it and
		// updates the windows.
		common.net.msg.web.response.buy_lobby_event request = response as common.net.msg.web.response.buy_lobby_event;
		DoBuy_StarterPack(request);
	}


	#region --상점 체크--
	/// <summary>
	/// The price comes from GetBuyShopPrice with the bundle count rather than the row's base Price.
	/// An unknown star card yields false.
	/// </summary>
	public bool CheckStore_Currency_StartCardID(int _star_card_id, int _count = 1)
	{
		GDS_ClientDefine.GDS_Shop Data = GetProduct_RandomStarcardByID(_star_card_id);

		if (Data != null)
		{
			long Price = GetBuyShopPrice(Data, _count);
			return CheckStore_Currency(Data.PriceType, Price);
		}

		return false;
	}


	/// <summary>
	/// 구매 가능 체크
	/// </summary>
	/// <param name="_shop_id">shopID</param>
	/// <returns></returns>
	public bool CheckStore_Currency_ShopID(int _shop_id)
	{
		// Uses the row's base Price directly. An unknown shop id yields false.
		GDS_ClientDefine.GDS_Shop Data = GetProduct_ID(_shop_id);

		if (Data != null)
		{
			return CheckStore_Currency(Data.PriceType, Data.Price);
		}

		return false;
	}

	/// <summary>
	/// 구매 가능 체크
	/// </summary>
	/// <param name="_type">구매 코드</param>
	/// <param name="_price">가격</param>
	/// <returns></returns>
	public bool CheckStore_Currency(GDE_PriceType _type, long _price)
	{
		// Affordability is price ≤ balance, so a 500-gold item with exactly 500 gold passes. DIA
		// is checked against the cash sum. REAL_CASH and any other type fall through to false.
		switch (_type)
		{
			case GDE_PriceType.GOLD:
				return _price <= GetAccountGold();
			case GDE_PriceType.DIA:
				return _price <= GetAccountCashSum();
			case GDE_PriceType.POLY:
				return _price <= GetAccountPoly();
		}
		return false;
	}
	#endregion

	#endregion

	/// <summary>
	/// 가격 구매 카테고리 연계
	/// </summary>
	/// <param name="_price_type">소비 재화 타입</param>
	/// <returns></returns>
	private GDE_ShopSubCategoryType ConvertPriceTypeToSubCategory(GDE_PriceType _price_type)
	{
		// Maps gold and dia prices to the store tab of the same currency. Every other price type
		// maps to NONE.
		switch (_price_type)
		{
			case GDE_PriceType.GOLD:
				return GDE_ShopSubCategoryType.GOLD;
			case GDE_PriceType.DIA:
				return GDE_ShopSubCategoryType.DIA;
		}
		return GDE_ShopSubCategoryType.NONE;
	}

	/// <summary>
	/// 스타카드 팩 구매 여부
	/// </summary>
	/// <param name="_start_card_id">스타카드 팩ID</param>
	/// <returns></returns>
	public bool IsBuyStarCard(int _start_card_id)
	{
		// True once at least one purchase of that star card pack is counted.
		return 0 < GetBuyStarCardCount(_start_card_id);
	}

	/// <summary>
	/// 리얼캐쉬 구매 여부
	/// </summary>
	/// <param name="_shop_id">상품아이디</param>
	/// <returns></returns>
	public bool IsStore_RealCash(int _shop_id)
	{
		// An unknown shop id yields false rather than throwing.
		GDS_ClientDefine.GDS_Shop Data = GetProduct_ID(_shop_id);

		if(Data != null)
		{
			return Data.PriceType == GDE_PriceType.REAL_CASH;
		}

		return false;
	}

	public bool IsOpenBuyWindow()
	{
		// True if any one of the card pack, star card or normal store buy popups is shown.
		return	AbstractGlobalInstance<WindowOutGameManager>.Get().IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK) ||
				AbstractGlobalInstance<WindowOutGameManager>.Get().IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STORE_BUY_STAR_CARD) ||
				AbstractGlobalInstance<WindowOutGameManager>.Get().IsShownWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_STORE_BUY_NORMAL);
	}

	/// <summary>
	/// 스타카드 품절 메세지 박스
	/// </summary>
	/// <param name="_starCard_id">스타카드 ID</param>
	public void ShowMsgBox_RandomCardSoldOut(int _starCard_id)
	{
		// The per-pack purchase limit is passed as an argument to the localized sold-out text.
		int LimitedPurchaseCount = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetBuyStarCardLimitCount(_starCard_id);
		string Msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_CATEGORY_RANDOMCARD_SOLOUT", LimitedPurchaseCount.ToString());
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_SHOP_BUY_STARCARD", Msg);
	}

	private void NotifyMsgBox_Currency_StartCardID(int _card_id, int _count)
	{
		// The star card path passes the bundle count through, so the gold message uses the bundle
		// price.
		CreateMessageBox(GetProduct_RandomStarcardByID(_card_id), _count);
	}

	private void NotifyMsgBox_Currency_ShopID(int _shop_id)
	{
		// The shop-id path uses the default count of 0.
		CreateMessageBox(GetProduct_ID(_shop_id));
	}

	/// <summary>
	/// 메세지 박스 생성
	/// </summary>
	/// <param name="_shop_data">상점 데이터</param>
	/// <param name="_count">묶음 구입건 카운트</param>
	private void CreateMessageBox(GDS_ClientDefine.GDS_Shop _shop_data, int _count = 0)
	{
		// Records the lacking currency in _notEnoughPriceType before choosing a popup. A null row,
		// or a price type other than gold, dia or poly, shows nothing.
		if (_shop_data != null)
		{
			_notEnoughPriceType = _shop_data.PriceType;
			switch (_notEnoughPriceType)
			{
				case GDE_PriceType.GOLD:
					// Gold goes through TryBuy_NotEnouchGold with the computed price and the gold
					// popup id.
					TryBuy_NotEnouchGold(GetBuyShopPrice(_shop_data, _count), RenneRa.Window.PopUpID.NOT_ENOUGH_GOLD_PURCHASE_DICE, RenneRa.Window.WindowID.NONE);
					break;
				case GDE_PriceType.DIA:
					TryBuy_NotEnouchDia(RenneRa.Window.PopUpID.NOT_ENOUCH_DIA_PURCHASE_DICE);
					break;
				case GDE_PriceType.POLY:
					AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(RenneRa.Window.PopUpID.NOT_ENOUCH_POLY_PURCHASE, LobbyUI.ButtonState.ONE_BTN_PURCHASE, null);
					break;
			}
		}
	}

	private void OnMsgEvent_NotEnoughGold(RenneRa.Window.ButtonID BtnID)
	{
		if (BtnID == RenneRa.Window.ButtonID.BUTTON_ACCEPT)
		{
			// Only the accept button acts; it exchanges the amount held in _notEnouchGold.
			TryBuy_ExchangeGold(_notEnouchGold);
		}
	}

	private void OnMsgEvent_NotEnoughDia(RenneRa.Window.ButtonID BtnID)
	{
		if (BtnID == RenneRa.Window.ButtonID.BUTTON_ACCEPT)
		{
			// All windows are hidden first, then the lobby pages to the store and selects the DIA
			// tab.
			SingletonComponent<WindowEscapeMgr>.Instance.HideAllWindow();

			// 보석 구매 이동
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetDirectPagingScrollView(RenneRa.Window.WindowID.SWIPE_WINDOW_STORE);
			SetSelectSubCategory(GDE_ShopSubCategoryType.DIA);
		}
	}
	//--------------------------------------------------------------



#region --OwnedStarCardSort--
	private class OwnedStarCardSort : IComparer<STARCARD>
	{
		private SortType _SortType;

		public OwnedStarCardSort(SortType SortType)
		{
			_SortType = SortType;
		}
		/// <summary>
		/// Both cards are looked up in GameDB. If either is missing, the pair compares equal.
		/// </summary>
		public int Compare(STARCARD id1, STARCARD id2)
		{

			GDS_ClientDefine.GDS_StarCard Card_1 = common.util.singleton<common.GameDB>.instance.FindStarCard(id1.STARCARD_ID);
			GDS_ClientDefine.GDS_StarCard Card_2 = common.util.singleton<common.GameDB>.instance.FindStarCard(id2.STARCARD_ID);

			if (Card_1 != null && Card_2 != null)
			{

				switch (_SortType)
				{
					// Grade_Down ranks by CardType descending, GRADE descending and STACK_COUNT
					// descending, then STARCARD_ID ascending. Type orders by STARCARD_ID ascending
					// only. Other sort types return 0.
					case SortType.Grade_Down:
						{
							if (Card_2.CardType.CompareTo(Card_1.CardType) == 0)
							{
								if (id2.GRADE.CompareTo(id1.GRADE) == 0)
								{
									if (id2.STACK_COUNT.CompareTo(id1.STACK_COUNT) == 0)
									{
										return id1.STARCARD_ID.CompareTo(id2.STARCARD_ID);
									}
									else
									{
										return id2.STACK_COUNT.CompareTo(id1.STACK_COUNT);
									}
								}
								else
								{
									return id2.GRADE.CompareTo(id1.GRADE);
								}
							}
							else
							{
								return Card_2.CardType.CompareTo(Card_1.CardType);
							}

						}
					case SortType.Type:
						{
							return id1.STARCARD_ID.CompareTo(id2.STARCARD_ID);
						}
				}
			}
			return 0;
		}
	}


	
		
	#endregion

#region --NotOwnedStarCardSort--
	private class NotOwnedStarCardSort : IComparer<GDS_ClientDefine.GDS_StarCard>
	{
		public NotOwnedStarCardSort()
		{

		}
		/// <summary>
		/// Ranks by CardType descending, then ID ascending within a type.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_StarCard id1, GDS_ClientDefine.GDS_StarCard id2)
		{
			if (id2.CardType.CompareTo(id1.CardType) == 0)
			{
				return id1.ID.CompareTo(id2.ID); 
			}
			else
			{
				return id2.CardType.CompareTo(id1.CardType);
			}
		}
	}
#endregion




	//-----------------------------------------------------
	// Search Sort
	//-----------------------------------------------------
#region --OfficeSort--


	private class OfficeSort : IComparer<GDS_ClientDefine.GDS_Office>
	{
		public OfficeSort()
		{

		}
		/// <summary>
		/// Owned offices come first (the reversed bool compare puts true ahead), then ID ascending.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_Office id1, GDS_ClientDefine.GDS_Office id2)
		{
			bool IsOwned1 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedOffice(id1.ID);
			bool IsOwned2 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedOffice(id2.ID);
			if (IsOwned2.CompareTo(IsOwned1) == 0)
			{
				return id1.ID.CompareTo(id2.ID);
			}
			else
			{
				return IsOwned2.CompareTo(IsOwned1);
			}
		}
	}
	
#endregion
	private class SetEffectSort : IComparer<GDS_ClientDefine.GDS_SetBuff>
	{
		public SetEffectSort()
		{

		}
		/// <summary>
		/// Selectable set buffs come first, then higher SetBuff_Grade, then ID ascending. For
		/// example, two selectable buffs of grades 3 and 1 put grade 3 first.
		/// </summary>
		public int Compare(GDS_ClientDefine.GDS_SetBuff id1, GDS_ClientDefine.GDS_SetBuff id2)
		{
			bool isAble1 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSelectableSetEffect(id1.ID);
			bool isAble2 = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSelectableSetEffect(id2.ID);
			if (isAble2.CompareTo(isAble1) == 0)
			{
				if (id2.SetBuff_Grade.CompareTo(id1.SetBuff_Grade) == 0)
				{
					return id1.ID.CompareTo(id2.ID);
				}
				else
				{
					return id2.SetBuff_Grade.CompareTo(id1.SetBuff_Grade);
				}
			}
			else
			{
				return isAble2.CompareTo(isAble1);
			}
		}
	}
}
