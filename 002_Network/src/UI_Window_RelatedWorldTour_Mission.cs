/*
 * Shows the player's missions in tabs by category, with the shared MissionMgr singleton holding
 * both the data and the list currently on view. ShowWindow installs the toggle and scroll
 * callbacks that the list updates in Init and the tab clicks rely on. A tab click sets the
 * manager's current view list, and the scroll content then fills each visible slot by index
 * through OnScrollUpdateListItem. Hiding clears both widgets and refreshes the lobby's new mark.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Data;
using RenneRa.Window;
using Singleton.Data;
using common;

public class UI_Window_RelatedWorldTour_Mission : UI_Window_RelatedWorldTour
{
	#region Members

	public UIComponent_ToggleGroup toggleGroup;
	public UI_ScrollContent_MissionList scrollContent;
	/// <summary>
	/// One marker per category, so the array order must follow the category enum, as SetNewMark
	/// shows.
	/// </summary>
	public UIComponent_NewMark[] newMarkArray;

	#endregion

	#region Constructor

	public UI_Window_RelatedWorldTour_Mission()
		: base(WindowID.RELATED_WORLDTOUR_MISSION, true)
	{
	}

	#endregion

	#region Functions

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);

		if (null != scrollContent)
		{
			// These are plain assignments, so showing the window again replaces the handlers
			// instead of stacking them.
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
		}

		if (null != toggleGroup)
		{
			toggleGroup.eventClickToggle = OnClickToggle;
		}
	}

	public override void HideWindow(bool isAnimation)
	{
		if (null != scrollContent)
		{
			scrollContent.Clear();
		}
		if (null != toggleGroup)
		{
			toggleGroup.Clear();
		}

		// The lobby-level new mark is refreshed on every hide, before the base hide runs.
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_UpdateNewMark();

		base.HideWindow(isAnimation);
	}

	public void Init()
	{
		// Weekly is forced here so that it matches tab 0, which is switched on below.
		SingletonData<MissionMgr>.Instance.curCategory = GDE_Mission_Category.WEEKLY;
		SingletonData<MissionMgr>.Instance.InitData();
		SetNewMark();

		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOn(0);
		}
		if (null != scrollContent)
		{
			TryViewDataList(0);
			scrollContent.SelectedItem(0);
		}
	}

	private void SetNewMark()
	{
		GDE_Mission_Category category;
		bool state = false;
		for (int i = 0, iMax = newMarkArray.Length; i < iMax; ++i)
		{
			// Marker i checks the category whose enum value is i + 1: marker 0 checks value 1,
			// marker 1 checks value 2. The marker is driven by the manager's Complete-state answer
			// for that category.
			category = (GDE_Mission_Category)(i + 1);
			state = SingletonData<MissionMgr>.Instance.IsMissionViewDataState(category, Client_MissionData.MissionState.Complete);
			newMarkArray[i].Init( state );
		}
	}

	private void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_MissionSlot _mail_slot)
	{
		// The index comes from the scroll content and should lie below the curViewListCount passed
		// to TryListUpdate.
		_mail_slot.Init(SingletonData<MissionMgr>.Instance.GetCurViewData(_index));
	}

	private void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_MissionSlot _mail_slot)
	{
		if (null != _mail_slot)
		{
			_mail_slot.Clear();
		}
	}

	private void OnClickToggle(int _index, Toggle _toggle)
	{
		// The view changes only when the group confirms that the toggle belongs at this index.
		if (toggleGroup.IsSameToggle(_index, _toggle))
		{
			TryViewDataList(_index);
		}
	}

	/// <summary>
	/// Rebuilds the list for the category the manager already holds and refreshes the category
	/// markers, keeping the current tab.
	/// </summary>
	public void TryCurViewDataList()
	{
		SingletonData<MissionMgr>.Instance.SetCurViewList();
		SetNewMark();

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate(SingletonData<MissionMgr>.Instance.curViewListCount, true);
		}
	}

	private void TryViewDataList(int _index)
	{
		SingletonData<MissionMgr>.Instance.SetCurViewList(ConvertToggleIndexToCategory(_index));

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate(SingletonData<MissionMgr>.Instance.curViewListCount, true);
		}
	}

	/// <summary>
	/// The toggle order is weekly, daily, tutorial. Any other index yields Undefined, which is
	/// passed to SetCurViewList unchanged.
	/// </summary>
	private GDE_Mission_Category ConvertToggleIndexToCategory(int _index)
	{
		GDE_Mission_Category category = GDE_Mission_Category.Undefined;
		switch (_index)
		{
		case 0: category = GDE_Mission_Category.WEEKLY; break;
		case 1: category = GDE_Mission_Category.DAILY; break;
		case 2: category = GDE_Mission_Category.TUTORIAL; break;
		}

		return category;
	}

	#endregion
}
