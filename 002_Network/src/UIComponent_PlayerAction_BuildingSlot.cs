using UnityEngine;

using common.logic.game;

/// <summary>
/// One grade a concert hall can be built to, with its cost; a grade the player cannot build
/// (already built, or a reason the server gave) cannot be picked.
/// </summary>
public class UIComponent_PlayerAction_BuildingSlot : MonoBehaviour
{
	protected UILinker Linker;
	CallbackEmpty OnSlotClick;

	public bool IsSelected { get; set; }
	public bool CanSelect { get; private set; }
	public GDE_ConcertHallGrade Grade { get; private set; }
	public long Cost { get; private set; }

	public static UIComponent_PlayerAction_BuildingSlot CreateComponent(Transform parent)
	{
		GameObject go = Instantiate(UIUtility.CreateComponent_Ingame("UIComponent_PlayerAction_BuildingSlot"));
		go.transform.SetParent(parent, false);
		UIComponent_PlayerAction_BuildingSlot slot = go.GetComponent<UIComponent_PlayerAction_BuildingSlot>();
		slot.Linker = go.GetComponent<UILinker>();
		slot.Linker.LinkAllComponent();
		return slot;
	}

	public void SetData(long Cost, GDE_ConcertHallGrade Grade, GDE_ConcertHallGrade BuiltGrade, WhyCantBuild Reason, bool Selected)
	{
		this.Cost = Cost;
		this.Grade = Grade;
		CanSelect = Grade > BuiltGrade && Reason == WhyCantBuild.NONE;
		IsSelected = Selected && CanSelect;
		Linker.SetMoney("Cost_Text", Cost);
		Linker.SetActiveLinkedGO("Lock", !CanSelect);
		Linker.SetActiveLinkedGO("Select", IsSelected);
	}

	public void SetCallback_OnSlotClick(CallbackEmpty OnSlotClick)
	{
		this.OnSlotClick = OnSlotClick;
	}

	// A pick turns the slot on or off; the window then reads every slot's IsSelected.
	public void OnBtnClick_Slot()
	{
		if (!CanSelect)
			return;
		IsSelected = !IsSelected;
		Linker.SetActiveLinkedGO("Select", IsSelected);
		if (OnSlotClick != null)
			OnSlotClick();
	}
}
