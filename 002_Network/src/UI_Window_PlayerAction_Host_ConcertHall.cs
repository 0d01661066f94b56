/*
 * Runs a two-step flow for hosting a concert hall on a nation block: first a star-card picker
 * sub-window, then a grade picker, with Next and Prev moving between them. SetWindowData copies
 * the host parameter list and sets the nation name. StartAction clears any earlier selection,
 * opens the star-card step and closes the grade step. Host reports Confirm with the chosen card
 * UID and grade. Cancel, close and escape report Cancel with 0 and None, except that escape does
 * nothing during the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using common.logic.game;
using common.mode.game;
using GDS_ClientDefine;

public class UI_Window_PlayerAction_Host_ConcertHall : UI_Window_PlayerAction 
{
	public delegate void CallbackUserChoice_HostConcertHall(UserSelectionID selection, long starcardUID, GDE_ConcertHallGrade starcardGrade);
	
	protected UILinker													Linker;

	protected BlockNation												NationBolck;
	protected UI_SubWindow_SelectHostStarCard							SubWindow_SelectStarCard;
	protected UI_SubWindow_SelectHostConcertHallGrade					SubWindow_SelectGrade;

	protected long														SelectedStarCardUID;
	protected GDE_ConcertHallGrade										SelectedGrade;

	private CallbackUserChoice_HostConcertHall							OnUserChoice_Handler;
	/// <summary>
	/// Copy of the list passed to SetWindowData; GetHostParam searches it when moving to the grade
	/// step.
	/// </summary>
	protected List<ConcertHallHostParam>								ConcertHallHostInfoList		= new List<ConcertHallHostParam>();

	/// <summary>
	/// Optional tutorial hook, called from OnBtnClick_Next only while the tutorial flag is set.
	/// </summary>
	protected CallbackEmpty												OnEventHandler_SelectStarCard;

	public UI_Window_PlayerAction_Host_ConcertHall()
		: base(RenneRa.Window.WindowID.PLAYERACTION_HOST_CONCERTHALL, false) 
	{}

	protected override void InitWindow() 
	{
		Linker															= GetComponent<UILinker>();
		Linker.LinkAllComponent();

		AttachComponent();

		base.InitWindow ();
	}

	public override void ShowWindow(bool isAnimation)
	{
		Singleton.Component.SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(OnEscape_Cancle);

		base.ShowWindow(isAnimation);
	}

	public override void HideWindow(bool isAnimation)
	{
		Singleton.Component.SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(OnEscape_Cancle);

		base.HideWindow(isAnimation);
	}

	private void OnEscape_Cancle()
	{
		// Escape is ignored in the tutorial, so the flow cannot be dismissed that way there.
		if (Singleton.Data.SingletonData<SceneSharedData>.Instance.IsTutorial == false)
		{ 
			SelectedStarCardUID											= 0;
			OnUserChoice_Handler(UserSelectionID.Cancel, 0, GDE_ConcertHallGrade.None);
		}
	}

	public override void StartAction()
	{
		SelectedStarCardUID											= 0;
		SelectedGrade												= GDE_ConcertHallGrade.None;

		SubWindow_SelectStarCard.SetButtonHandler(OnBtnClick_Cancle, OnBtnClick_Next);
		SubWindow_SelectStarCard.OpenSubWindow();

		SubWindow_SelectGrade.CloseSubWindow();

		base.StartAction();
	}

	public void SetWindowData(BlockNation block, List<ConcertHallHostParam> hostInfoList)
	{
		NationBolck													= block;
		// Clearing first stops entries from an earlier call from lingering. The caller's list is
		// copied, not kept.
		ConcertHallHostInfoList.Clear();
		ConcertHallHostInfoList.AddRange(hostInfoList);

		SetupComponent();
	}

	private void SetupComponent()
	{
		if (null == NationBolck)
		{
			return;
		}

		GDS_Block db												= NationBolck.GetDB();
		if(db != null)
		{
			string name												= UIUtility.GetBlock_Name_LK(db.DisplayName);

			Helper_Linker.SetText(Linker, "NationName", name);
		}
	}
	
	public void SetUserChoiceHandler(CallbackUserChoice_HostConcertHall OnUserChoice_Handler)
	{
		this.OnUserChoice_Handler										= OnUserChoice_Handler;
	}

	public override void OnBtnClick_Close()
	{
		SelectedStarCardUID												= 0;
		OnUserChoice_Handler(UserSelectionID.Cancel, 0, GDE_ConcertHallGrade.None);
	}

	public void OnBtnClick_Next()
	{
		if (Singleton.Data.SingletonData<SceneSharedData>.Instance.IsTutorial == true)
		{
			if (OnEventHandler_SelectStarCard != null)
			{
				OnEventHandler_SelectStarCard();
			}
		}
		// This UID is what Prev restores to the picker and what Host reports.
		SelectedStarCardUID												= SubWindow_SelectStarCard.GetCurrentSelectedCardID();
		SubWindow_SelectStarCard.CloseSubWindow();

		// If the selected UID is not in the list, GetHostParam returns null and that null is
		// passed to SetHostInfo.
		SubWindow_SelectGrade.SetHostInfo(NationBolck.BlockID, GetHostParam(SelectedStarCardUID));
		SubWindow_SelectGrade.SetButtonHandler(OnBtnClick_Prev, OnBtnClick_Host);
		SubWindow_SelectGrade.OpenSubWindow();
	}

	public void OnBtnClick_Cancle()
	{
		SelectedStarCardUID												= 0;
		OnUserChoice_Handler(UserSelectionID.Cancel, 0, GDE_ConcertHallGrade.None);
	}

	public void OnBtnClick_Prev()
	{
		// Going back keeps the earlier card choice; no grade is stored until Host is pressed.
		SubWindow_SelectGrade.CloseSubWindow();

		SubWindow_SelectStarCard.SetCurrentSelectedCardID(SelectedStarCardUID);										// 기존에 설정한 내용 가져오기.
		SubWindow_SelectStarCard.SetButtonHandler(OnBtnClick_Cancle, OnBtnClick_Next);
		SubWindow_SelectStarCard.OpenSubWindow();
	}

	public void OnBtnClick_Host()
	{
		// The grade is read from the sub-window only at this moment.
		SelectedGrade													= SubWindow_SelectGrade.GetSelectedGrade();
		OnUserChoice_Handler(UserSelectionID.Confirm, SelectedStarCardUID, SelectedGrade);
	}
	
	private ConcertHallHostParam GetHostParam(long StarCardInstID)
	{
		// Linear search by StarCardInstID. On a miss, it logs the wanted ID and then every entry's
		// ID, numbered from 1, and returns null. Example: entries 10 and 20, asked for 30, logs
		// 30, then "1 … 10" and "2 … 20".
		int count															= ConcertHallHostInfoList.Count;
		for (int i = 0; i < count; ++i)
		{
			if (StarCardInstID == ConcertHallHostInfoList[i].StarCardInstID)
			{
				return ConcertHallHostInfoList[i];
			}
		}

		common.log.error("GetHostParam Error, StarCardID : {0}", StarCardInstID);
		for (int i = 0; i < count; ++i)
		{
			common.log.error("ConcertHallHostInfoList{0} StarCardID : {1}", (i + 1), ConcertHallHostInfoList[i].StarCardInstID);
		}

		return null;
	}

	public void OnEventHandler(CallbackEmpty handler)
	{
		OnEventHandler_SelectStarCard														= handler;
	}

	private void AttachComponent()
	{
		// Both steps are created as children of this window and start closed; StartAction decides
		// which one opens.
		SubWindow_SelectStarCard														= UI_SubWindow_SelectHostStarCard.CreateSubWindow(transform);
		SubWindow_SelectStarCard.CloseSubWindow();

		SubWindow_SelectGrade															= UI_SubWindow_SelectHostConcertHallGrade.CreateSubWindow(transform);
		SubWindow_SelectGrade.CloseSubWindow();
	}
}
