/*
 * Keeps the display data for one mission category: table entries grouped by mission type, and a
 * list of display rows. AddGDSMission and AlignGDSMission build the per-type entry lists in ID
 * order. AddViewData creates or updates a row, asking the MissionMgr singleton for the state and
 * current count. AlignViewDataList then sorts the rows for display. ClearData empties both
 * collections.
 */
using System.Collections.Generic;

namespace Client_MissionData
{
	/// <summary>
	/// Value type: reading a row from the list gives a copy, so a change only sticks once the copy
	/// is stored back, as AddViewData does.
	/// </summary>
	public struct ViewData_Mission
	{
		public int id;
		public float completeRatio;
		public MissionState state;
		
		public GDS_ClientDefine.GDS_Mission script; 
		/// <summary>
		/// With a null script, id and ratio fall back to 0. Example: Count 5 and value 3 give a
		/// ratio of 0.6.
		/// </summary>
		public void SetData(MissionState _state, GDS_ClientDefine.GDS_Mission _script, long _value)
		{
			state = _state;
			script = _script;
			id = script != null ? script.ID : 0;
			completeRatio = script != null ? GetRatio(_value, _script.Count) : 0.0f;
		}

		public void Clear()
		{
			state = MissionState.None;
			script = null;
			id = 0;
			completeRatio = 0.0f;
		}

		private float GetRatio(double _cur_count, double _max_count)
		{
			// Progress above the target is clamped so the ratio tops out at 1; value 7 with Count
			// 5 still gives 1.0.
			double cur_count = _max_count < _cur_count ? _max_count : _cur_count;
			return (float)(cur_count / _max_count);
		}
	}

	internal class MissionCategoryData
	{
		private Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>> _missionGDSDic = new Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>>();
		private List<ViewData_Mission> _viewDataList = new List<ViewData_Mission>();

		public Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>> missionGDSDic { get { return _missionGDSDic; } }
		/// <summary>
		/// Yields null instead of an empty list, so every caller null-checks before use.
		/// </summary>
		public List<ViewData_Mission> viewDataList { get { return (null != _viewDataList && 0 < _viewDataList.Count) ? _viewDataList : null;} }

		public void AddGDSMission(GDS_ClientDefine.GDS_Mission _script)
		{
			if(null == _script)
				return;

			List<GDS_ClientDefine.GDS_Mission> gds_list;
			if(false == _missionGDSDic.TryGetValue(_script.MissionType, out gds_list))
			{
				gds_list = new List<GDS_ClientDefine.GDS_Mission>();
				gds_list.Add(_script);
				_missionGDSDic.Add(_script.MissionType, gds_list);
			}
			else
			{
				// An entry whose ID is already in the list is ignored, so each list holds at most
				// one entry per ID.
				int index = gds_list.FindIndex(data =>
				{
					return data.ID == _script.ID;
				});
				if(index < 0)
					gds_list.Add(_script);
			}
		}

		public void AddViewData(GDS_ClientDefine.GDS_Mission _script, bool _is_find_id = false)
		{
			// With _is_find_id the match is by mission ID; otherwise it is by mission type, so a
			// non-daily entry replaces the first row of its type.
			int viewdata_index = _is_find_id ? _viewDataList.FindIndex(data => { return data.id == _script.ID; }) : _viewDataList.FindIndex(data => { return data.script.MissionType == _script.MissionType; }); 
			// State and progress come from the MissionMgr singleton, so its stat and completion
			// lists must be loaded before rows are built.
			MissionState state = Singleton.Data.SingletonData<MissionMgr>.Instance.FindMissionState(_script.ID, _script.MissionType, _script.RepeatType);
			long cur_count = Singleton.Data.SingletonData<MissionMgr>.Instance.GetMissionCurCount(_script, state);
			// Daily missions always get a new row even when a match exists; other categories
			// overwrite the matched row.
			if(0 <= viewdata_index && _script.MissionCategory != GDE_Mission_Category.MISSIONCATEGORY_DAILYMISSION)
			{
				// The indexer returns a copy, so the updated row is written back to the list.
				ViewData_Mission viewdata_mission = _viewDataList[viewdata_index];
				viewdata_mission.SetData(state, _script, cur_count);
				_viewDataList[viewdata_index] = viewdata_mission;
			}
			else
			{
				ViewData_Mission viewdata_mission = new ViewData_Mission();
				viewdata_mission.SetData(state, _script, cur_count);
				_viewDataList.Add(viewdata_mission);
			}
		}

		public void RemoveViewData(int _mission_id)
		{
			int index = _viewDataList.FindIndex(data => { return data.id == _mission_id; });
			if(0 <= index)
				_viewDataList.RemoveAt(index);
		}

		public void AlignViewDataList()
		{
			List<ViewData_Mission> viewdata_list = viewDataList;
			if(null != viewdata_list)
				viewdata_list.Sort(new ViewDataCompare());
		}

		public void AlignGDSMission()
		{
			Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>>.Enumerator enumerator = _missionGDSDic.GetEnumerator();
			while(enumerator.MoveNext())
			{
				enumerator.Current.Value.Sort(
					(x, y) => {
					// IDs ascending; MissionMgr walks each list in this order to find the first
					// unfinished mission of a chain.
					return x.ID.CompareTo(y.ID);
				});
			}			
		}

		public int GetViewCount()
		{
			List<ViewData_Mission> viewdata_list = viewDataList;
			return null != viewdata_list ? viewdata_list.Count : 0;
		}

		public bool IsViewDatState(MissionState _state)
		{
			List<ViewData_Mission> viewdata_list = viewDataList;
			if(null == viewdata_list)
				return false;

			int index = viewdata_list.FindIndex(data => { return data.state == _state; });
			return (0 <= index);
		}

		public void ClearData()
		{
			ClearGDSDic();
			ClearViewData();
		}

		private void ClearGDSDic()
		{
			if(null == _missionGDSDic || _missionGDSDic.Count <= 0)
				return;

			Dictionary<GDE_MissionType, List<GDS_ClientDefine.GDS_Mission>>.Enumerator enumerator = _missionGDSDic.GetEnumerator();
			while(enumerator.MoveNext())
			{
				enumerator.Current.Value.Clear();
			}

			_missionGDSDic.Clear();
		}

		public void ClearViewData()
		{
			if(null == _viewDataList || _viewDataList.Count <= 0)
				return;

			for(int i = _viewDataList.Count, loop = 0; loop < i; ++loop)
			{
				_viewDataList[loop].Clear();
			}

			_viewDataList.Clear();
		}

		private class ViewDataCompare : IComparer<ViewData_Mission>
		{
			/// <summary>
			/// - State
			/// - CompleteRatio 
			/// - ID
			/// </summary>
			public int Compare(ViewData_Mission _left, ViewData_Mission _right)
			{
				// State ascends by enum value, ties put the higher ratio first, then the lower ID;
				// e.g. equal states with ratios 0.8 and 0.3 put the 0.8 row first.
				int Result = _left.state.CompareTo(_right.state);
				if(0 == Result)
				{
					Result = _right.completeRatio.CompareTo(_left.completeRatio);
					if(0 == Result)
						return _left.id.CompareTo(_right.id);
				}

				return Result;
			}
		}
	}
}
