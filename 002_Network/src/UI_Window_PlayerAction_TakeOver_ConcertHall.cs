/*
 * Lets the player take over a concert hall on a nation block in two steps. First a sub-window
 * picks a star card, then a second sub-window picks a hall grade. StartAction opens the card step.
 * Next and Prev move between the steps and carry the chosen card UID across. TakeOver reports the
 * card and grade to the handler. Close, Cancel and Escape (outside tutorials) report CANCEL with 0
 * and None. The choice handler is called without a null check, so SetUserChoiceHandler must come
 * before any button or escape. SetWindowData must supply the block before Next is pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;
using common.logic.game;
using Singleton.Component;

public class UI_Window_PlayerAction_TakeOver_ConcertHall : UI_Window_PlayerAction
{
	protected UILinker Linker;
	private UI_Window_PlayerAction_TakeOver_ConcertHall.CallbackUserChoice_TakeOverConcertHall OnUserChoice_Handler;
	protected BlockNation NationBolck;
	protected UI_SubWindow_SelectTakeOverStarCard SubWindow_SelectStarCard;
	protected UI_SubWindow_SelectTakeOverConcertHallGrade SubWindow_SelectGrade;
	/// <summary>
	/// A copy of the host options passed to SetWindowData. Each card's entry is found by star card
	/// instance ID.
	/// </summary>
	protected List<ConcertHallHostParam> ConcertHallTakeOverInfoList = new List<ConcertHallHostParam>();
	protected long SelectedStarCardUID;
	protected GDE_ConcertHallGrade SelectedGrade;

	protected override void InitWindow()
	{
		this.Linker = base.GetComponent<UILinker>();
		this.Linker.LinkAllComponent();
		this.AttachComponent();
		
		base.InitWindow();
	}

	public UI_Window_PlayerAction_TakeOver_ConcertHall() : base(WindowID.PLAYERACTION_TAKEOVER_CONCERTHALL, false)
	{
	}

	public override void ShowWindow(bool isAnimation)
	{
		// Escape handling is tied to the time the window is visible: added on show and removed on
		// hide.
		WindowEscapeMgr.Instance.AddEscapeWindow(new Action(this.OnEscape_Cancle));
		base.ShowWindow(isAnimation);
	}

	public override void HideWindow(bool isAnimation)
	{
		WindowEscapeMgr.Instance.RemoveEscapeWindow(new Action(this.OnEscape_Cancle));
		base.HideWindow(isAnimation);
	}

	private void OnEscape_Cancle()
	{
		// During a tutorial, escape does nothing, and the window stays open.
		if (!Singleton.Data.SingletonData<SceneSharedData>.Instance.IsTutorial)
		{
			this.SelectedStarCardUID = 0L;
			this.OnUserChoice_Handler(UserSelectionID.CANCEL, 0L, GDE_ConcertHallGrade.None);
		}
	}

	public void SetWindowData(BlockNation block, List<ConcertHallHostParam> takeoverInfoList)
	{
		this.NationBolck = block;
		this.ConcertHallTakeOverInfoList.Clear();
		// The entries are copied, so later changes to the caller's list do not affect the lookups
		// here.
		this.ConcertHallTakeOverInfoList.AddRange(takeoverInfoList);
		this.SetupComponent();
	}

	private void SetupComponent()
	{
		// With no block set, the nation name text keeps whatever it showed before.
		if (null == this.NationBolck)
		{
			return;
		}
		GDS_ClientDefine.GDS_Block dB = this.NationBolck.GetDB();
		if (dB != null)
		{
			string block_Name_LK = UIUtility.GetBlock_Name_LK(dB.DisplayName);
			Helper_Linker.SetText(this.Linker, "NationName", block_Name_LK);
		}
	}

	public override void StartAction()
	{
		// Each action starts from an empty selection, with the card step open and the grade step
		// closed.
		this.SelectedStarCardUID = 0L;
		this.SelectedGrade = GDE_ConcertHallGrade.None;
		this.SubWindow_SelectStarCard.SetButtonHandler(new CallbackEmpty(this.OnBtnClick_Cancle), new CallbackEmpty(this.OnBtnClick_Next));
		this.SubWindow_SelectStarCard.OpenSubWindow();
		this.SubWindow_SelectGrade.CloseSubWindow();
		base.StartAction();
	}

	public void SetUserChoiceHandler(UI_Window_PlayerAction_TakeOver_ConcertHall.CallbackUserChoice_TakeOverConcertHall OnUserChoice_Handler)
	{
		this.OnUserChoice_Handler = OnUserChoice_Handler;
	}

	public override void OnBtnClick_Close()
	{
		this.SelectedStarCardUID = 0L;
		this.OnUserChoice_Handler(UserSelectionID.CANCEL, 0L, GDE_ConcertHallGrade.None);
	}

	public void OnBtnClick_Next()
	{
		// The card choice is saved here, so Prev can restore it and TakeOver can report it.
		this.SelectedStarCardUID = this.SubWindow_SelectStarCard.GetCurrentSelectedCardID();
		this.SubWindow_SelectStarCard.CloseSubWindow();
		// The grade step receives the host entry for the chosen card, or null when no entry has
		// that UID.
		this.SubWindow_SelectGrade.SetHostInfo(this.NationBolck.BlockID, this.GetHostParam(this.SelectedStarCardUID));
		this.SubWindow_SelectGrade.SetButtonHandler(new CallbackEmpty(this.OnBtnClick_Prev), new CallbackEmpty(this.OnBtnClick_TakeOver));
		this.SubWindow_SelectGrade.OpenSubWindow();
	}

	public void OnBtnClick_Cancle()
	{
		this.SelectedStarCardUID = 0L;
		this.OnUserChoice_Handler(UserSelectionID.CANCEL, 0L, GDE_ConcertHallGrade.None);
	}

	public void OnBtnClick_Prev()
	{
		this.SubWindow_SelectGrade.CloseSubWindow();
		// Going back re-selects the saved card and rebinds the card step's Cancel and Next
		// buttons.
		this.SubWindow_SelectStarCard.SetCurrentSelectedCardID(this.SelectedStarCardUID);
		this.SubWindow_SelectStarCard.SetButtonHandler(new CallbackEmpty(this.OnBtnClick_Cancle), new CallbackEmpty(this.OnBtnClick_Next));
		this.SubWindow_SelectStarCard.OpenSubWindow();
	}

	public void OnBtnClick_TakeOver()
	{
		this.SelectedGrade = this.SubWindow_SelectGrade.GetSelectedGrade();
		this.OnUserChoice_Handler(UserSelectionID.TAKEOVER, this.SelectedStarCardUID, this.SelectedGrade);
	}

	private ConcertHallHostParam GetHostParam(long starcardUID)
	{
		// A linear search that returns the first entry whose StarCardInstID matches.
		int count = this.ConcertHallTakeOverInfoList.Count;
		for (int i = 0; i < count; i++)
		{
			if (starcardUID == this.ConcertHallTakeOverInfoList[i].StarCardInstID)
			{
				return this.ConcertHallTakeOverInfoList[i];
			}
		}
		return null;
	}

	private void AttachComponent()
	{
		this.SubWindow_SelectStarCard = UI_SubWindow_SelectTakeOverStarCard.CreateSubWindow(base.transform);
		// Both sub-windows are created as children of this window and start closed. StartAction
		// decides which one opens.
		this.SubWindow_SelectStarCard.CloseSubWindow();
		this.SubWindow_SelectGrade = UI_SubWindow_SelectTakeOverConcertHallGrade.CreateSubWindow(base.transform);
		this.SubWindow_SelectGrade.CloseSubWindow();
	}

	public delegate void CallbackUserChoice_TakeOverConcertHall(UserSelectionID selection, long starcardUID, GDE_ConcertHallGrade grade);
}
