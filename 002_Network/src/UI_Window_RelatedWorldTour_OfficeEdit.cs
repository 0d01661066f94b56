/*
 * Edits one office: its name and picture, five character placement slots, prev/next arrows that
 * step through the sorted office list, and a Select, NotSelect or Purchase button that depends on
 * ownership. SetWindowData loads the office's deployed character IDs into the shared LobbyStatus
 * edit list, and SetupComponent then redraws everything from GameDB and that list. Select sends
 * the five slot IDs to the server only when the office differs from the one in use or the edits
 * differ from the saved slots. Purchase sends a buy request, and its response leads to a redraw.
 * Closing is refused with a notice while the NotClickable overlay is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RenneRa.Window;
using RenneRa.Data;
using Singleton.Data;
using Network.Web;
using Network.Web.Client;
using common;
using common.util;
using common.net.msg.web.request;
using common.net.msg.web.response;
using common.dto.web;

public class UI_Window_RelatedWorldTour_OfficeEdit : UI_Window_RelatedWorldTour
{
	/// <summary>
	/// The arrow buttons are hidden at the ends of the sorted office list by SetArrowButtonState.
	/// </summary>
	[SerializeField] private Button PrevButton;
	[SerializeField] private Button NextButton;

	protected UILinker Linker;

	protected int OfficeID;
	/// <summary>
	/// Five slots, matching the five slot fields of the update request. AttachComponent fills the
	/// entries during InitWindow, so they are null before that.
	/// </summary>
	protected UIComponent_RelatedWorldTour_CharacterDeploy[] CharacterDeployList = new UIComponent_RelatedWorldTour_CharacterDeploy[5];

	public UI_Window_RelatedWorldTour_OfficeEdit()
		: base(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT, true)
	{
	}

	protected override void InitWindow()
	{
		// The linker must be linked before any Helper_Linker lookup by name in this window.
		Linker = this.GetComponent<UILinker>();
		Linker.LinkAllComponent();

		AttachComponent();

		base.InitWindow();
	}

	public override void HideWindow(bool isAnimation)
	{
		// SetButtonState shows NotClickable for an owned office with zero deployed characters. In
		// that case hiding is refused and the placement notice appears instead.
		if (Helper_Linker.ActiveInHierarchy(Linker, "NotClickable"))
		{
			CreateMessageBox();
		}
		else
		{
			base.HideWindow(isAnimation);
		}
	}

	#region Update Data & UI

	public override void ReceiveServerData()
	{
		// Server updates that arrive while hidden are ignored; SetWindowData redraws the next time
		// the window opens.
		if (IsShown == true)
		{
			SetupComponent();
		}
	}

	public void SetWindowData(int officeID)
	{
		this.OfficeID = officeID;
		// This must run before SetupComponent, because the slot list and the button state both
		// read the edit list it fills.
		ResetDeployCharIDList();

		SetupComponent();
	}

	private void SetupComponent()
	{
		GDS_ClientDefine.GDS_Office gds_office = GameDB.instance.FindOffice(OfficeID);
		// For an unknown office ID nothing is redrawn, and the previous content stays on screen.
		if (gds_office == null)
		{
			return;
		}

		string officeName = UIUtility.GetOffice_Name(gds_office.OfficeType);
		Sprite officeSprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_TEXTURES_LOBBY, gds_office.Office_Img);

		Helper_Linker.SetText(Linker, "OfficeName_Txt", officeName);
		Helper_Linker.SetSprite(Linker, "OfficePicture_Img", officeSprite);

		SetDeployCharacterList();
		SetArrowButtonState();
		SetButtonState();
	}

	/// <summary>
	/// OFFICE 배치 캐릭터 정보 갱신
	/// </summary>
	private void ResetDeployCharIDList()
	{
		// An owned office copies its saved slots into the edit list. An unowned office gets an
		// empty list, so every slot is drawn empty.
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedOffice(OfficeID))
		{
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetOfficeDeployCharIDList(OfficeID);
		}
		else
		{
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.ClearOfficeDeployCharIDList();
		}
	}

	/// <summary>
	/// OFFICE 데이터에 따른 CHARACTER DEPLOY 리스트 세팅
	/// </summary>
	private void SetDeployCharacterList()
	{
		List<int> deployCharacterIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOfficeDeployCharIDList();
		for (int i = 0; i < CharacterDeployList.Length; i++)
		{
			CharacterDeployList[i].Clear();

			// Position and facing come from the slot index, whether or not a character occupies
			// the slot.
			LobbyEditCharacter char_title = AbstractGlobalInstance<LobbyManager>.Get().GetEditCharacter(OfficeID, i);	// 위치 정보
			// Slots past the list length, or whose ID is not found in GameDB, fall through to
			// SetEmptyCharacter. With three IDs, for example, slots 3 and 4 are empty.
			if (deployCharacterIDList.Count > i)
			{
				GDS_ClientDefine.GDS_Character gds_character = GameDB.instance.FindCharacter(deployCharacterIDList[i]);
				if (gds_character != null)
				{
					CharacterDeployList[i].SetCharacterDeploy(i, OfficeID, gds_character.ID, char_title.Position, char_title.LookDir);
					Helper_UI.SetActive(CharacterDeployList[i], true);
					continue;
				}
			}
			CharacterDeployList[i].SetEmptyCharacter(i, OfficeID, char_title.Position, char_title.LookDir);
			Helper_UI.SetActive(CharacterDeployList[i], true);
		}
	}

	/// <summary>
	/// Arrow 버튼 상태 갱신
	/// </summary>
	private void SetArrowButtonState()
	{
		List<GDS_ClientDefine.GDS_Office> officeList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAllOfficeList();
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOfficeList(ref officeList);

		if (officeList != null)
		{
			for (int i = 0, iMax = officeList.Count; i < iMax; ++i)
			{
				if (officeList[i].ID == OfficeID)
				{
					// At sorted index 0 of 4, Prev is hidden and Next is shown. If the office is
					// not in the list, both buttons keep their previous state.
					bool isShowPrev = (i - 1) >= 0;
					bool isShowNext = (i + 1) < officeList.Count;

					Helper_UI.SetActive(PrevButton as Selectable, isShowPrev);
					Helper_UI.SetActive(NextButton as Selectable, isShowNext);
				}
			}
		}
	}

	/// <summary>
	/// Select/Not select/Purchase 버튼 세팅
	/// </summary>
	private void SetButtonState()
	{
		GDS_ClientDefine.GDS_Office gds_office = GameDB.instance.FindOffice(OfficeID);
		if (gds_office == null)
		{
			return;
		}

		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsOwnedOffice(OfficeID))
		{
			// Zero deployed characters gives NotSelect and raises the NotClickable blocker that
			// Close and HideWindow check.
			int deployCharacterCount = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOfficeDeployCharCount();

			bool enableSelect = (deployCharacterCount > 0) ? true : false;
			string state = enableSelect ? "Select" : "NotSelect";

			Helper_Linker.ToggleLinkedObject(Linker, "Btn", state);
			Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable", !enableSelect);
		}
		else
		{
			Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Purchase");

			// The coin icon depends on the office's price type. The amount shown is the GameDB
			// price.
			string coinIconStr = UIUtility.GetPrice_CoinIcon_Lobby(gds_office.PriceType);
			Sprite coinIconSprite = SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_COMMON, coinIconStr);

			Helper_Linker.SetSprite(Linker, "Price_Icon", coinIconSprite);
			Helper_Linker.SetMoney(Linker, "Cost_Money", gds_office.Price);	// 가격
		}
	}

	#endregion

	#region Internal Functions

	private void CreateMessageBox()
	{
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_OFFICE_CHARACTERPLACE", "LOBBY_OFFICE_CHARACTERPLACE_REQCHAR");
	}

	private bool IsDeployCharacterChanged()
	{
		List<int> OfficeSlotList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOfficeSlotList(OfficeID);	// 서버에 요청 보낸 캐릭터 리스트 (5)
		List<int> EditedCharacterList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOfficeDeployCharIDList();// 편집 중인 캐릭터 리스트 (5)

		// If either list is null or shorter than five, the method reports no change. Otherwise the
		// first five entries are compared pairwise, and extra entries are ignored.
		if ((OfficeSlotList != null) && (EditedCharacterList != null))
		{
			if ((OfficeSlotList.Count >= 5) && (EditedCharacterList.Count >= 5))
			{
				for (int i = 0; i < 5; i++)
				{
					if (OfficeSlotList[i] != EditedCharacterList[i])
					{
						return true;	// 서버에 요청 보낸 데이터와 편집 중인 데이터 불일치
					}
				}
			}
		}
		return false;
	}

	#endregion

	#region Request & Response

	private void OnRequest_SelectOffice()
	{
		common.net.msg.web.request.office_slot_update request = new common.net.msg.web.request.office_slot_update();
		if (request != null)
		{
			List<int> deployCharacterIDList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOfficeDeployCharIDList();
			// The request is sent only when the edit list holds at least five IDs. Entries past
			// the fifth are not sent.
			if (deployCharacterIDList.Count >= 5)
			{
				request.office_id = OfficeID;
				request.slot_1_character_id = deployCharacterIDList[0];
				request.slot_2_character_id = deployCharacterIDList[1];
				request.slot_3_character_id = deployCharacterIDList[2];
				request.slot_4_character_id = deployCharacterIDList[3];
				request.slot_5_character_id = deployCharacterIDList[4];

				// Only a success handler is given, and failure does nothing here.
				HttpProtocolManager.GetInstance().Request(request, OnSuccess_SelectOffice, null, true);
			}
		}
	}

	private void OnSuccess_SelectOffice(global::common.net.msg.web.response.header response)
	{
		// Any non-success result code leaves the lobby state and the window untouched.
		if (response.result_code == common.net.msg.web.result.success)
		{
			global::common.net.msg.web.response.office_slot_update receivedData = response as global::common.net.msg.web.response.office_slot_update;
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalOfficeList(receivedData.office_list);
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetRenewalSlotList(receivedData.renew_slot);

			// The world tour swipe window is told about the new office data before this window
			// closes.
			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_WORLDTOUR);

			// This goes through the overridden HideWindow, so the NotClickable check still
			// applies.
			HideWindow(true);
		}
	}

	private void OnRequest_PurchaseOffice()
	{
		common.net.msg.web.request.buy_office request = new common.net.msg.web.request.buy_office();
		if (request != null)
		{
			request.office_id = OfficeID;

			HttpProtocolManager.GetInstance().Request(request, OnSuccess_PurchaseOffice, null, true);
		}
	}

	private void OnSuccess_PurchaseOffice(global::common.net.msg.web.response.header response)
	{
		if (response.result_code == common.net.msg.web.result.success)
		{
			global::common.net.msg.web.response.buy_office receivedData = response as global::common.net.msg.web.response.buy_office;
			// The account is updated for the spent currency and the office is added, so
			// IsOwnedOffice now holds for it.
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(receivedData.account_info);
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.AddOffice(receivedData.office_info);

			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            // The update is passed on under this window's own ID, so the office can be redrawn as
            // owned.
            AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_WORLDTOUR_OFFICE_EDIT);
		}
	}

	#endregion

	#region UI Events

	public void OnBtnClick_Close()
	{
		if (Helper_Linker.ActiveInHierarchy(Linker, "NotClickable"))
		{
			CreateMessageBox();
		}
		else
		{
			HideWindow(true);
		}
	}

	public void OnBtnClick_Select()
	{
		OFFICE curOffice = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseOffice();
		if (curOffice != null)
		{
			// A request goes out only when the office changes or the placement changed. With no
			// office in use, nothing is sent.
			if ((curOffice.OFFICE_ID != OfficeID) || (IsDeployCharacterChanged()))
			{
				OnRequest_SelectOffice(); // 서버에 데이터 전달
			}
		}

		// The window hides right away and does not wait for the server response.
		HideWindow(true);
	}

	public void OnBtnClick_NotSelect()
	{
		CreateMessageBox();
	}

	public void OnBtnClikc_Purchase()
	{
		// When LobbyStatus allows the purchase, the buy request is sent. Otherwise a not-enough
		// popup is chosen by price type, gold or dia; other price types do nothing.
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsPurchaseOffice(OfficeID))
		{
			OnRequest_PurchaseOffice();
		}
		else
		{
			GDS_ClientDefine.GDS_Office gds_office = GameDB.instance.FindOffice(OfficeID);
			if (gds_office != null)
			{
				if (gds_office.PriceType == GDE_PriceType.GOLD)  // 골드
				{
					AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(gds_office.Price, PopUpID.NOT_ENOUGH_GOLD_PURCHASE_OFFICE, WndID);
				}
				else if (gds_office.PriceType == GDE_PriceType.DIA) // 다이아
				{
					AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchDia(PopUpID.NOT_ENOUCH_DIA_PURCHASE_OFFICE);
				}
			}
		}
	}

	public void OnBtnClick_Next()
	{
		List<GDS_ClientDefine.GDS_Office> officeList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAllOfficeList();
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOfficeList(ref officeList);

		if (officeList != null)
		{
			for (int i = 0, iMax = officeList.Count; i < iMax; ++i)
			{
				if (officeList[i].ID == OfficeID)
				{
					// At the last office nothing changes, and the loop stops at the first matching
					// ID.
					if ((i + 1) < officeList.Count)
					{
						// This moves to the next office in the sorted list, officeList[i + 1].ID.
						OfficeID = officeList[i + 1].ID;
						SetWindowData(OfficeID);
					}
					break;
				}
			}
		}
	}

	public void OnBtnClick_Prev()
	{
		List<GDS_ClientDefine.GDS_Office> officeList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAllOfficeList();
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOfficeList(ref officeList);

		if (officeList != null)
		{
			for (int i = 0, iMax = officeList.Count; i < iMax; ++i)
			{
				if (officeList[i].ID == OfficeID)
				{
					// At the first office nothing changes.
					if ((i - 1) >= 0)
					{
						// This moves to the previous office in the sorted list, officeList[i - 1].ID.
						OfficeID = officeList[i - 1].ID;
						SetWindowData(OfficeID);
					}
					break;
				}
			}
		}
	}

	#endregion

	#region UI Function

	private void AttachComponent()
	{
		for (int i = 0, iMax = CharacterDeployList.Length; i < iMax; ++i)
		{
			// Each slot component is created under this window's transform, once, at InitWindow.
			CharacterDeployList[i] = UIComponent_RelatedWorldTour_CharacterDeploy.CreateComponent(transform);
		}
	}

	#endregion
}
