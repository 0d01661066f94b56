/*
 * Shows the resort-build prompt for a vacation-spot block. SetWindowData fills in the land name
 * and the build price from the game's money calculator. Every choice, whether build, cancel, close
 * or the escape key, goes as Confirm or Cancel to the handler set by SetUserChoiceHandler. That
 * handler must be set before any button or escape can fire.
 */
using common.logic.game;
using UnityEngine;
using UnityEngine.UI;

using common.mode.game;
using GDS_ClientDefine;

public class UI_Window_PlayerAction_BuildResort : UI_Window_PlayerAction 
{
	public delegate void CallbackUserChoice_BuildResort(UserSelectionID selection);
	
	protected UILinker											Linker;
	private CallbackUserChoice_BuildResort						OnUserChoice_Handler;

	public UI_Window_PlayerAction_BuildResort()
		: base(RenneRa.Window.WindowID.PLAYERACTION_BUILD_RESORT, false) 
	{}

	protected override void InitWindow() 
	{
		Linker								= GetComponent<UILinker>();
		Linker.LinkAllComponent();
		
		base.InitWindow ();
	}

	public override void ShowWindow(bool isAnimation)
	{
		// The escape callback is added on every show and removed on every hide, so shows and hides
		// must stay paired.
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
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}

	public void SetWindowData(BlockVacationSpot block)
	{
		SetupComponent(block);
	}

	private void SetupComponent(BlockVacationSpot block)
	{
		// If the block or its data is null, the labels keep whatever they showed before.
		if (null == block)
		{
			return;
		}

		GDS_Block db = block.GetDB();
		if(db != null)
		{
			string name = UIUtility.GetBlock_Name_LK(db.DisplayName);

			// One final build price is written to all three money labels: HostPrice, TotalPrice
			// and PaymentPrice.
			long buildPrice_final					= GameManager.Get().MoneyCalculator.CalMoney_VC_BuildPrice(block.BlockID);

			Helper_Linker.SetText(Linker, "LandName", name);
			Helper_Linker.SetMoney(Linker, "HostPrice", buildPrice_final);
			Helper_Linker.SetMoney(Linker, "TotalPrice", buildPrice_final);
			Helper_Linker.SetMoney(Linker, "PaymentPrice", buildPrice_final);
		}
	}

	public void SetUserChoiceHandler(CallbackUserChoice_BuildResort handler)
	{
		OnUserChoice_Handler				= handler;
	}

	public void OnBtnClick_Build()
	{
		OnUserChoice_Handler(UserSelectionID.Confirm);
	}

	public void OnBtnClick_Cancel()
	{
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}

	public override void OnBtnClick_Close()
	{
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}
}
