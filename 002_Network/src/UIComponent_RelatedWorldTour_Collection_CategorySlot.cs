using System;
using Client_CollectionData;

/// <summary>
/// A row of the collection's category list: a star group (menu) or one of its collection groups
/// (sub). Pressing it selects that group.
/// </summary>
public class UIComponent_RelatedWorldTour_Collection_CategorySlot : ScrollListItem
{
	private Action<GDE_StarGroup, int> _eventFunc;
	private ViewData_CollectionCategory _data;

	public void Init_Menu(Action<GDE_StarGroup, int> _func, ViewData_CollectionCategory _view_data, bool _is_new)
	{
		Set(_func, _view_data);
		Helper_Linker.ToggleLinkedObject(this, "Slot", "Menu");
		// A menu row is titled by its star group; a sub row below shows its group ID as a number.
		Helper_Linker.SetText(this, "Menu_Text", UIUtility.GetStarCardTitle_GroupID((int)_view_data.starGroupType));
		Helper_Linker.SetActiveLinkedGO(this, "NewMark", _is_new);
	}

	public void Init_Sub(Action<GDE_StarGroup, int> _func, ViewData_CollectionCategory _view_data, bool _is_select, bool _is_new)
	{
		Set(_func, _view_data);
		Helper_Linker.ToggleLinkedObject(this, "Slot", "Sub");
		Helper_Linker.SetText(this, "Sub_Text", _view_data.groupID.ToString());
		Helper_Linker.SetActiveLinkedGO(this, "Select", _is_select);
		Helper_Linker.SetActiveLinkedGO(this, "NewMark", _is_new);
	}

	public override void Clear()
	{
		base.Clear();
		// After Clear, a tap does nothing until Init_Menu or Init_Sub sets a callback again.
		_eventFunc = null;
		_data = new ViewData_CollectionCategory();
	}

	public void OnBtnClick_Slot()
	{
		if (null != _eventFunc)
			_eventFunc(_data.starGroupType, _data.groupID);
	}

	private void Set(Action<GDE_StarGroup, int> _func, ViewData_CollectionCategory _view_data)
	{
		_eventFunc = _func;
		_data = _view_data;
		// itemID is the group ID for menu rows as well as sub rows.
		itemID = _view_data.groupID;
	}
}
