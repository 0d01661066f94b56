/*
 * Keeps the lobby's client-side copy of the player's state and keeps it in step with web server
 * replies. That state covers the account record, attendance, mail, rankings, owned collections,
 * friends, shop data and tutorial flags. One of three SetData overloads fills it after a normal
 * login, a dev login or a relogin, in a fixed order, because later steps read the account record
 * stored first. Reset, ranking and gift-box calls send a request through HttpProtocolManager, and
 * the success callbacks act only when result_code is SUCCESS, then apply the reply and refresh
 * lobby windows. The ranking list is cached for one hour of server time before it is requested
 * again.
 */
using System;
using System.Collections.Generic;
using Network.Web.Client;
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;
using Singleton.Data;
using RenneRa.Window;
using common;
using common.dto;
using common.dto.web;
using common.net.msg.web.response;
using common.net.msg.web.request;
using common.util;
using common.util.ext;
using account_login = common.net.msg.web.response.account_login;
using account_login_dev = common.net.msg.web.response.account_login_dev;
using account_relogin = common.net.msg.web.response.account_relogin;
using mail_all_receive = common.net.msg.web.response.mail_all_receive;
using mail_gacha_receive = common.net.msg.web.response.mail_gacha_receive;
using mail_receive = common.net.msg.web.response.mail_receive;

public partial class ClientLobbyStatus
{
	private const string COLLECTION_CARD_ID_KEY = "collection_card_id_";
	private const string CHARACTER_ID_KEY = "Character_ID_";
	private const string DICE_ID_KEY = "Dice_ID_";
	private const string STARCARD_ID_KEY = "StarCard_ID_";
	private const string TUTORIAL_KEY = "First_Time_Play";
	private const string LOBBY_TUTORIAL_KEY = "lobby_tutorial_id_";

	/// <summary>
	/// Server account record that every GetAccount* getter reads. SetAccount stores the reply's
	/// object itself, so later field edits such as SetAccountGold change that same instance.
	/// </summary>
	private ACCOUNT Account;
	private ACCOUNT_ATTENDANCE Account_Attendance;
	/// <summary>
	/// When mail arrives through AddMail, this holds at most one entry per MAIL_UID.
	/// AddMailList_All copies its input as is.
	/// </summary>
	private List<MAIL> OwnedMailList;
	private List<COLLECTION_REWARD> CollectionRewardList;
	/// <summary>
	/// Each ranking list is written only through SetRankingList, so after a load it is sorted by
	/// ascending rank. SetRanking_AllList always empties both club lists.
	/// </summary>
	private List<ranking_user> Ranking_AllList_ThisWeek;
	private List<ranking_user> Ranking_AllList_LastWeek;
	private List<ranking_user> Ranking_ClubList_ThisWeek;
	private List<ranking_user> Ranking_ClubList_LastWeek;
	private List<ranking_user> Ranking_FriendList;

	protected List<CHARACTER> OwnedCharacterList;
	protected List<GDS_Character> AllCharacterList;
	protected List<DICE> OwnedDiceList;
	protected List<GDS_Dice> AllDiceList;

	private List<FRIEND> Friend_List;
	private List<FRIEND> Friend_ResponseList;
	private List<FRIEND> Friend_RequestList;
	private List<FRIEND> Friend_DeleteList;
	private List<FRIEND_RECOMMEND> Friend_RecommendList;
	private List<OnlineFriendData> _onlineFriendList;
	private int _responseCount;
	private long _removeUID;
	private string _errorNickName;
	private bool _isOnlyFriendData;
	private bool _isPartyOrganizer;

	private List<CHARACTER_ITEM> OwnedItemList;
	private List<CHARACTER_ITEM> EquipItemList;

	private List<OFFICE> OwnedOfficeList;
	private List<GDS_Office> AllOfficeList;
	private List<int> OfficeDeployCharIDList;
	private Dictionary<int, bool> RenewalSlotList;

	private List<DECK> UseDeckList;

	private List<STARCARD> OwnedStarCardList;
	private List<GDS_StarCard> AllStarCardList;
	private List<STARCARD_BACK> OwnedStarCardBackList;
	private DateTime RenewalStarCardDate;

	private ACCOUNT_SHOP Account_Shop;
	private List<GDS_Shop> ProductList;
	private List<ACCOUNT_BUY_PRODUCT> ProductPurchaseList;
	private Dictionary<GDE_ShopSubCategoryType, List<GDS_Shop>> _shopCategoryDic;
	private GDE_PriceType _notEnoughPriceType;
	private int _buyStarCardID;
	private long _notEnouchGold;
	private WindowID _renewalWindowID;

	/// <summary>
	/// Keyed by tutorial chapter number 1 to 3. Both dictionaries start with every chapter false,
	/// and the SetData_Tutorial* calls at login update them.
	/// </summary>
	protected Dictionary<int, bool> CompleteTutorial;
	protected Dictionary<int, bool> GetTutorialReward;
	private WindowID[] _lobbyTutorialList;

	/// <summary>
	/// Creates every collection empty and the account and attendance records blank, so getters and
	/// Add* methods have objects to work on before any login reply arrives.
	/// </summary>
	public ClientLobbyStatus()
	{
		OwnedCharacterList = new List<CHARACTER>();
		AllCharacterList = new List<GDS_Character>();
		
		OwnedDiceList = new List<DICE>();
		AllDiceList = new List<GDS_Dice>();
		
		Friend_List = new List<FRIEND>();
		Friend_ResponseList = new List<FRIEND>();
		Friend_RequestList = new List<FRIEND>();
		Friend_DeleteList = new List<FRIEND>();
		Friend_RecommendList = new List<FRIEND_RECOMMEND>();
		_onlineFriendList = new List<OnlineFriendData>();
		_errorNickName = string.Empty;
		
		OwnedItemList = new List<CHARACTER_ITEM>();
		EquipItemList = new List<CHARACTER_ITEM>();
		
		OwnedOfficeList = new List<OFFICE>();
		AllOfficeList = new List<GDS_Office>();
		
		OfficeDeployCharIDList = new List<int>();
		RenewalSlotList = new Dictionary<int, bool>();

		UseDeckList = new List<DECK>();

		OwnedStarCardList = new List<STARCARD>();
		AllStarCardList = new List<GDS_StarCard>();

		OwnedStarCardBackList = new List<STARCARD_BACK>();
		
		Account_Shop = new ACCOUNT_SHOP();
		ProductList = new List<GDS_Shop>();
		ProductPurchaseList = new List<ACCOUNT_BUY_PRODUCT>();
		_shopCategoryDic = new Dictionary<GDE_ShopSubCategoryType, List<GDS_Shop>>();

		CompleteTutorial = new Dictionary<int, bool>()
		{
			{ 1, false },
			{ 2, false },
			{ 3, false },
		};
		GetTutorialReward = new Dictionary<int, bool>()
		{
			{ 1, false },
			{ 2, false },
			{ 3, false },
		};

		_lobbyTutorialList = new WindowID[]
		{
			WindowID.SWIPE_WINDOW_WORLDTOUR,
			WindowID.SWIPE_WINDOW_CARDDECK,
			WindowID.SWIPE_WINDOW_STORE,
			WindowID.SWIPE_WINDOW_CHARACTER,
			WindowID.RELATED_WORLDTOUR_CRAFT,
		};

		Account = new ACCOUNT();
		Account_Attendance = new ACCOUNT_ATTENDANCE();
		OwnedMailList = new List<MAIL>();

		CollectionRewardList = new List<COLLECTION_REWARD>();
		
		Ranking_AllList_ThisWeek = new List<ranking_user>();
		Ranking_AllList_LastWeek = new List<ranking_user>();
		Ranking_ClubList_ThisWeek = new List<ranking_user>();
		Ranking_ClubList_LastWeek = new List<ranking_user>();
		Ranking_FriendList = new List<ranking_user>();

		AllSetEffectList = new List<GDS_SetBuff>();
	}

	/// <summary>
	/// Applies a full login reply. Account is stored first because SetData_GiftBox and the MyID
	/// assignment below read its fields.
	/// </summary>
	public void SetData(account_login response)
	{
		Account = response.account_info;
		Account_Attendance = response.attendance_info;
		SetResponseCount(Account.FRIEND_RESPONSE_COUNT);

		// The reply carries a bool but SetRankingRewardFlag takes a byte, so true becomes 1, which
		// makes rankingRewardFlag true, and false becomes 0.
		SetRankingRewardFlag((byte)(response.ranking_reward ? 1 : 0));
		nextResetDate = response.next_withdrawal_date;

		SetData_Office(response);
		SetData_StarCard(response);
		SetData_Character(response);
		SetData_Dice(response);
		SetData_Item(response);
		// Must stay after the Account assignment, since it reads the free-box date, daily win
		// count and bonus-box date from Account.
		SetData_GiftBox();
		SetData_Collection(response.collection_reward_list);

		// 에러방지용 싱글턴
		SingletonData<SceneSharedData>.Instance.MyID = Account.ACCOUNT_UID;
		
		// Replaces the mailbox outright rather than merging, so mail kept from an earlier session
		// is dropped.
		AddMailList_All(response.mail_list);

		// Packs the two mission fields of the reply into one data object for MissionMgr.Init.
		common.dto.mission.data missionData = new common.dto.mission.data();
		missionData.items = response.mission_items;
		missionData.stats = response.mission_stats;

		SingletonData<MissionMgr>.Instance.Init(missionData);

		// A friend-list request goes out only when the account's STAGE_UID is zero or negative.
		RequestFreindAllList(response.account_info.STAGE_UID);
		
		SetData_TutorialComplete(response.tutorial_chapter_list);

		SetData_TutorialReward(response.tutorial_chapter_rewarded_list);
	}

	/// <summary>
	/// Same steps and order as the account_login overload, applied to a dev login reply.
	/// </summary>
	public void SetData(account_login_dev response)
	{
		Account = response.account_info;
		Account_Attendance = response.attendance_info;
		SetResponseCount(Account.FRIEND_RESPONSE_COUNT);

		SetRankingRewardFlag((byte)(response.ranking_reward ? 1 : 0));
		nextResetDate = response.next_withdrawal_date;
		
		SetData_Office(response);

		SetData_StarCard(response);
		SetData_Character(response);
		SetData_Dice(response);
		SetData_Item(response);
		SetData_GiftBox();
		SetData_Collection(response.collection_reward_list);

		// 에러방지용 싱글턴
		SingletonData<SceneSharedData>.Instance.MyID = Account.ACCOUNT_UID;

		AddMailList_All(response.mail_list);

		common.dto.mission.data missionData = new common.dto.mission.data();
		missionData.items = response.mission_items;
		missionData.stats = response.mission_stats;
		
		SingletonData<MissionMgr>.Instance.Init(missionData);

		RequestFreindAllList(response.account_info.STAGE_UID);

		SetData_TutorialComplete(response.tutorial_chapter_list);

		SetData_TutorialReward(response.tutorial_chapter_rewarded_list);
	}

	/// <summary>
	/// Same as the login overloads except that the ranking reward flag is not touched, so it keeps
	/// whatever value the previous login set.
	/// </summary>
	public void SetData(account_relogin response)
	{
		Account = response.account_info;
		Account_Attendance = response.attendance_info;
		SetResponseCount(Account.FRIEND_RESPONSE_COUNT);

		nextResetDate = response.next_withdrawal_date;
		
		SetData_Office(response);

		SetData_StarCard(response);
		SetData_Character(response);
		SetData_Dice(response);
		SetData_Item(response);
		SetData_GiftBox();
		SetData_Collection(response.collection_reward_list);

		// 에러방지용 싱글턴
		SingletonData<SceneSharedData>.Instance.MyID = Account.ACCOUNT_UID;

		AddMailList_All(response.mail_list);

		common.dto.mission.data missionData = new common.dto.mission.data();
		missionData.items = response.mission_items;
		missionData.stats = response.mission_stats;
		
		SingletonData<MissionMgr>.Instance.Init(missionData);

		RequestFreindAllList(response.account_info.STAGE_UID);

		SetData_TutorialComplete(response.tutorial_chapter_list);

		SetData_TutorialReward(response.tutorial_chapter_rewarded_list);
	}

	/// <summary>
	/// A stage ID of 0 or -1 triggers TryFriend_AllList(true), while an ID of 5 sends nothing.
	/// </summary>
	private void RequestFreindAllList(long _stage_id)
	{
		if (_stage_id <= 0)
		{
			TryFriend_AllList(true);
		}
	}

	//==============================================
	// 계정 초기화
	//==============================================
	public System.DateTime nextResetDate { get; private set; }

	/// <summary>
	/// True once server time reaches nextResetDate, with ties counting as reached. Before any
	/// SetData, nextResetDate is default(DateTime) with 0 ticks, so this returns true.
	/// </summary>
	public bool CheckResetAccount()
	{
		return nextResetDate.Ticks <= AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks;
	}

	/// <summary>
	/// Starts the reset flow: a withdrawal request, then on success DoResetAccount closes the reset
	/// popup and shows a one-button restart popup.
	/// </summary>
	public void TryResetAccount()
	{
		OnRequest_ResetAccount();
	}

	private void DoResetAccount()
	{
		AbstractGlobalInstance<WindowOutGameManager>.Get().HideWindowLobby(WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT, true);
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(OnMsgEvent_Restart, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[]{"LOBBY_OPTION_RESTART", "LOBBY_OPTION_RESTART_GAMEINITIALIZE"});
	}

	/// <summary>
	/// Only the confirm button resets the game options, and any other button id is ignored.
	/// </summary>
	void OnMsgEvent_Restart(ButtonID _btn_id)
	{
		if (_btn_id == ButtonID.BUTTON_CONFIRM)
		{
			GameOption.Reset();
		}
	}

	private void OnRequest_ResetAccount()
	{
		common.net.msg.web.request.withdrawal sendMessage = new common.net.msg.web.request.withdrawal();
		if (null != sendMessage)
		{
			HttpProtocolManager.GetInstance().Request(sendMessage, OnSuccess_ResetAccount, null, true);
		}
	}

	/// <summary>
	/// A reply that is not SUCCESS is ignored, so no restart popup appears and local state is
	/// unchanged.
	/// </summary>
	private void OnSuccess_ResetAccount(common.net.msg.web.response.header response)
	{
		if (common.net.msg.web.result.SUCCESS == response.result_code)
		{
			common.net.msg.web.response.withdrawal responseMassage = response as common.net.msg.web.response.withdrawal;

			DoResetAccount();
		}
	}

	//==============================================
	// MDB 세팅 (개발 환경 용)
	//==============================================
	public void SetMDBData()
	{
		SetAllCharacterList();
		SetAllDiceList();
		SetAllSetEffectList();
		SetAllStarCardList();
		SetAllOfficeList();
	}

	List<GDS_SetBuff>	AllSetEffectList;
	void SetAllSetEffectList()
	{
		// GameDB fills the list passed by ref, which is the one the constructor created.
		common.util.singleton<GameDB>.instance.GetAllSetEffect(ref AllSetEffectList);
	}

	public List<GDS_SetBuff> GetAllSetEffectList()
	{
		return AllSetEffectList;
	}

	public void SetAccount(ACCOUNT Account)
	{
		this.Account = Account;
	}

	public void SetAccountGold(long Gold)
	{
		Account.GOLD = Gold;
	}

	public void SetAccountFreeDia(int Dia)
	{
		Account.FREE_DIA = Dia;
	}

	public void SetAccountNickName(string NickName)
	{
		Account.NICKNAME = NickName;
	}
	
	public long GetAccountSerialID()
	{
		return Account.ACCOUNT_UID;
	}

	public int GetAccountCharacterID()
	{
		return Account.USE_CHARACTER_ID;
	}
	
	public long GetAccountGold()
	{
		return Account.GOLD;
	}
	
	public long GetAccountPoly()
	{
		return Account.POLY;
	}
	
	public int GetAccountStarDust()
	{
		return Account.STAR_DUST;
	}
	
	/// <summary>
	/// Adds paid and free diamonds, so 100 CASH_DIA plus 20 FREE_DIA returns 120.
	/// </summary>
	public int GetAccountCashSum()
	{
		return Account.CASH_DIA + Account.FREE_DIA;
	}
	
	public string GetAccountNickName()
	{
		return Account.NICKNAME;
	}
	
	public GDE_UserGrade GetAccountUserGrade()
	{
		
		return Account.USER_GRADE_ID;
	}
	
	public int GetMcc()
	{
		return Account.MCC;
	}
	
	public int GetNeedReview()
	{
		return Account.WRITE_REVIEW;
	}
	
	public int GetAccountLevel()
	{
		return Account.LEV;
	}
	
	public int GetAccountExp()
	{
		return Account.EXP;
	}
	
	public int GetWinCount()
	{
		return Account.ACCUM_WIN_COUNT;
	}

	public int GetBonusBoxRewardCount()
	{
		return Account.BONUS_BOX_REWARD_COUNT;
	}

	public DateTime GetBonusBoxReward_LastOpenTime()
	{
		return Account.LAST_OPEN_BONUS_BOX_DATE;
	}
	
	// 치트 사용 권한
	public bool IsUseCheatKey()
	{
		// Only an ISADMIN value of exactly 1 grants cheat use, so 0 or 2 return false.
		return Account.ISADMIN == 1;
	}

	#region mail

	/// <summary>
	/// Clears the mailbox, then appends the given list without checking MAIL_UID for duplicates.
	/// </summary>
	public void AddMailList_All(List<MAIL> _list)
	{
		OwnedMailList.Clear();
		OwnedMailList.AddRange(_list);
	}

	public void AddMailList(List<MAIL> _list)
	{
		if(null == _list)
		{
			return;
		}

		for (int i = 0, iMax = _list.Count; i < iMax; i++)
		{
			AddMail(_list[i]);
		}
	}

	/// <summary>
	/// Works as an upsert by MAIL_UID: a known uid is replaced in place, keeping its list position,
	/// and a new uid is appended at the end.
	/// </summary>
	public void AddMail(MAIL _mail)
	{
		if(null == _mail)
		{
			return;
		}

		int index = OwnedMailList.FindIndex((data) => data.MAIL_UID == _mail.MAIL_UID);
		if(0 <= index)
		{
			OwnedMailList[index] = _mail;
		}
		else
		{
			OwnedMailList.Add(_mail);
		}
	}

	/// <summary>
	/// Removes only the first mail with this uid. The loop bound is read before removal, but the
	/// break right after RemoveAt stops the loop before that bound can go stale. Pass false to skip
	/// the mailbox window refresh when removing many mails in a batch.
	/// </summary>
	public void RemoveMail(long _mail_id, bool _is_update = true)
	{
		for (int i = OwnedMailList.Count, j = 0; j < i; j++)
		{
			if(OwnedMailList[j].MAIL_UID == _mail_id)
			{
				OwnedMailList.RemoveAt(j);
				break;
			}
		}

		if(_is_update)
		{
			AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_MAIL_BOX, -1);
		}
	}

	/// <summary>
	/// Removes every mail except box-type attachments. The i-- after RemoveAt makes the element
	/// shifted into slot i get checked. For [gold, box, dia], gold is removed, box is kept at index
	/// 0, and dia is removed at index 1.
	/// </summary>
	public void RemoveAllMail()
	{
		for (int i = 0; i < OwnedMailList.Count; i++)
		{
			if(IsMailAllReceive_ExceptType((GDE_RewardType)OwnedMailList[i].ATTACH_TYPE))
			{
				continue;
			}

			OwnedMailList.RemoveAt(i);
			i--;
		}

		AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(WindowID.RELATED_WORLDTOUR_MAIL_BOX, -1);
	}

	/// <summary>
	/// Applies the server's account, shop, character, dice and star card data. It then shows the
	/// received items before RemoveAllMail drops, locally, the same non-box mails that
	/// IsMailAllReceive counts.
	/// </summary>
	public void DoMail_AllReceiveReward(mail_all_receive _response)
	{
		SetAccount(_response.account_info);
		RenewalAccountShop(_response.account_shop_info);
		RenewalCharacterList(_response.character_list);
		RenewalDiceList(_response.dice_list);
		RenewalStarCardList(_response.starcard_list);
		RenewalStarCardBackList(_response.starcard_back_list);
		
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMailBox_GetItemList(_response.remove_mail_info);

		RemoveAllMail();

		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_AllSwipeWindow();

		// 임무 업적 체크
		SingletonData<MissionMgr>.Instance.TryMission_Completeion(false);
	}

	public void DoMail_GachaReceiveReward(mail_gacha_receive _response)
	{
		SetAccount(_response.account_info);
		RenewalStarCardList(_response.starcard_list);
		RenewalCharacter(_response.character_info);
		AddDice(_response.dice_info);
		SetOwnedItemList(_response.item_list);

		RemoveMail(_response.remove_mail_info.MAIL_UID, true);

		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_AllSwipeWindow();

		// 임무 업적 체크
		SingletonData<MissionMgr>.Instance.TryMission_Completeion(false);

		// The gacha popup is initialised and shown only if the window exists and is not already
		// showing, so an open popup is not re-initialised.
		UI_PopUpWindow_Gacha gacha = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(WindowID.POPUP_WINDOW_GACHA) as UI_PopUpWindow_Gacha;
		if (null != gacha && false == gacha.IsShown)
		{
	    	gacha.Init(_response);
	    	AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_GACHA, true);
		}
	}

	/// <summary>
	/// Chooses what to update from the attachment type. Currency-like types replace the whole
	/// account record. Box types match no case, so no state changes here, but the mail is still
	/// removed and the windows refreshed.
	/// </summary>
	public void DoMail_ReceiveReward(mail_receive _response)
	{
		GDE_RewardType rewardType = (GDE_RewardType)_response.remove_mail_info.ATTACH_TYPE;
		switch(rewardType)
		{
		case GDE_RewardType.GOLD:
		case GDE_RewardType.POLY:
		case GDE_RewardType.DIA:
		case GDE_RewardType.UID_USER_ACHIEVE:
		case GDE_RewardType.UID_REVISION:
            SetAccount(_response.account_info);
			break;

		case GDE_RewardType.UID_CHARACTER:
			AddCharacter(_response.character_info);
			break;

		case GDE_RewardType.UID_DICE:
            AddDice(_response.dice_info);
			break;

		case GDE_RewardType.UID_STARCARD:
			AddStarCard(_response.starcard_info);
			break;

		case GDE_RewardType.UID_EQUIP:
			SetOwnedItem(_response.item_info);
			break;

		case GDE_RewardType.UID_STARCARD_BACK:
			SetOwnedStarCardBack(_response.starcard_back_info);
            break;
		}

		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMailBox_GetItemList(_response.remove_mail_info);
		RemoveMail(_response.remove_mail_info.MAIL_UID, true);

		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_RewardType(rewardType);
		AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_WORLDTOUR);

		// 임무 업적 체크
		SingletonData<MissionMgr>.Instance.TryMission_Completeion(false);
	}

	// 수령 기간이 지난 우편물이 있는지 검사
	public bool CheckTimeOver_MailList(out int _del_count)
	{
		_del_count = 0;
		MAIL mail = null;
		for(int i = 0; i < OwnedMailList.Count; i++)
		{
			mail = OwnedMailList[i];
			if(null == mail)
			{
				continue;
			}
			else if(false == UIUtility.IsRemainTime(mail.CREATE_DATE.Ticks, mail.EXPIRE_TIME))
			{
				RemoveMail(mail.MAIL_UID, false);
				i--;
				_del_count++;
			}
		}
		// Returns true when at least one expired mail was removed.
		return 0 < _del_count;
	}

	/// <summary>
	/// Returns null for any index outside 0 to Count-1, including negative ones.
	/// </summary>
	public MAIL FindMailData(int _index)
	{
		int count = OwnedMailList.Count;
		if(0 <= _index && _index < count)
		{
			return OwnedMailList[_index];
		}
		return null;
	}

	/// <summary>
	/// True when at least one mail is not a box type, meaning receive-all has something to take. An
	/// empty mailbox or one with only boxes gives false.
	/// </summary>
	public bool IsMailAllReceive()
	{
		for (int i = OwnedMailList.Count, j = 0; j < i; j++)
		{
			if(false == IsMailAllReceive_ExceptType((GDE_RewardType)OwnedMailList[j].ATTACH_TYPE))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Box, lucky box and select box types, in single and set form, return true. These types are
	/// skipped by receive-all and RemoveAllMail and stay in the mailbox.
	/// </summary>
	public bool IsMailAllReceive_ExceptType(GDE_RewardType _reward_type)
	{
		switch(_reward_type)
		{
		case GDE_RewardType.UID_BOX:
		case GDE_RewardType.UID_BOXSET:
		case GDE_RewardType.UID_LUCKYBOX:
		case GDE_RewardType.UID_LUCKYBOXSET:
		case GDE_RewardType.UID_SELECTBOX:
		case GDE_RewardType.UID_SELECTBOXSET:
			return true;

		default:
			return false;
		}
	}

	// 우편물 개수
	public int GetMailCount()
	{
		return (OwnedMailList != null ? OwnedMailList.Count : 0);
	}

	#endregion

	#region get attach item

	/// <summary>
	/// Currency-like rewards take their amount from _value1. Single items count as 1, star cards
	/// take their count from _value2, and any other type gives 0. For a star card with value1 12
	/// and value2 3, this returns 3 while GetItemID returns 12.
	/// </summary>
	public int GetItemCount(GDE_RewardType _type, int _value1, int _value2)
	{
		int count = 0;

		switch (_type)
		{
		case GDE_RewardType.GOLD:
		case GDE_RewardType.POLY:
		case GDE_RewardType.DIA:
		case GDE_RewardType.UID_USER_ACHIEVE:
		case GDE_RewardType.UID_REVISION:
			count = _value1;
			break;

		case GDE_RewardType.UID_CHARACTER:
		case GDE_RewardType.UID_DICE:
		case GDE_RewardType.UID_EQUIP:
		case GDE_RewardType.UID_BOX:
		case GDE_RewardType.UID_BOXSET:
		case GDE_RewardType.UID_LUCKYBOX:
		case GDE_RewardType.UID_LUCKYBOXSET:
		case GDE_RewardType.UID_SELECTBOX:
		case GDE_RewardType.UID_SELECTBOXSET:
		case GDE_RewardType.UID_STARCARD_BACK:
			count = 1;
			break;

		case GDE_RewardType.UID_STARCARD:
			count = _value2;
			break;
		}

		return count;
	}

	/// <summary>
	/// Only character, dice, star card, equipment and star card back rewards carry an ID in
	/// _value1. Every other type returns 0.
	/// </summary>
	public int GetItemID(GDE_RewardType _type, int _value1)
	{
		int id = 0;

		switch (_type)
		{
		case GDE_RewardType.UID_CHARACTER:
		case GDE_RewardType.UID_DICE:
		case GDE_RewardType.UID_STARCARD:
		case GDE_RewardType.UID_EQUIP:
		case GDE_RewardType.UID_STARCARD_BACK:
			id = _value1;
			break;
		}

		return id;
	}

	#endregion

	#region attendance

	public bool isAttendReward
	{
		// True for any positive REWARD_FLAG, and false for 0 or below.
		get { return 0 < Account_Attendance.REWARD_FLAG; }
	}
	
	public int curAttendDay
	{
		get { return Account_Attendance.ATTENDANCE_COUNT; }
	}

	#endregion

	#region ranking
	public System.DateTime rankingSeasonEndTime {private set; get;}
	public int MyCurrentRank {set; get;}

	public bool rankingRewardFlag {private set; get;}
	/// <summary>
	/// Server-time tick count at which the cached ranking may be fetched again. It is 0 until the
	/// first successful fetch.
	/// </summary>
	private long _refreshRankingListTick {set; get;}

	private void SetRankingRewardFlag(byte _flag)
	{
		rankingRewardFlag = 0 < _flag;
	}

	private void SetRanking_AllList(common.net.msg.web.response.get_ranking_list _response)
	{
		MyCurrentRank = _response.curr_rank;
		SetRankingList(Ranking_AllList_ThisWeek, _response.snapshot.ranking);
		SetRankingList(Ranking_AllList_LastWeek, _response.prev_snapshot.ranking);
		SetRankingList(Ranking_ClubList_ThisWeek, null);
		SetRankingList(Ranking_ClubList_LastWeek, null);
		SetRankingList(Ranking_FriendList, _response.friend_snapshot.ranking);
	}

	/// <summary>
	/// A null or empty server list leaves the target empty, and sorting then does nothing.
	/// </summary>
	private void SetRankingList(List<ranking_user> _list, List<ranking_user> _server_list)
	{
		_list.Clear();
		if(null != _server_list && 0 < _server_list.Count)
		{
			_list.AddRange(_server_list);
		}

		SortRankList(_list);
	}

	private void SortRankList(List<ranking_user> _list)
	{
		if(IsRankingList(_list))
		{
			// Sorts by ascending rank, so rank 1 comes first.
			_list.Sort((x, y)=>{ return x.rank.CompareTo(y.rank); });
		}
	}

	/// <summary>
	/// Returns null rather than an empty list when there are no entries, so callers must check for
	/// null.
	/// </summary>
	public List<ranking_user> GetRanking_AllList(bool _is_this_week)
	{
		if(_is_this_week)
		{
			return IsRankingList(Ranking_AllList_ThisWeek) ? Ranking_AllList_ThisWeek : null;
		}
		else
		{
			return IsRankingList(Ranking_AllList_LastWeek) ? Ranking_AllList_LastWeek : null;
		}
	}

	public List<ranking_user> GetRanking_ClubList(bool _is_this_week)
	{
		if(_is_this_week)
		{
			return IsRankingList(Ranking_ClubList_ThisWeek) ? Ranking_ClubList_ThisWeek : null;
		}
		else
		{
			return IsRankingList(Ranking_ClubList_LastWeek) ? Ranking_ClubList_LastWeek : null;
		}
	}

	public List<ranking_user> GetRanking_FriendList()
	{
		return IsRankingList(Ranking_FriendList) ? Ranking_FriendList : null;
	}

	/// <summary>
	/// A new fetch is allowed when ranking has never been loaded, or when server time has reached
	/// the stored expiry.
	/// </summary>
	private bool CheckRefreshRanking()
	{
		if(_refreshRankingListTick <= 0)
		{
			return true;
		}

		if(_refreshRankingListTick <= AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks)
		{
			return true;
		}

		return false;
	}

	private bool IsRankingList(List<ranking_user> _list)
	{
		return (null != _list && 0 < _list.Count);
	}
	#endregion

	#region ranking_all
	/// <summary>
	/// Within the cache window this reopens the ranking window with the stored lists and sends no
	/// request.
	/// </summary>
	public void TryRanking_AllList()
	{
		if(CheckRefreshRanking())
		{
			OnRequest_RankingAllList();
		}
		else
		{
			AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowRanking();
		}
	}

	private void DoRanking_AllList(common.net.msg.web.response.get_ranking_list _response)
	{
		// Sets the expiry one hour ahead, which is 36,000,000,000 ticks. A fetch at 10:00 server
		// time blocks refetching until 11:00.
		_refreshRankingListTick = AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks + new TimeSpan(1, 0, 0).Ticks;
		// The season end time is taken from this week's snapshot.
		rankingSeasonEndTime = _response.snapshot.end_time;

		SetRanking_AllList(_response);

		// 창표시
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowRanking();
	}
	
	#endregion

	#region ranking_reward
	public void TryRanking_Rewad()
	{
		OnRequest_RankingReward();
	}

	/// <summary>
	/// Clears the reward flag before applying the returned account and shop records, then shows the
	/// reward popup with rank and score.
	/// </summary>
	private void DoRanking_Rewad(ACCOUNT _account, ACCOUNT_SHOP _account_shop, int _rank, long _score)
	{
		rankingRewardFlag = false;
		SetAccount(_account);
		SetAccount_Shop(_account_shop);

		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowRanking_Reward(_rank, _score);		
	}
	
	#endregion

	void OnRequest_RankingAllList()
	{
		common.net.msg.web.request.get_ranking_list sendMessage = new common.net.msg.web.request.get_ranking_list();
		if (null != sendMessage)
		{
			HttpProtocolManager.GetInstance().Request(sendMessage, OnSuccess_RankingAllList, null, true);
		}
	}

	void OnSuccess_RankingAllList(common.net.msg.web.response.header response)
	{
		if (common.net.msg.web.result.SUCCESS == response.result_code)
		{
			common.net.msg.web.response.get_ranking_list responseMessage = response as common.net.msg.web.response.get_ranking_list;

			DoRanking_AllList(responseMessage);
		}
	}

    void OnRequest_RankingReward()
	{
		common.net.msg.web.request.get_ranking_reward sendMessage = new common.net.msg.web.request.get_ranking_reward();
		if (null != sendMessage)
		{
			HttpProtocolManager.GetInstance().Request(sendMessage, OnSuccess_RankingReward, null, true);
		}
	}

	void OnSuccess_RankingReward(common.net.msg.web.response.header response)
	{
		if (common.net.msg.web.result.SUCCESS == response.result_code)
		{
			common.net.msg.web.response.get_ranking_reward responseMessage = response as common.net.msg.web.response.get_ranking_reward;
			
			// The reply's poly value is what the reward popup receives as the score.
			DoRanking_Rewad(responseMessage.account_info, responseMessage.account_shop_info, responseMessage.rank, responseMessage.poly);
		}
	}
	
	
	/// <summary>
	/// Pushes the account's gift-box dates and counts into the shared data of the three gift-box UI
	/// components.
	/// </summary>
	void SetData_GiftBox()
	{
		UIComponent_RelatedWorldTour_GiftBoxFree.data.SetData(Account.LAST_OPEN_FREE_BOX_DATE);
		UIComponent_RelatedWorldTour_GiftBoxWin.data.SetData(Account.DAILY_WIN_COUNT, Account.PREMIUM_BOX_REWARDED);
		UIComponent_RelatedWorldTour_GiftBoxADS.data.SetData(Account.LAST_OPEN_BONUS_BOX_DATE);
	}

	/// <summary>
	/// Returns at once while any HTTP request is still waiting for its response, so repeated taps
	/// do not send a second open request.
	/// </summary>
	public void OnRequest_GiftBox(int _product_id)
	{
		if(HttpProtocolManager.GetInstance().IsWaitingResponse)
		{
			return;
		}

		common.net.msg.web.request.gift_box_open sendMessage = new common.net.msg.web.request.gift_box_open();
		if (null != sendMessage)
		{
			sendMessage.product_id = _product_id;
			HttpProtocolManager.GetInstance().Request(sendMessage, OnSuccess_GiftBox, null, true);
		}
	}
}
