/*
 * Builds a two-level category list of collection groups for a scroll view, and the reward panel
 * for the selected group. Init reads every collection entry from the game DB and files its group
 * ID under that group's star group. It then flattens those groups into rows: one Main row for each
 * star group, plus Sub rows for the group IDs of the currently selected star group only. The
 * scroll content pulls rows back through the update and clear callbacks. OnSelectCategory stores a
 * new selection and rebuilds the rows, which also refreshes the reward panel. Clear empties the
 * scroll, drops the callback and resets the selection and data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Client_CollectionData
{
	public struct ViewData_CollectionCategory
	{
		/// <summary>
		/// Main rows always carry groupID 0; only Sub rows hold a real collection group ID.
		/// </summary>
		public CollectionSlotType slotType;
		public GDE_StarGroup starGroupType;
		public int groupID;

		public void SetData(CollectionSlotType _slot_type, GDE_StarGroup _star_type, int _group_id)
		{
			slotType = _slot_type;
			starGroupType = _star_type;
			groupID = _group_id;
		}

		public void Clear()
		{
			slotType = CollectionSlotType.None;
			starGroupType = GDE_StarGroup.unknown;
			groupID = 0;
		}
	}
}

public class RelatedWorldTour_Collection_Group_List : MonoBehaviour
{
	public RelatedWorldTour_Collection_Reward rewardUI;
	public UI_ScrollContent_Collection_CategoryList scrollContent;

	/// <summary>
	/// The selected star group and group ID start at their defaults; only OnSelectCategory and
	/// ClearData change them.
	/// </summary>
	private GDE_StarGroup _selectStartType;
	private int _selectGroupID;
	/// <summary>
	/// This callback is handed to every slot, so slot clicks report a (star group, group ID) pair
	/// back to the caller of Init.
	/// </summary>
	private System.Action<GDE_StarGroup, int> _eventFunc;

	// 컬렉션 그룹 아이디 데이터
	private Dictionary<GDE_StarGroup, List<int>> _starGroupDic = new Dictionary<GDE_StarGroup, List<int>>();
	/// <summary>
	/// The rows are flattened, so a row's position in this list is the scroll index the callbacks
	/// receive.
	/// </summary>
	private List<Client_CollectionData.ViewData_CollectionCategory> _viewDataList = new List<Client_CollectionData.ViewData_CollectionCategory>();

	/// <summary>
	/// 초기 설정
	/// </summary>
	public void Init(System.Action<GDE_StarGroup, int> _func)
	{
		if(null != scrollContent)
		{
			// The callbacks are assigned before InitViewData, which ends in TryListUpdate, so they
			// are in place when the scroll is first asked to refresh.
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}

		// InitData must run before InitViewData because the rows are built only from
		// _starGroupDic.
		_eventFunc = _func;

		// 데이터 얻기
		InitData();

		// 뷰 데이터 정리
		InitViewData();
	}
	
	/// <summary>
	/// 내용 비우기
	/// </summary>
	public void Clear()
	{
		if(null != scrollContent)
		{
			scrollContent.Clear();
		}

		// After Clear, any slot that is refreshed is initialised with a null callback.
		if(null != _eventFunc)
		{
			_eventFunc = null;
		}

		ClearData();
	}

	public void TryListUpdate()
	{
		if(null != scrollContent)
		{
			// The row count is passed on each call; a selection change can grow or shrink it by
			// the number of Sub rows.
			scrollContent.TryListUpdate(_viewDataList.Count, true);
		}

		SetReward();
	}

	private void SetReward()
	{
		if(null != rewardUI)
		{
			// The panel shows only when a real group is selected; choosing a Main row (group ID 0)
			// or clearing hides it.
			bool _isActive = 0 < _selectGroupID;
			Helper_UI.SetActive(rewardUI.gameObject, _isActive);
			if(_isActive)
			{
				rewardUI.Init(_selectGroupID);
			}
		}
	}

	private void InitViewData()
	{
		// The rows are rebuilt from scratch on every selection change rather than patched.
		_viewDataList.Clear();

		GDE_StarGroup _type;
		var _dicEnumer = _starGroupDic.GetEnumerator();
		while(_dicEnumer.MoveNext())
		{
			_type = _dicEnumer.Current.Key;
			AddViewData_Main(_type);

			// Only the selected star group expands. For example, with {A:[3,5], B:[7]} and B
			// selected, the rows are Main A, Main B, Sub 7.
			if(_type == _selectStartType)
			{
				AddViewData_Sub(_type);
			}
		}

		TryListUpdate();
	}

	void AddViewData_Main(GDE_StarGroup _star_type)
	{
		// This guard keeps a second Main row for the same star group out of the list.
		int _idx = _viewDataList.FindIndex(data => { return data.starGroupType == _star_type; });
		if(false == (0<=_idx))
		{
			CreateViewData(Client_CollectionData.CollectionSlotType.Main, _star_type, 0);
		}
	}

	void AddViewData_Sub(GDE_StarGroup _star_type)
	{
		List<int> _list;
		if(_starGroupDic.TryGetValue(_star_type, out _list))
		{
			int _max = _list.Count;
			// Sub rows follow the stored list order, so the first-seen group comes first.
			for(int i = 0; i < _max; ++i)
			{
				CreateViewData(Client_CollectionData.CollectionSlotType.Sub, _star_type, _list[i]);
			}
		}
	}

	private void CreateViewData(Client_CollectionData.CollectionSlotType _slot_type, GDE_StarGroup _star_tyep, int _group_id)
	{
		Client_CollectionData.ViewData_CollectionCategory _data = new Client_CollectionData.ViewData_CollectionCategory();
		_data.SetData(_slot_type, _star_tyep, _group_id);
		_viewDataList.Add(_data);
	}

	private void InitData()
	{
		_starGroupDic.Clear();

		// Many collection entries can share one GroupID, so duplicates are filtered in
		// AddStarGroup.
		var _dicEnumer = common.GameDB.instance.DB_CollectionList.DataList.GetEnumerator();
		while(_dicEnumer.MoveNext())
		{
			AddStarGroup(_dicEnumer.Current.Value.GroupID);
		}
	}

	void AddStarGroup(int _group_id)
	{
		// A group ID with no group record is dropped and gets no row.
		GDS_ClientDefine.GDS_CollectionList _scriptCol = common.GameDB.instance.FindCollection_Group(_group_id);
		if(null != _scriptCol)
		{
			List<int> _list;
			if(_starGroupDic.TryGetValue(_scriptCol.StarGroup, out _list))
			{
				// A linear duplicate check keeps each ID once and keeps first-seen order.
				int _idx = _list.FindIndex(groupID => { return groupID == _group_id; });
				if(false == (0<=_idx))
				{
					_list.Add(_group_id);
				}
			}
			else
			{
				// A new list always starts with one ID, so every stored list is non-empty.
				_list = new List<int>();
				_list.Add(_group_id);
				_starGroupDic.Add(_scriptCol.StarGroup, _list);
			}
		}
	}

	// 슬롯 생성
	void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_Collection_CategorySlot _slot)
	{
		// The index is checked against the current rows, because the scroll may ask for an index
		// from before a rebuild.
		if(0<=_index && _index<_viewDataList.Count)
		{
			Client_CollectionData.ViewData_CollectionCategory _data = _viewDataList[_index];
			switch(_data.slotType)
			{
			case Client_CollectionData.CollectionSlotType.Main:
				// A Main row's new mark is the OR of the marks of all its groups.
				_slot.Init_Menu(_eventFunc, _data, IsMain_NewMark(_data.starGroupType));
				break;
			case Client_CollectionData.CollectionSlotType.Sub:
				// Only the Sub row whose group ID matches the selection is drawn as selected.
				bool _isSelect = (_selectGroupID == _data.groupID);
				_slot.Init_Sub(_eventFunc, _data, _isSelect, IsSub_NewMark(_data.groupID));
				break;
			}
		}
	}

	void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_Collection_CategorySlot _slot)
	{
		if(null != _slot)
		{
			_slot.Clear();
		}
	}

	public void OnSelectCategory(GDE_StarGroup _star_type, int _group_id)
	{
		// Re-selecting the same pair skips the rebuild and scroll refresh.
		if(_selectStartType != _star_type || _selectGroupID != _group_id)
		{
			_selectStartType = _star_type;
			_selectGroupID = _group_id;

			// 뷰 데이터 정리
			InitViewData();
		}
	}

	/// <summary>
	/// New Mark, 메인 버튼
	/// </summary>
	bool IsMain_NewMark(GDE_StarGroup _group_type)
	{
		List<int> _list;
		if(_starGroupDic.TryGetValue(_group_type, out _list))
		{
			var _max = _list.Count;
			for(var i = 0; i < _max; ++i)
			{
				// This returns on the first marked group, so the remaining groups are not checked.
				if(IsSub_NewMark(_list[i]))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// New Mark, 서브 버튼
	/// </summary>
	bool IsSub_NewMark(int _group_id)
	{
		// A group is marked when its server flag is set, or when any card in it has its client
		// flag set; a null entry list gives false.
		List<GDS_ClientDefine.GDS_CollectionList> _dataList = common.GameDB.instance.FindCollection_GroupList(_group_id);
		if(null != _dataList)
		{
			// 리워드 수령 체크
			if(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSaveServer_Collection(_group_id))
			{
				return true;
			}

			var _max = _dataList.Count;
			for(int i = 0; i < _max; ++i)
			{
				// 해당 내역 체크
				if(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSaveClient_Collection(_dataList[i].StarCardID))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 서브의 첫 그룹 타입 검색
	/// </summary>
	public int FindFirstGroupID(GDE_StarGroup _star_type)
	{
		List<int> _idList;
		if(_starGroupDic.TryGetValue(_star_type, out _idList))
		{
			// Index 0 is safe here because every stored list holds at least one ID; an unknown
			// star group yields 0.
			return _idList[0];
		}
		return 0;
	}

	/// <summary>
	/// 데이터 지우기
	/// </summary>
	private void ClearData()
	{
		// This empties each inner list, then the dictionary, and then resets the selection so
		// SetReward hides the panel.
		if(null != _starGroupDic && 0 < _starGroupDic.Count)
		{
			var _dicEnumer = _starGroupDic.GetEnumerator();
			while(_dicEnumer.MoveNext())
			{
				_dicEnumer.Current.Value.Clear();
			}
			
			_starGroupDic.Clear();
		}

		if(null != _viewDataList && 0 < _viewDataList.Count)
		{
			int _max = _viewDataList.Count;
			for(int i = 0; i < _max; ++i)
			{
				_viewDataList[i].Clear();
			}

			_viewDataList.Clear();
		}

		_selectStartType = GDE_StarGroup.unknown;
		_selectGroupID = 0;
	}
}
