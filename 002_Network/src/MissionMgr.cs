/*
 * Keeps the player's mission progress from the web server: stat counters, completion records, and
 * mission IDs still waiting for a completion popup. It also turns the mission table into
 * per-category display rows. InitData clears the categories, regroups every table entry by
 * category and type, and builds rows from the current completion data. Init, AddComplete and the
 * web callbacks replace or update the server data; AddComplete also rebuilds all rows.
 * SetCurViewList picks one category's rows for index-based access. After a response, the callbacks
 * open lobby or in-game windows depending on the current scene.
 */
using System.Linq;
using System.Collections.Generic;

using common.dto.mission;
using Client_MissionData;

public class MissionMgr : Singleton.Data.SingletonData<MissionMgr>
{		
	/// <summary>
	/// Server stat counters, looked up by stat enum; a mission's current count is the value of its
	/// mapped stat.
	/// </summary>
	private List<common.dto.mission.stat> _statList				= new List<common.dto.mission.stat>();
	/// <summary>
	/// Completion records by mission ID; a record's presence means complete, and its rewarded flag
	/// means the reward was taken.
	/// </summary>
	private List<common.dto.mission.item> _completeList			= new List<common.dto.mission.item>();
	/// <summary>
	/// IDs completed but not yet rewarded, in record order; the auto popup always shows the first
	/// one.
	/// </summary>
	private List<int> _showCompleteList							= new List<int>();
	
	/// <summary>
	/// Rows per category; the MISSIONCATEGORY_NONE entry gathers rewarded non-daily missions moved
	/// out of their own category.
	/// </summary>
	private Dictionary<GDE_Mission_Category, MissionCategoryData> _missionCategoryDic	= new Dictionary<GDE_Mission_Category, MissionCategoryData>();
	/// <summary>
	/// Holds the selected category's own list object, not a copy, so rebuilding that category's
	/// rows shows through here.
	/// </summary>
	private List<ViewData_Mission> _curViewList	= null;
	public int curViewListCount { get { return isCurViewList ? _curViewList.Count : 0; } }
	public bool isCurViewList { get { return null != _curViewList && 0 < _curViewList.Count; } }

	/// <summary>
	/// Set by TryMission_Completeion and read when the response arrives, to choose which lobby UI
	/// update to run.
	/// </summary>
	private bool _isShowMission = false;
	public GDE_Mission_Category curCategory { get; set; }

	protected override bool InitInstance()
	{
		return true;
	}

	protected override void ReleaseInstance()
	{
	}

	public void InitData()
	{
		ClearData();
		Init_GDSData();
		// Rows are built from the completion list as loaded at this moment.
		Init_ViewData();
	}

	private void Init_GDSData()
	{
		List<GDS_ClientDefine.GDS_Mission> gds_mission_list = common.util.singleton<common.GameDB>.instance.DB_Mission.DataList.Values.ToList();
		for(int i = gds_mission_list.Count, loop = 0; loop < i; ++loop)
		{
			AddCategoryType(gds_mission_list[loop]);
		}

		// Sorting by ID must come before rows are built, since SetVewList treats list order as
		// chain order.
		AlingGDSMission();

		// Empty bucket that AddViewData_Complete fills while the other categories are walked.
		_missionCategoryDic.Add(GDE_Mission_Category.MISSIONCATEGORY_NONE, new MissionCategoryData());
	}

	private void Init_ViewData()
	{
		if(null == _missionCategoryDic || _missionCategoryDic.Count <= 0)
			return;

		Dictionary<GDE_Mission_Category, MissionCategoryData>.Enumerator enumerator = _missionCategoryDic.GetEnumerator();
		while(enumerator.MoveNext())
		{
			// NONE is not walked itself and its rows are not cleared here; since
			// AddViewData_Complete matches by ID, each rebuild updates those rows instead of
			// duplicating them.
			if(enumerator.Current.Key != GDE_Mission_Category.MISSIONCATEGORY_NONE)
				SetVewList(enumerator.Current.Value);
		}

		AlingViewDataList();
	}

	/// <summary>
	/// Walks each type list in ID order. An entry with a prerequisite appears only once that
	/// prerequisite has a completion record. An entry without one is shown or routed by its own
	/// completion. Example: IDs 101, 102, 103 with 101 rewarded and 102 incomplete: 101 moves to
	/// NONE, 102 gets a row, and 103 is never reached.
	/// </summary>
	private void SetVewList(MissionCategoryData _category_data)
	{
		if(null == _category_data)
			return;

		if(null == _category_data.missionGDSDic || _category_data.missionGDSDic.Count < 0)
			return;

		_category_data.ClearViewData();
		
		Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>>.Enumerator enumerator = _category_data.missionGDSDic.GetEnumerator();
		while(enumerator.MoveNext())
		{
			List<GDS_ClientDefine.GDS_Mission> list = enumerator.Current.Value;
			if(list.Count <= 0) continue;

			int count = list.Count;
			for(int i = 0; i < count; ++i)
			{
				// appear
				if(0 < list[i].Appear_ReqMissionID)
				{
					if(IsMissionComplete(list[i].Appear_ReqMissionID))
						AddviewData_Reward(_category_data, list[i]);
				}
				else
				{
					 
					if(IsMissionComplete(list[i].ID))
					{
						// A completed repeating mission keeps its row in its own category instead
						// of going through the reward routing.
						if(list[i].RepeatType == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY)
						{
							_category_data.AddViewData(list[i]);
						}
						else
						{
							AddviewData_Reward(_category_data, list[i]);
						}
					}
					else
					{
						_category_data.AddViewData(list[i]);

						// For non-daily chains only the first unfinished mission is shown; daily
						// lists are walked to the end.
						if(list[i].MissionCategory != GDE_Mission_Category.MISSIONCATEGORY_DAILYMISSION)
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// An unrewarded mission stays in its category so it can be claimed; a rewarded daily one also
	/// stays, and a rewarded non-daily one moves to NONE.
	/// </summary>
	private void AddviewData_Reward(MissionCategoryData _category_data, GDS_ClientDefine.GDS_Mission _script)
	{
		if(IsMissionReward(_script.ID))
		{
			if(_script.MissionCategory == GDE_Mission_Category.MISSIONCATEGORY_DAILYMISSION)
				_category_data.AddViewData(_script);
			else
				AddViewData_Complete(_script);
		}
		else
		{
			_category_data.AddViewData(_script);
		}
	}

	/// <summary>
	/// Matches by ID, so NONE holds one row per mission; creates the bucket if it is missing.
	/// </summary>
	private void AddViewData_Complete(GDS_ClientDefine.GDS_Mission _script)
	{
		MissionCategoryData category_data;
		if(_missionCategoryDic.TryGetValue(GDE_Mission_Category.MISSIONCATEGORY_NONE, out category_data))
		{
			category_data.AddViewData(_script, true);
		}
		else
		{
			category_data = new MissionCategoryData();
			category_data.AddViewData(_script, true);
			_missionCategoryDic.Add(GDE_Mission_Category.MISSIONCATEGORY_NONE, category_data);
		}
	}
	
	private void AddCategoryType(GDS_ClientDefine.GDS_Mission _script)
	{
		if(null == _script)
			return;

		MissionCategoryData category_data;
		if(_missionCategoryDic.TryGetValue(_script.MissionCategory, out category_data))
		{
			category_data.AddGDSMission(_script);
		}
		else
		{
			category_data = new MissionCategoryData();
			category_data.AddGDSMission(_script);
			_missionCategoryDic.Add(_script.MissionCategory, category_data);
		}
	}

	private void AlingGDSMission()
	{
		Dictionary<GDE_Mission_Category, MissionCategoryData>.Enumerator enumerator = _missionCategoryDic.GetEnumerator();
		while(enumerator.MoveNext())
		{
			enumerator.Current.Value.AlignGDSMission();
		}
	}

	private void AlingViewDataList()
	{
		Dictionary<GDE_Mission_Category, MissionCategoryData>.Enumerator enumerator = _missionCategoryDic.GetEnumerator();
		while(enumerator.MoveNext())
		{
			enumerator.Current.Value.AlignViewDataList();
		}
	}

	public void SetCurViewList()
	{
		MissionCategoryData category_data;
		// Leaves null when the category is absent or has no rows; a null selection stays null
		// until this is called again, even after rows are added.
		if(_missionCategoryDic.TryGetValue(curCategory, out category_data))
		{
			_curViewList = category_data.viewDataList;
		}
		else
		{
			_curViewList = null;
		}
	}

	public void SetCurViewList(GDE_Mission_Category _category)
	{
		curCategory = _category;
		SetCurViewList();
	}

	/// <summary>
	/// Out-of-range or empty selection returns a default row with id 0 and a null script.
	/// </summary>
	public ViewData_Mission GetCurViewData(int _index)
	{
		if(isCurViewList && 0 <= _index && _index < _curViewList.Count)
		{
			return _curViewList[_index];
		}

		return new ViewData_Mission();
	}

	public void ClearData()
	{
		if(null == _missionCategoryDic || _missionCategoryDic.Count <= 0)
			return;

		Dictionary<GDE_Mission_Category, MissionCategoryData>.Enumerator enumerator = _missionCategoryDic.GetEnumerator();
		while(enumerator.MoveNext())
		{
			enumerator.Current.Value.ClearData();
		}

		_missionCategoryDic.Clear();
	}

	/// <summary>
	/// Both lists are replaced wholesale, and the pending-popup list is rebuilt before incomplete
	/// records are dropped.
	/// </summary>
	public void Init(common.dto.mission.data _mission_data)
	{
		SetStatList(_mission_data.stats);
		SetCompleteList(_mission_data.items);

		CheckRepeatData();
	}

	/// <summary>
	/// Each pass removes one record whose completed flag is false and reduces its repeat stat.
	/// FindIndex returning -1 ends the loop, leaving only completed records.
	/// </summary>
	private void CheckRepeatData()
	{
		int index = 0;
		while(0 <= index)
		{
			index = _completeList.FindIndex(data => { return !data.completed; });
			if(0 <= index)
			{
				SetRepeatStatValue(_completeList[index].mission_id);
				_completeList.RemoveAt(index);
			}
		}
	}

	private void SetRepeatStatValue(int _misison_id)
	{
		var mission_script = common.util.singleton<common.GameDB>.instance.GetMissionByID(_misison_id);
		// Only repeating missions are reduced, using the script's own StatEnum rather than
		// ConvertMissionTypeToStat.
		if(null != mission_script && mission_script.RepeatType == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY)
		{
			int index = _statList.FindIndex(data => { return data.stat_enum == mission_script.StatEnum; });
			if(0 <= index)
			{
				// Keeps the progress beyond whole repetitions; Count 10 and a stat of 23 leave 3.
				_statList[index].stat_value = _statList[index].stat_value % mission_script.Count;
			}
		}
	}

	public void AddComplete(common.dto.mission.item _complete_data)
	{
		// A known record reported incomplete resets the repetition: the stat is reduced and the
		// record dropped. A completed one only copies the rewarded flag, and an unknown one is
		// appended.
		int index = FindCompleteMissionIndex(_complete_data.mission_id);
		if(0 <= index)
		{
			if(false == _complete_data.completed)
			{
				SetRepeatStatValue(_complete_data.mission_id);
				_completeList.RemoveAt(index);
			}
			else
				_completeList[index].rewarded = _complete_data.rewarded;
		}
		else
			_completeList.Add(_complete_data);

		// Rebuilds every category's rows so the change is visible at once; the pending-popup list
		// is not touched here.
		Init_ViewData();
	}

	public void ShowAutoPopupComplete()
	{
		if(true == IsShowCompleteList())
		{
			var window_pannel = AbstractGlobalInstance<WindowInGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_INGAME_MISSION_COMPLETE) as UI_PopupWindow_InGame_Mission_Complete;
			// Casting to UnityEngine.Object makes the check use Unity's equality, which also
			// treats a destroyed window as null; an already open window is left alone.
			if(null != (UnityEngine.Object)window_pannel && false == window_pannel.IsShown)
			{
				AbstractGlobalInstance<WindowInGameManager>.Get().ShowWindowInGame(window_pannel.WndID);
				window_pannel.Init(_showCompleteList[0]);
			}
		}
	}

	private void ShowMissionReward(int _mission_id)
	{
		// The lobby and in-game scenes use different window managers and reward popups.
		if(Singleton.Data.SingletonData<SceneSharedData>.Instance.IsLobbyScene)
		{
			var window_pannel = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_MISSION_REWARD) as UI_PopupWindow_Missin_Reward;
			if(null != (UnityEngine.Object)window_pannel && false == window_pannel.IsShown)
			{
				AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(window_pannel.WndID);
				window_pannel.Init(_mission_id);
			}
		}
		else
		{
			var window_pannel = AbstractGlobalInstance<WindowInGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_INGAME_MISSION_REWARD) as UI_PopupWindow_InGame_Mission_Reward;
			if(null != (UnityEngine.Object)window_pannel && false == window_pannel.IsShown)
			{
				AbstractGlobalInstance<WindowInGameManager>.Get().ShowWindowInGame(window_pannel.WndID);
				window_pannel.Init(_mission_id);
			}
		}
	}

	public void SetStatList(List<common.dto.mission.stat> _list)
	{
		_statList.Clear();
		_statList.AddRange(_list);
	}

	public void SetCompleteList(List<common.dto.mission.item> _list)
	{
		_completeList.Clear();
		_completeList.AddRange(_list);

		SetShowCompleteList();
	}

	/// <summary>
	/// Only completed, unrewarded records are queued, e.g. records {5 done, 7 rewarded, 9 done}
	/// give [5, 9].
	/// </summary>
	private void SetShowCompleteList()
	{
		_showCompleteList.Clear();
		for(int i = _completeList.Count, loop = 0; loop < i; ++loop)
		{
			if(_completeList[loop].completed && false == _completeList[loop].rewarded)
				_showCompleteList.Add(_completeList[loop].mission_id);
		}
	}

	/// <summary>
	/// 미션 완료 인원에서 삭제한다.
	/// </summary>
	private void RemoveShowComplete(common.dto.mission.item _complete_data)
	{
		if(null == _complete_data)
			return;

		// A completed but unrewarded record stays queued; an incomplete or already rewarded one is
		// dropped.
		if(_complete_data.completed == false || (_complete_data.completed == true && _complete_data.rewarded == true))
		{
			RemoveShowComplete(_complete_data.mission_id);
		}
	}

	public void RemoveShowComplete_AutoPopup(int _mission_id)
	{
		// Chains popups: with [5, 9] queued, removing 5 shows the popup for 9.
		if(true == RemoveShowComplete(_mission_id))
		{
			ShowAutoPopupComplete();
		}
	}

	/// <summary>
	/// Returns true only when the ID was queued; just the first match is removed.
	/// </summary>
	private bool RemoveShowComplete(int _mission_id)
	{
		if(true == IsShowCompleteList())
		{
			int index = _showCompleteList.FindIndex(data => { return data == _mission_id; });
			if(0 <= index)
			{
				_showCompleteList.RemoveAt(index);
				return true;
			}
		}

		return false;
	}

	private int FindCompleteMissionIndex(int _mission_id)
	{
		return _completeList.FindIndex(data => { return data.mission_id == _mission_id; });
	}

	/// <summary>
	/// 미션 당 현재 진행수.
	/// </summary>
	public long GetMissionCurCount(GDS_ClientDefine.GDS_Mission _db_mission, Client_MissionData.MissionState _mission_state)
	{
		// A rewarded mission reports its full Count so its ratio reads 1.0; other states read the
		// live stat counter.
		return _mission_state == MissionState.Reward ? _db_mission.Count : GetMissionCurCount(_db_mission.MissionType, _db_mission.RepeatType);
	}

	public long GetMissionCurCount(GDE_MissionType _mission_type, GDE_MissionRepeatType _repeat_type)
	{
		GDE_Mission_Stat stat = ConvertMissionTypeToStat(_mission_type, _repeat_type);

		// A missing stat, including STAT_NONE for unmapped types, reads as 0.
		common.dto.mission.stat stat_data = _statList.Find(data => { return data.stat_enum == stat; });
		if(null != stat_data)
			return stat_data.stat_value;
		
		return 0;
	}

	/// <summary>
	/// 탭에 따른 미션 갯수.
	/// </summary>
	public int GetMissionCount(GDE_Mission_Category _category_type)
	{
		MissionCategoryData mission_category_data;
		if(_missionCategoryDic.TryGetValue(_category_type, out mission_category_data))
		{
			return mission_category_data.GetViewCount();
		}

		return 0;
	}
		
	/// <summary>
	/// Checked in order Reward, Complete, Progressing, None; a rewarded mission also has a record,
	/// so Reward must be tested first.
	/// </summary>
	public MissionState FindMissionState(int _id, GDE_MissionType _mission_type, GDE_MissionRepeatType _repeat_type)
	{
		if(IsMissionReward(_id))
			return MissionState.Reward;
		if(IsMissionComplete(_id))
			return MissionState.Complete;
		if(IsMissionProcessig(_mission_type, _repeat_type))
			return MissionState.Progressing;

		return MissionState.None;
	}

	/// <summary>
	/// 진행중인 미션?
	/// </summary>
	public bool IsMissionProcessig(GDE_MissionType _mission_type, GDE_MissionRepeatType _repeat_type)
	{
		// The counter is shared by every mission mapped to the same stat, so any positive count
		// marks all of them progressing.
		return (0 < GetMissionCurCount(_mission_type, _repeat_type));
	}

	public bool IsMissionViewDataState(GDE_Mission_Category _category_type, Client_MissionData.MissionState _state)
	{
		MissionCategoryData mission_category_data;
		if(_missionCategoryDic.TryGetValue(_category_type, out mission_category_data))
		{
			return mission_category_data.IsViewDatState(_state);
		}

		return false;
	}

	/// <summary>
	/// Only presence of a record counts; its completed flag is not read.
	/// </summary>
	public bool IsMissionComplete(int _mission_id)
	{
		int index = FindCompleteMissionIndex(_mission_id);
		return (0 <= index);
	}

	public bool IsShowCompleteList()
	{
		return null != _showCompleteList && 0 < _showCompleteList.Count;
	}

	public bool IsMissionReward(int _mission_id)
	{
		int index = FindCompleteMissionIndex(_mission_id);
		return 0 <= index ? _completeList[index].rewarded : false;
	}

	public void TryMission_Reward(int _mission_id)
	{
		OnRequest_MissionReward(_mission_id);
	}

	private void DoMission_Reward(common.dto.web.ACCOUNT _account_info, common.dto.mission.item _complete_data, List<common.dto.mission.stat> updated_stats)
	{
		// The stat list must be set before completion data, since AddComplete rebuilds rows and
		// may reduce a repeat stat taken from the server values.
		SetStatList(updated_stats);
		AddComplete(_complete_data);
		RemoveShowComplete(_complete_data);

		// Window
		if(Singleton.Data.SingletonData<SceneSharedData>.Instance.IsLobbyScene)
		{
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(_account_info);
			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData_WorldTour();
			ShowMissionReward(_complete_data.mission_id);
			AbstractGlobalInstance<LobbyManager>.Get().TryListUpdate(RenneRa.Window.WindowID.RELATED_WORLDTOUR_MISSION);
		}
		else if(Singleton.Data.SingletonData<SceneSharedData>.Instance.IsGameScene)
		{
			ShowMissionReward(_complete_data.mission_id);
		}
	}

	public void TryMission_Completeion(bool _is_show_mission = false)
	{
		_isShowMission = _is_show_mission;
		OnRequest_Mission();
	}

	/// <summary>
	/// Server data is replaced without rebuilding rows; in game, the first queued completion is
	/// shown.
	/// </summary>
	private void DoMission_Completeion(common.dto.mission.data _mission_data)
	{
		Init(_mission_data);
		
		if(Singleton.Data.SingletonData<SceneSharedData>.Instance.IsLobbyScene)
		{
			// The flag from TryMission_Completeion picks between opening the mission view and
			// refreshing the new-mark.
			if(_isShowMission)
				AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMission();
			else
				AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_UpdateNewMark();
		}
		else if(Singleton.Data.SingletonData<SceneSharedData>.Instance.IsGameScene)
		{
			ShowAutoPopupComplete();
		}
	}

	#region WEB REQUEST
	private void OnRequest_Mission()
	{
		common.net.msg.web.request.mission_completion msg = new common.net.msg.web.request.mission_completion();
		if(null != msg)
		{
			Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_Mission);
		}
	}

	private void OnSuccess_Mission(common.net.msg.web.response.header response)
	{
		// The response is cast with as and used directly.
		common.net.msg.web.response.mission_completion msg = response as common.net.msg.web.response.mission_completion;
		DoMission_Completeion(msg.mission_datas);
	}

	private void OnRequest_MissionReward(int _mission_id)
	{
		// A reward request is dropped while any other response is pending.
		if(Network.Web.Client.HttpProtocolManager.GetInstance().IsWaitingResponse)
			return;

		common.net.msg.web.request.mission_reveive_reward msg = new common.net.msg.web.request.mission_reveive_reward();
		if(null != msg)
		{
			msg.mission_id = _mission_id;
			Network.Web.Client.HttpProtocolManager.GetInstance().Request(msg, OnSuccess_MissionReward);
		}
	}
	
	private void OnSuccess_MissionReward(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.mission_reveive_reward msg = response as common.net.msg.web.response.mission_reveive_reward;
		DoMission_Reward(msg.account_info, msg.mission_item, msg.mission_stats);
	}
	#endregion

	/// <summary>
	/// Skill, super move, hit skill, dodge and utility types split by repeat type: repeating
	/// missions use the DAILY stat, others the MISSION_COUNT stat. Other listed types map to one
	/// fixed stat, and unlisted types give STAT_NONE. Example: MISSIONTYPE_USE_SKILL with
	/// MISSIONREPEATTYPE_ETERNITY maps to STAT_DAILY_USE_SKILL.
	/// </summary>
	private GDE_Mission_Stat ConvertMissionTypeToStat(GDE_MissionType _mission_type, GDE_MissionRepeatType _repeat_type)
	{
		switch(_mission_type)
		{
		case GDE_MissionType.MISSIONTYPE_USE_SKILLGAUGEPOINT:			return GDE_Mission_Stat.STAT_USE_SKILLGAUGEPOINT;
		case GDE_MissionType.MISSIONTYPE_USE_SKILL:						return _repeat_type == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY ? GDE_Mission_Stat.STAT_DAILY_USE_SKILL : GDE_Mission_Stat.STAT_MISSION_COUNT_SKILL;
		case GDE_MissionType.MISSIONTYPE_USE_SUPERSPECIALMOVE:			return _repeat_type == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY ? GDE_Mission_Stat.STAT_DAILY_USE_SUPERSPECIALMOVE : GDE_Mission_Stat.STAT_MISSION_COUNT_SUPER;
		case GDE_MissionType.MISSIONTYPE_HIT_SKILL:						return _repeat_type == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY ? GDE_Mission_Stat.STAT_DAILY_HIT_SKILL : GDE_Mission_Stat.STAT_MISSION_COUNT_HITSKILL;
		case GDE_MissionType.MISSIONTYPE_HIT_DODGE:						return _repeat_type == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY ? GDE_Mission_Stat.STAT_DAILY_HIT_DODGE : GDE_Mission_Stat.STAT_MISSION_COUNT_HITDODGE;
		case GDE_MissionType.MISSIONTYPE_SHOOTINGKILL:					return GDE_Mission_Stat.STAT_KILL_SHOOTING;
		case GDE_MissionType.MISSIONTYPE_UTILITYHIT:					return _repeat_type == GDE_MissionRepeatType.MISSIONREPEATTYPE_ETERNITY ? GDE_Mission_Stat.STAT_DAILY_UTILITYHIT : GDE_Mission_Stat.STAT_MISSION_COUNT_UTILITY;
		case GDE_MissionType.MISSIONTYPE_WIN:							return GDE_Mission_Stat.STAT_WIN;
		case GDE_MissionType.MISSIONTYPE_KILL:							return GDE_Mission_Stat.STAT_KILL_SKILL;
		case GDE_MissionType.MISSIONTYPE_RANKING:						return GDE_Mission_Stat.STAT_RANKING;
		case GDE_MissionType.MISSIONTYPE_BOSSWIN:						return GDE_Mission_Stat.STAT_BOSSWIN_STAGE;
		case GDE_MissionType.MISSIONTYPE_BOSSHP:						return GDE_Mission_Stat.STAT_BOSSDEAL;
		case GDE_MissionType.MISSIONTYPE_COLLECTOR:						return GDE_Mission_Stat.STAT_COLLECTOR;
		case GDE_MissionType.MISSIONTYPE_LEVELUP:						return GDE_Mission_Stat.STAT_LEVELUP;
		case GDE_MissionType.MISSIONTYPE_DANGERKILL:					return GDE_Mission_Stat.STAT_DANGER_KILL;
		case GDE_MissionType.MISSIONTYPE_DANGERWIN:						return GDE_Mission_Stat.STAT_DANGER_WIN;
		case GDE_MissionType.MISSIONTYPE_BACKRUSH_HIT:					return GDE_Mission_Stat.STAT_BACKRUSH_HIT;
		case GDE_MissionType.MISSIONTYPE_BACKRUSH_COLLECTOR:			return GDE_Mission_Stat.STAT_BACKRUSH_COLLECTOR;
		case GDE_MissionType.MISSIONTYPE_ROLLINGRUSH_COLLECTOR:			return GDE_Mission_Stat.STAT_ROLLINGRUSH_COLLECTOR;
		case GDE_MissionType.MISSIONTYPE_ROLLINGRUSH_PIGKILL:			return GDE_Mission_Stat.STAT_ROLLINGRUSH_PIGKILL;
		case GDE_MissionType.MISSIONTYPE_ROLLINGRUSH_PIGRESCUE:			return GDE_Mission_Stat.STAT_ROLLINGRUSH_PIGRESCUE;
		case GDE_MissionType.MISSIONTYPE_ROLLINGRUSH_SCORE:				return GDE_Mission_Stat.STAT_ROLLINGRUSH_SCORE;	
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_GORILLA_GROUND:	return GDE_Mission_Stat.STAT_GORILLAGOLF_GORILLA_GROUND;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_GORILLA_AIR:		return GDE_Mission_Stat.STAT_GORILLAGOLF_GORILLA_AIR;	
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_GORILLA_ENEMY:		return GDE_Mission_Stat.STAT_GORILLAGOLF_GORILLA_ENEMY;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_CHARGE:			return GDE_Mission_Stat.STAT_GORILLAGOLF_CHARGE;		
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_HITHARD:			return GDE_Mission_Stat.STAT_GORILLAGOLF_HITHARD;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_HITBUNKER:			return GDE_Mission_Stat.STAT_GORILLAGOLF_HITBUNKER;	
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_HOLEINONE:			return GDE_Mission_Stat.STAT_GORILLAGOLF_HOLEINONE;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_BIRDIE:			return GDE_Mission_Stat.STAT_GORILLAGOLF_BIRDIE;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_WIN:				return GDE_Mission_Stat.STAT_GORILLAGOLF_WIN;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_PLAY:				return GDE_Mission_Stat.STAT_GORILLAGOLF_PLAY;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_ITEM:				return GDE_Mission_Stat.STAT_GORILLAGOLF_ITEM;
		case GDE_MissionType.MISSIONTYPE_GORILLAGOLF_SCORE:				return GDE_Mission_Stat.STAT_GORILLAGOLF_SCORE;		
		default:
			break;
		}

		return GDE_Mission_Stat.STAT_NONE;
	}
}
