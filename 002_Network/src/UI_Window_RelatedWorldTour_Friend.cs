using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;

/// <summary>
/// The friend window: its pages are the friend list, adding friends and the requests received.
/// </summary>
public class UI_Window_RelatedWorldTour_Friend : UI_Window_RelatedWorldTour
{
	public enum FriendListType
	{
		/// <summary>
		/// The values' order matches the toggle indexes: OnClickToggle casts the index, and
		/// ShowWindow turns on index (int)List.
		/// </summary>
		List,
		Add,
		Request
	}

	public UIComponent_ToggleGroup toggleGroup = null;
	public RelatedWorldTour_Friend_List friendList = null;
	public RelatedWorldTour_Friend_Add_List addList = null;
	public RelatedWorldTour_Friend_Request_List requestList = null;

	public FriendListType curListType { get; private set; }

	public UI_Window_RelatedWorldTour_Friend() : base(WindowID.RELATED_WORLDTOUR_FRIEND) {}

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);
		if (null != toggleGroup)
		{
			// The handler is set on every show, because HideWindow clears the group.
			toggleGroup.eventClickToggle = OnClickToggle;
			toggleGroup.SetToggleOn((int)FriendListType.List);
		}
		OpenList(FriendListType.List);
	}

	public override void HideWindow(bool isAnimation)
	{
		if (null != toggleGroup)
			toggleGroup.Clear();
		// All pages are closed before the base class hides the window.
		CloseLists();
		base.HideWindow(isAnimation);
	}

	/// <summary>
	/// -1 rebuilds the page shown; an index refreshes that row of the friend list.
	/// </summary>
	public void TryListUpdate(int _update_idx)
	{
		switch (curListType)
		{
		case FriendListType.List:
			if (null == friendList) break;
			// A row refresh exists only for the friend list. The Add and Request pages always
			// rebuild whole, whatever the index.
			if (0 <= _update_idx) friendList.TryUpdateItem(_update_idx);
			else friendList.TryUpdateList(true);
			break;
		case FriendListType.Add:
			if (null != addList) addList.TryUpdateList(true);
			break;
		case FriendListType.Request:
			if (null != requestList) requestList.TryUpdateList(true);
			break;
		}
	}

	private void OnClickToggle(int _index, Toggle _toggle)
	{
		// A page opens only when IsSameToggle holds for this index and toggle.
		if (toggleGroup.IsSameToggle(_index, _toggle))
			OpenList((FriendListType)_index);
	}

	private void OpenList(FriendListType _type)
	{
		// Every page closes first, so at most one is open. curListType changes even if that page
		// is null.
		CloseLists();
		curListType = _type;
		switch (_type)
		{
		case FriendListType.List: if (null != friendList) friendList.Open(); break;
		case FriendListType.Add: if (null != addList) addList.Open(); break;
		case FriendListType.Request: if (null != requestList) requestList.Open(); break;
		}
	}

	private void CloseLists()
	{
		if (null != friendList) friendList.Close();
		if (null != addList) addList.Close();
		if (null != requestList) requestList.Close();
	}
}
