/*
 * Lets the player upgrade a concert hall on a nation block by choosing a grade in one sub-window.
 * SetWindowdata stores the block and the arena and dome reasons, and StartAction passes them to
 * the grade sub-window. Upgrade reports the chosen grade to the handler. Close, Cancel and Escape
 * (outside tutorials) report CANCEL with None. StartAction reads the block's BlockID, so
 * SetWindowdata must give a non-null block first. SetUserChoiceHandler must come before any
 * button.
 */
using System;
using RenneRa.Window;
using common.logic.game;
using Singleton.Component;

public class UI_Window_PlayerAction_Upgrade_ConcertHall : UI_Window_PlayerAction
{
	protected UILinker Linker;
	private UI_Window_PlayerAction_Upgrade_ConcertHall.CallbackUserChoice_UpgradeConcertHall OnUserChoice_Handler;
	protected BlockNation NationBolck;
	protected GDE_ConcertHallGrade SelectedGrade;
	protected UI_SubWindow_SelectUpgradeConcertHallGrade SubWindow_SelectGrade;
	protected WhyCantBuild Arena_Reason;
	protected WhyCantBuild Dome_Reason;

	protected override void InitWindow()
	{
		this.Linker = base.GetComponent<UILinker>();
		this.Linker.LinkAllComponent();

		this.SubWindow_SelectGrade = UI_SubWindow_SelectUpgradeConcertHallGrade.CreateSubWindow(base.transform);
		// The grade sub-window starts closed until StartAction opens it.
		this.SubWindow_SelectGrade.CloseSubWindow();
		

		base.InitWindow();
	}

	public UI_Window_PlayerAction_Upgrade_ConcertHall() : base(WindowID.PLAYERACTION_UPGRADE_CONCERTHALL, false)
	{
	}

	public override void ShowWindow(bool isAnimation)
	{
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
		// During a tutorial, escape is ignored, and the window stays open.
		if (!Singleton.Data.SingletonData<SceneSharedData>.Instance.IsTutorial)
		{
			this.OnUserChoice_Handler(UserSelectionID.CANCEL, GDE_ConcertHallGrade.None);
		}
	}

	public void SetWindowdata(BlockNation block, WhyCantBuild arenaReason, WhyCantBuild domeReason)
	{
		this.NationBolck = block;
		this.Arena_Reason = arenaReason;
		this.Dome_Reason = domeReason;
		this.SetupComponent();
	}

	private void SetupComponent()
	{
		// With no block, the name text is left unchanged. StartAction would still dereference the
		// block later.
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
		// The selection is reset for each action. It is set only when Upgrade is pressed.
		this.SelectedGrade = GDE_ConcertHallGrade.None;
		// The arena and dome reasons go to the sub-window as given, and this window does not read
		// them.
		this.SubWindow_SelectGrade.SetHostInfo(this.NationBolck.BlockID, this.Arena_Reason, this.Dome_Reason);
		this.SubWindow_SelectGrade.SetButtonHandler(new CallbackEmpty(this.OnBtnClick_Cancel), new CallbackEmpty(this.OnBtnClick_Upgrade));
		this.SubWindow_SelectGrade.OpenSubWindow();
		base.StartAction();
	}

	public void SetUserChoiceHandler(UI_Window_PlayerAction_Upgrade_ConcertHall.CallbackUserChoice_UpgradeConcertHall handler)
	{
		this.OnUserChoice_Handler = handler;
	}

	public override void OnBtnClick_Close()
	{
		this.OnUserChoice_Handler(UserSelectionID.CANCEL, GDE_ConcertHallGrade.None);
	}

	public void OnBtnClick_Upgrade()
	{
		this.SelectedGrade = this.SubWindow_SelectGrade.GetSelectedGrade();
		// The grade is read from the sub-window at the moment of the press.
		this.OnUserChoice_Handler(UserSelectionID.UPGRADE, this.SelectedGrade);
	}

	public void OnBtnClick_Cancel()
	{
		this.OnUserChoice_Handler(UserSelectionID.CANCEL, GDE_ConcertHallGrade.None);
	}

	public delegate void CallbackUserChoice_UpgradeConcertHall(UserSelectionID selection, GDE_ConcertHallGrade grade);
}
