/*
 * Offers to revive a ghost-city concert hall on a nation block. SetWindowData stores the block and
 * the ghost city's owner, star-card instance ID and grade. It then fills in the star card, three
 * building slots (OnAir, Concert, SMNation), the host cost and the admission fee, with each price
 * computed by the block for the local player. Host reports Confirm, and cancel, close or escape
 * report Cancel, to the handler from SetUserChoiceHandler. No card or grade is passed back.
 */
using common.logic.game;
using UnityEngine;
using UnityEngine.UI;

using common.mode.game;
using GDS_ClientDefine;

public class UI_Window_PlayerAction_Revive_ConcertHall : UI_Window_PlayerAction 
{
	public delegate void CallbackUserChoice_ReviveConcertHall(UserSelectionID selection);

	protected UILinker											Linker;

	protected BlockNation										NationBolck;
	/// <summary>
	/// Ghost-city details stored by SetWindowData and read by SetupComponent for the star card and
	/// every price call.
	/// </summary>
	protected long												GhostCity_OwnerID;
	protected long												GhostCity_StarCardInstID;
	protected GDE_ConcertHallGrade								GhostCity_Grade;
	protected UIComponent_StarCard								StarCard;
	protected UIComponent_PlayerAction_BuildingSlot				BuildSlot_OnAir;
	protected UIComponent_PlayerAction_BuildingSlot				BuildSlot_Concert;
	protected UIComponent_PlayerAction_BuildingSlot				BuildSlot_SMNation;

	private CallbackUserChoice_ReviveConcertHall				OnUserChoice_Handler;

	public UI_Window_PlayerAction_Revive_ConcertHall()
		: base(RenneRa.Window.WindowID.PLAYERACTION_REVIVE_CONCERTHALL, false) 
	{}

	protected override void InitWindow() 
	{
		Linker													= GetComponent<UILinker>();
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
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}

	public void SetWindowData(BlockNation block, long ghostcityOwnerID, long ghostcityStarcardUID, GDE_ConcertHallGrade ghostcityGrade)
	{
		NationBolck												= block;
		GhostCity_Grade											= ghostcityGrade;
		GhostCity_OwnerID										= ghostcityOwnerID;
		GhostCity_StarCardInstID								= ghostcityStarcardUID;

		SetupComponent();
	}

	private void SetupComponent()
	{
		// A null block leaves the star card, slots and prices untouched.
		if (null == NationBolck)
		{
			return;
		}

		GDS_Block db											= NationBolck.GetDB();
		if(db != null)
		{
			string name											= UIUtility.GetBlock_Name_LK(db.DisplayName);
			Helper_Linker.SetText(Linker, "NationName", name);

			// Shows the star card owned by the ghost city's owner, not one of the local player's
			// cards.
			StarCard.SetOwnedStarCard(GhostCity_OwnerID, GhostCity_StarCardInstID);
			StarCard.gameObject.SetActive(true);

			// Every price below is computed for the local player's user ID against the ghost
			// city's owner and star card.
			long myUserID										= GamePlayerManager.Get().GetMe().UserID;
			long buildPrice_Concert								= NationBolck.CalMoney_GhostCityPrice_ForBuildingSlot(myUserID, GhostCity_OwnerID, GhostCity_StarCardInstID, GDE_ConcertHallGrade.Concert);
			long buildPrice_SMNation							= NationBolck.CalMoney_GhostCityPrice_ForBuildingSlot(myUserID, GhostCity_OwnerID, GhostCity_StarCardInstID, GDE_ConcertHallGrade.SMNation);
			long buildPrice_OnAir								= NationBolck.CalMoney_GhostCityPrice_ForBuildingSlot(myUserID, GhostCity_OwnerID, GhostCity_StarCardInstID, GDE_ConcertHallGrade.OnAir);
			// A slot gets WhyCantBuild.None only when the stored ghost-city grade compares at or
			// above that slot's grade; otherwise it gets ConcertHall_Revive_IsOverGrade. Example:
			// with the stored grade equal to Concert, the Concert slot passes, and each other slot
			// passes or fails by how its grade compares with Concert.
			BuildSlot_OnAir.SetData(buildPrice_OnAir				, GDE_ConcertHallGrade.OnAir		, GhostCity_Grade, GhostCity_Grade >= GDE_ConcertHallGrade.OnAir		? WhyCantBuild.None : WhyCantBuild.ConcertHall_Revive_IsOverGrade, false);
			BuildSlot_Concert.SetData(buildPrice_Concert			, GDE_ConcertHallGrade.Concert		, GhostCity_Grade, GhostCity_Grade >= GDE_ConcertHallGrade.Concert		? WhyCantBuild.None : WhyCantBuild.ConcertHall_Revive_IsOverGrade, false);
			BuildSlot_SMNation.SetData(buildPrice_SMNation			, GDE_ConcertHallGrade.SMNation		, GhostCity_Grade, GhostCity_Grade >= GDE_ConcertHallGrade.SMNation	? WhyCantBuild.None : WhyCantBuild.ConcertHall_Revive_IsOverGrade, false);

			// Unlike the per-slot prices, the host cost and the admission use the ghost city's own
			// stored grade.
			long hostPrice											= NationBolck.CalMoney_GhostCityPrice(myUserID, GhostCity_OwnerID, GhostCity_StarCardInstID, GhostCity_Grade);
			Helper_Linker.SetMoney(Linker, "Host_Cost", hostPrice);

			long admission 											= NationBolck.CalMoney_Admission_If_Revive(GhostCity_Grade, GhostCity_OwnerID, GhostCity_StarCardInstID);
			Helper_Linker.SetMoney(Linker, "Admission", admission);
		}
	}
	
	public void SetUserChoiceHandler(CallbackUserChoice_ReviveConcertHall handler)
	{
		OnUserChoice_Handler									= handler;
	}

	public override void OnBtnClick_Close()
	{
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}

	public void OnBtnClick_Cancle()
	{
		OnUserChoice_Handler(UserSelectionID.Cancel);
	}

	public void OnBtnClick_Host()
	{
		OnUserChoice_Handler(UserSelectionID.Confirm);
	}

	private void AttachComponent()
	{
		// These holder paths must exist under the window. The components are created once, during
		// InitWindow, before any SetWindowData call uses them.
		Transform holder_StarCard								= transform.FindChild("Window_Frame/Content_BG/StarCardHolder");
		Transform holder_OnAir									= transform.FindChild("Window_Frame/Content_BG/OnAir_SlotHolder");
		Transform holder_Concert								= transform.FindChild("Window_Frame/Content_BG/Concert_SlotHolder");
		Transform holder_SMNation								= transform.FindChild("Window_Frame/Content_BG/SMNation_SlotHolder");

		StarCard												= UIComponent_StarCard.CreateComponent(holder_StarCard);
		BuildSlot_OnAir											= UIComponent_PlayerAction_BuildingSlot.CreateComponent(holder_OnAir);
		BuildSlot_Concert										= UIComponent_PlayerAction_BuildingSlot.CreateComponent(holder_Concert);
		BuildSlot_SMNation										= UIComponent_PlayerAction_BuildingSlot.CreateComponent(holder_SMNation);
	}
}
