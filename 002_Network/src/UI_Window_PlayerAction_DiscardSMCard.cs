/*
 * Lets the player choose which of two SM cards to keep selected for discard: the old card or the
 * new one. SetWindowData stores both IDs and preselects the old card. StartAction resets the check
 * marks to the old card and shows the window. Tapping a card moves both the selection and the
 * check mark. Confirm, close and escape all report the current selection to the handler from
 * SetUserChoiceHandler.
 */
using common.logic.game;
using UnityEngine;
using UnityEngine.UI;

using common.mode.game;
using GDE_ClientDefine;


public class UI_Window_PlayerAction_DiscardSMCard : UI_Window_PlayerAction 
{
	public delegate void CallbackUserChoice_DiscardSMCard(int discardID);


	[SerializeField]
	private Transform										Holder_Old;
	[SerializeField]
	private Transform										Holder_New;

	[SerializeField]
	private GameObject										CheckMark_Old;
	[SerializeField]
	private GameObject										CheckMark_New;

	protected UIComponent_SMCard							SMCard_Old;
	protected UIComponent_SMCard							SMCard_New;
	protected int											SMCardID_Old;
	protected int											SMCardID_New;
	/// <summary>
	/// Always holds either SMCardID_Old or SMCardID_New, and starts as the old one.
	/// </summary>
	protected int											SMCardID_Select;
	private CallbackUserChoice_DiscardSMCard				OnUserChoice_Handler;

	public UI_Window_PlayerAction_DiscardSMCard()
	: base(RenneRa.Window.WindowID.PLAYERACTION_DISCARD_SMCARD, false) 
	{}

	protected override void InitWindow() 
	{
		AttachComponent();

		base.InitWindow ();
	}

	public override void ShowWindow(bool isAnimation)
	{
		Singleton.Component.SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(OnEscape_Select);

		base.ShowWindow(isAnimation);
	}

	public override void HideWindow(bool isAnimation)
	{
		Singleton.Component.SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow(OnEscape_Select);

		base.HideWindow(isAnimation);
	}

	private void OnEscape_Select()
	{
		// Escape reports the current selection just like Confirm, instead of cancelling.
		OnUserChoice_Handler(SMCardID_Select);
	}

	public void SetWindowData(int smcardID_Old, int smcardID_New)
	{
		SMCardID_Old	= smcardID_Old;
		SMCardID_New	= smcardID_New;
		// StartAction resets only the check marks, not this field. Calling SetWindowData before
		// StartAction keeps the selection and the marks in agreement.
		SMCardID_Select	= smcardID_Old;

		SMCard_Old.SetSMCard(SMCardID_Old, OnSMCardSelected_Old);
		SMCard_New.SetSMCard(SMCardID_New, OnSMCardSelected_New);
	}

	public override void StartAction()
	{
		CheckMark_Old.SetActive(true);
		CheckMark_New.SetActive(false);
		SMCard_Old.gameObject.SetActive(true);
		SMCard_New.gameObject.SetActive(true);

		base.StartAction();
	}

	public void SetUserChoiceHandler(CallbackUserChoice_DiscardSMCard handler)
	{
		OnUserChoice_Handler				= handler;
	}

	public override void OnBtnClick_Close()
	{
		OnUserChoice_Handler(SMCardID_Select);
	}

	public void OnBtnClick_Confirm()
	{
		OnUserChoice_Handler(SMCardID_Select);
	}

	/// <summary>
	/// The ID passed in by the card component is ignored and the stored ID for that slot is used.
	/// The new-card handler below works the same way.
	/// </summary>
	private void OnSMCardSelected_Old(int SMCardID)
	{
		SMCardID_Select									= SMCardID_Old;

		CheckMark_Old.SetActive(true);
		CheckMark_New.SetActive(false);
	}

	private void OnSMCardSelected_New(int SMCardID)
	{
		SMCardID_Select									= SMCardID_New;

		CheckMark_Old.SetActive(false);
		CheckMark_New.SetActive(true);
	}

	private void AttachComponent()
	{
		// Created under the serialized holders during InitWindow, so both exist before
		// SetWindowData calls SetSMCard on them.
		SMCard_Old										= UIComponent_SMCard.CreateComponenet(Holder_Old);
		SMCard_New										= UIComponent_SMCard.CreateComponenet(Holder_New);
	}
}
