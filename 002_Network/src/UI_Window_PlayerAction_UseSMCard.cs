/*
 * Asks the player to confirm using an SM card. SetWindowData looks up the card and its skill, then
 * sets a localized title with the skill's name and shows the card. StartAction makes the card
 * visible. Confirm reports USE; Close, Cancel and Escape report CANCEL. Escape has no tutorial
 * check here. SetUserChoiceHandler must be set before any of these, because the handler is called
 * without a null check.
 */
using System;
using RenneRa.Window;
using UnityEngine;
using UnityEngine.UI;
using common;
using common.util;
using common.logic.game;
using Singleton.Component;

public class UI_Window_PlayerAction_UseSMCard : UI_Window_PlayerAction
{
	/// <summary>
	/// TitleText and SMCardHolder are serialized fields, filled from the scene or prefab rather
	/// than in code.
	/// </summary>
	[SerializeField]
	private Text TitleText;

	[SerializeField]
	private Transform SMCardHolder;

	private UI_Window_PlayerAction_UseSMCard.CallbackUserChoice_UseSMCard OnUserChoice_Handler;
	protected int SMCardID;
	protected UIComponent_SMCard SMCard;

	protected override void InitWindow()
	{
		// The card component must exist before SetWindowData fills it.
		this.AttachComponent();
		base.InitWindow();
	}

	public UI_Window_PlayerAction_UseSMCard() : base(WindowID.PLAYERACTION_USE_SMCARD, false)
	{
	}

	public override void ShowWindow(bool isAnimation)
	{
		// Escape is registered only while the window is shown.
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
		this.OnUserChoice_Handler(UserSelectionID.CANCEL);
	}

	public void SetWindowData(int smcardID)
	{
		this.SMCardID = smcardID;
		this.SetupComponent();
	}

	private void SetupComponent()
	{
		// The chain goes card ID to card record to skill record. If either lookup fails, the title
		// and card keep their earlier contents.
		GDS_ClientDefine.GDS_SMCard gDS_SMCard = singleton<GameDB>.instance.FindSMCard(this.SMCardID);
		if (gDS_SMCard != null)
		{
			GDS_ClientDefine.GDS_SMCardSkill gDS_SMCardSkill = singleton<GameDB>.instance.FindSMCardSkill(gDS_SMCard.SkillID);
			if (gDS_SMCardSkill != null)
			{
				string sMCard_Name_LK = UIUtility.GetSMCard_Name_LK(gDS_SMCardSkill.Name);
				// POPUP_USESMCARDCHECK takes the skill's localized name as its single argument.
				string text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_USESMCARDCHECK", new string[]
				{
					sMCard_Name_LK
				});
				this.TitleText.text = text;
				this.SMCard.SetSMCard(this.SMCardID, null);
			}
		}
	}

	public override void StartAction()
	{
		// StartAction shows the card, whether or not SetupComponent found its data.
		this.SMCard.gameObject.SetActive(true);
		base.StartAction();
	}

	public void SetUserChoiceHandler(UI_Window_PlayerAction_UseSMCard.CallbackUserChoice_UseSMCard OnUserChoice_Handler)
	{
		this.OnUserChoice_Handler = OnUserChoice_Handler;
	}

	public override void OnBtnClick_Close()
	{
		this.OnUserChoice_Handler(UserSelectionID.CANCEL);
	}

	public void OnBtnClick_Confirm()
	{
		this.OnUserChoice_Handler(UserSelectionID.USE);
	}

	public void OnBtnClick_Cancel()
	{
		this.OnUserChoice_Handler(UserSelectionID.CANCEL);
	}

	private void AttachComponent()
	{
		this.SMCard = UIComponent_SMCard.CreateComponenet(this.SMCardHolder);
	}

	public delegate void CallbackUserChoice_UseSMCard(UserSelectionID yes_or_no);
}
