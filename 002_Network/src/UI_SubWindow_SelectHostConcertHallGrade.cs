/*
 * Lets the player pick a concert hall grade to host on a board block and shows what it would cost.
 * SetHostInfo copies the star card id and the per-grade reasons, finds the target block, fills the
 * three grade slots with their prices and recalculates. Every slot click recalculates again
 * through OnCheckDataChanged. The selected grade is read from the slots in a fixed priority:
 * SMNation, then Concert, otherwise OnAir. The Host and Pre buttons each run their handler once.
 */
using UnityEngine;
using common;
using common.dto.game;
using common.GameDB_Enum;
using common.logic.game;
using Singleton.Data;

public class UI_SubWindow_SelectHostConcertHallGrade : SubWindowBase
{
	protected Transform OnAirSlotHolder;
	protected Transform ConcertSlotHolder;
	protected Transform SMNationSlotHolder;

	protected UIComponent_PlayerAction_BuildingSlot OnAirBuildingSlot;
	protected UIComponent_PlayerAction_BuildingSlot ConcertBuildingSlot;
	protected UIComponent_PlayerAction_BuildingSlot SMNationBuildingSlot;
	protected UILinker CompLinker;

	protected CallbackEmpty OnBtnClickHandler_Host;  //!< BtnHost 핸들러
	protected CallbackEmpty OnBtnClickHandler_Pre;	//!< BtnSwipe 핸들러

	BlockNation TargetBlock;
	/// <summary>
	/// A private copy kept for the window's lifetime; SetHostInfo copies fields into it instead of
	/// keeping the caller's object.
	/// </summary>
	ConcertHallHostParam HostParam = new ConcertHallHostParam();

	void Awake()
	{
		CompLinker = GetComponent<UILinker>();
		CompLinker.LinkAllComponent();
		AttachBuildingSlots();
	}

	void AttachBuildingSlots()
	{
		OnAirSlotHolder = transform.FindChild("OnAir_SlotHolder");
		ConcertSlotHolder = transform.FindChild("Concert_SlotHolder");
		SMNationSlotHolder = transform.FindChild("SMNation_SlotHolder");


		OnAirBuildingSlot = UIComponent_PlayerAction_BuildingSlot.CreateComponent(OnAirSlotHolder);
		ConcertBuildingSlot = UIComponent_PlayerAction_BuildingSlot.CreateComponent(ConcertSlotHolder);
		SMNationBuildingSlot = UIComponent_PlayerAction_BuildingSlot.CreateComponent(SMNationSlotHolder);

		// All three slots share one callback, so any click re-runs the whole price and admission
		// display for whichever slot is now selected.
		OnAirBuildingSlot.SetCallback_OnSlotClick(OnCheckDataChanged);
		ConcertBuildingSlot.SetCallback_OnSlotClick(OnCheckDataChanged);
		SMNationBuildingSlot.SetCallback_OnSlotClick(OnCheckDataChanged);
	}

	public GDE_ConcertHallGrade GetSelectedGrade()
	{
		// If more than one slot reports selected, the higher grade wins. If none does, ONAIR is
		// returned as the default.
		if (SMNationBuildingSlot.IsSelected == true)
		{
			return GDE_ConcertHallGrade.SMNATION;
		}
		else if (ConcertBuildingSlot.IsSelected == true)
		{
			return GDE_ConcertHallGrade.CONCERT;
		}
		else
		{
			return GDE_ConcertHallGrade.ONAIR;
		}
	}

	public void SetHostInfo(int TargetBlockID, ConcertHallHostParam HostParam)
	{
		// A null parameter returns before TargetBlock is set, so the price methods that read
		// TargetBlock need an earlier successful call.
		if (null == HostParam)
			return;

		this.HostParam.StarCardInstID = HostParam.StarCardInstID;
		this.HostParam.CanBuildGrade = HostParam.CanBuildGrade;
		this.HostParam.Concert_Reason = HostParam.Concert_Reason;
		this.HostParam.SMNation_Resaon = HostParam.SMNation_Resaon;

		// The as cast gives null when the block is another type, and SetupBuildingSlot
		// dereferences it straight away, so the id must name a nation block.
		TargetBlock = AbstractGlobalInstance<GameMapManager>.Get().GetBlock(TargetBlockID) as BlockNation;
		SetupBuildingSlot();
		OnCheckDataChanged();
	}

	void SetupBuildingSlot()
	{
		long UID = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe().UserID;

		// Each slot gets its own grade's price for the local player and the chosen star card.
		// OnAir is always given NONE as its reason, while Concert and SMNation take theirs from
		// the host parameters.
		long ONAIR_Cost = TargetBlock.CalMoney_HostPrice_ForBuildingSlot(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.ONAIR);
		long CONC_Cost = TargetBlock.CalMoney_HostPrice_ForBuildingSlot(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.CONCERT);
		long SMNT_Cost = TargetBlock.CalMoney_HostPrice_ForBuildingSlot(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.SMNATION);

		OnAirBuildingSlot.SetData(ONAIR_Cost, GDE_ConcertHallGrade.ONAIR, TargetBlock.CH_Grade, WhyCantBuild.NONE, false);
		ConcertBuildingSlot.SetData(CONC_Cost, GDE_ConcertHallGrade.CONCERT, TargetBlock.CH_Grade, HostParam.Concert_Reason, false);
		SMNationBuildingSlot.SetData(SMNT_Cost, GDE_ConcertHallGrade.SMNATION, TargetBlock.CH_Grade, HostParam.SMNation_Resaon, false);
	}

	/** 입장료 계산 
	 *  내가 선택한 차원에 지었을 때 발생할 입장료 
	 */
	void CalculateAdmission()
	{
		long admission = 0;

		// Uses the same priority as GetSelectedGrade, so the admission shown always matches the
		// grade that would be returned.
		if (SMNationBuildingSlot.IsSelected == true)
		{
			admission = TargetBlock.CalMoney_Admission_If_Host_OR_TakeOver(GDE_ConcertHallGrade.SMNATION, HostParam.StarCardInstID);
		}
		else if (ConcertBuildingSlot.IsSelected == true)
		{
			admission = TargetBlock.CalMoney_Admission_If_Host_OR_TakeOver(GDE_ConcertHallGrade.CONCERT, HostParam.StarCardInstID);
		}
		else
		{
			admission = TargetBlock.CalMoney_Admission_If_Host_OR_TakeOver(GDE_ConcertHallGrade.ONAIR, HostParam.StarCardInstID);
		}

		Helper_Linker.SetMoney(CompLinker, "Admission", admission);
	}

	/** 할인 없는 건축비용 */
	long CalculateHostPrice_NoDiscount()
	{
		long UID = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe().UserID;
		long costprice = 0;

		if (SMNationBuildingSlot.IsSelected == true)
		{
			costprice = TargetBlock.CalMoney_HostPrice_NoDicount(GDE_ConcertHallGrade.SMNATION);
		}
		else if (ConcertBuildingSlot.IsSelected == true)
		{
			costprice = TargetBlock.CalMoney_HostPrice_NoDicount(GDE_ConcertHallGrade.CONCERT);
		}
		else
		{
			costprice = TargetBlock.CalMoney_HostPrice_NoDicount(GDE_ConcertHallGrade.ONAIR);
		}

		Helper_Linker.SetMoney(CompLinker, "Host_Price", costprice);
		return costprice;
	}

	/** 할인된 건축비용 */
	long CalculateHostPrice()
	{
		long costprice = 0;

		long UID = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe().UserID;

		if (SMNationBuildingSlot.IsSelected == true)
		{
			costprice = TargetBlock.CalMoney_HostPrice(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.SMNATION);
		}
		else if (ConcertBuildingSlot.IsSelected == true)
		{
			costprice = TargetBlock.CalMoney_HostPrice(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.CONCERT);
		}
		else
		{
			costprice = TargetBlock.CalMoney_HostPrice(UID, HostParam.StarCardInstID, GDE_ConcertHallGrade.ONAIR);
		}

		// The discounted price is written both as the host cost and as the total concert cost.
		Helper_Linker.SetMoney(CompLinker, "Host_Cost", costprice);
		Helper_Linker.SetMoney(CompLinker, "Total_Concert_Cost_Price", costprice );

		return costprice;
	}

	void CalculateDiscountPrice(long hostPrice_NonDicount, long hostPrice )
	{
		// Example: an undiscounted price of 1000 and a discounted price of 800 show a discount of
		// 200.
		Helper_Linker.SetMoney(CompLinker, "Discount_Cost", hostPrice_NonDicount - hostPrice);
	}

	void OnCheckDataChanged()
	{
		// Both prices are computed before the discount because CalculateDiscountPrice takes their
		// difference. Each of these calls also writes its own text field.
		long hostPrice_NoDiscount = CalculateHostPrice_NoDiscount();
		long hostPrice = CalculateHostPrice();

		CalculateAdmission();
		CalculateDiscountPrice(hostPrice_NoDiscount, hostPrice);
	}

	public void SetButtonHandler(CallbackEmpty Handler_Pre, CallbackEmpty Handler_Host)
	{
		OnBtnClickHandler_Host = Handler_Host;
		OnBtnClickHandler_Pre = Handler_Pre;
	}

	public void OnBtnClick_Host()
	{
		if (null != OnBtnClickHandler_Host)
		{
			// Cleared after one call, as with the Pre handler, so further clicks do nothing until
			// SetButtonHandler runs again.
			OnBtnClickHandler_Host();
			OnBtnClickHandler_Host = null;
		}
	}

	public void OnBtnClick_Pre()
	{
		if (null != OnBtnClickHandler_Pre)
		{
			OnBtnClickHandler_Pre();
			OnBtnClickHandler_Pre = null;
		}
	}

	#region creator

	public static UI_SubWindow_SelectHostConcertHallGrade CreateSubWindow(Transform parent)
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame("UISubWindow_SelectHostConcertHallGrade");
		GameObject go = Object.Instantiate(prefab) as GameObject;
		UI_SubWindow_SelectHostConcertHallGrade comp = go.GetComponent<UI_SubWindow_SelectHostConcertHallGrade>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent(parent, false);
		go.SetActive(true);

		return comp;
	}

	#endregion
}
