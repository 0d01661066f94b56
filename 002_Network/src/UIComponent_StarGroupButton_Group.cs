/*
 * Builds a row of star group buttons and keeps their on states in step with one selected group.
 * Each MakeAllStarGroupButton call adds one button whose click comes back through OnButtonClicked
 * into SelectGroup, which updates every button and then notifies the registered listener.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

[AddComponentMenu("RenneRa/UIComponent/StarGroupButton_Group")]
[RequireComponent(typeof(GridLayoutGroup))]
public class UIComponent_StarGroupButton_Group : MonoBehaviour
{
	public GDE_StarGroup SelectedGroup { get; protected set; }

	// 그룹 버튼이 선택됐을 때 OS 의 OnEvent 핸들러 호출용.
	public delegate void OnEventSelectGroup(GDE_StarGroup g);
	protected OnEventSelectGroup OnSelect;

	protected List<UIComponent_StarGroupButton> AllGroupBtns = new List<UIComponent_StarGroupButton>();

	public void SelectGroup(GDE_StarGroup g)
	{
		SelectedGroup = g;
		for ( int i = 0; i < AllGroupBtns.Count; i++ )
		{
			AllGroupBtns[i].OnSelectChanged(SelectedGroup);
		}

		if (OnSelect != null)
			OnSelect(SelectedGroup);
	}

	public void MakeAllStarGroupButton(GDE_StarGroup g)
	{
		UIComponent_StarGroupButton GroupBtns = UIComponent_StarGroupButton.CreateComponent(this.transform);
		GroupBtns.SetBtnClickHandler(OnButtonClicked, g);
		AllGroupBtns.Add(GroupBtns);
	}

	private void OnButtonClicked(int GroupID)
	{
		SelectGroup( (GDE_StarGroup)GroupID);
	}

	public void AddListener (OnEventSelectGroup evt_handler)
	{
		// Replaces any earlier listener rather than adding to it.
		OnSelect = evt_handler;
	}
}
