/*
 * Upgrades one item by using up three owned items of the same grade, and previews the next-grade
 * result. SetWindowData sets the target UID, and SetupComponent then rebuilds the cost, the empty
 * material slots, the button, both previews and the candidate list. Picking a row fills the first
 * free material slot, and tapping a filled slot empties it again. When all three slots are filled
 * and there is enough gold, a web request is sent. On success, lobby data is updated and a state
 * machine, advanced each Update, plays the upgrade animation; its events clear the material slots
 * and reload the window with the new item.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using common;
using common.net.msg.web.request;
using common.net.msg.web.response;
using System.Collections.Generic;
using common.util;
using Network.Web.Client;
using common.dto.web;

public class UI_Window_RelatedCharacter_ItemUpgrade : UI_Window_RelatedCharacter
{
	/// <summary>
	/// States run by FlowControl: UPGRADE while the animation plays, CLOSED once it has ended, NONE
	/// before any upgrade.
	/// </summary>
	private enum StateID
	{
		NONE,
		CLOSED,
		UPGRADE,
	}

	#region Properties
	#endregion

	#region SerializeField
	[SerializeField]
	private Button UpgradeButton;

	[SerializeField]
	private Button CancelButton;

	[SerializeField]
	private Button CloseButton;

	[SerializeField]
	private Transform UpgardeItemHolder;

	[SerializeField]
	private Transform EvolveItemHolder;

	[SerializeField]
	private Transform MaterialItemContainer;

	[SerializeField]
	private UI_ScrollContent_ItemList ScrollContent;
	#endregion

	#region Variables
	protected UILinker Linker;

	protected UIComponent_ItemSlot UpgradeItem;
	protected UIComponent_ItemSlot EvolveItem;

	protected List<CHARACTER_ITEM> OwnedItemList = new List<CHARACTER_ITEM>();
	/// <summary>
	/// Three material slots. An upgrade request is sent only when all three hold an item.
	/// </summary>
	protected UIComponent_ItemSlot[] MaterialItemList = new UIComponent_ItemSlot[3];

	protected long UpgradeItemUID;
	/// <summary>
	/// UID of the upgraded item from the server reply. The window switches to this item after the
	/// animation.
	/// </summary>
	protected long EvolveItemUID;

	protected Animation UpgradeAnim;

	private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();
	#endregion

	#region MonoBehaviour
	#endregion

	#region Initialize
	public UI_Window_RelatedCharacter_ItemUpgrade() : base(WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE)
	{
	}

	protected override void InitWindow()
	{
		// The upgrade effect lives on the Fx_ItemUpgrade child. While its Item_Upgrade clip plays,
		// the Close, Cancel and Upgrade handlers do nothing.
		UpgradeAnim = transform.FindChild("Fx_ItemUpgrade").GetComponent<Animation>();

		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();

		// States are registered before anything can change state.
		MakeFlowControl();

		AttachComponent();

		base.InitWindow();

		if (null != ScrollContent)
		{
			ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
			ScrollContent.eventClearItem = OnScrollClearListItem;
		}

		// Animation events arrive through the shared LobbyManager_AniEvent. An int event clears
		// that material slot, and an empty event reloads the window with the upgraded item.
		if (null != AbstractGlobalInstance<LobbyManager_AniEvent>.Get())
		{
			AbstractGlobalInstance<LobbyManager_AniEvent>.Get().SetEventHandler_Int(OnAnimEvent_ClearMaterial);
			AbstractGlobalInstance<LobbyManager_AniEvent>.Get().SetEventHandler_Empty(OnAnimEvent_RenewalData);
		}
	}

	public override void ReceiveServerData() 
	{
	}
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Advances the current state every frame. Only UPGRADE has per-frame work.
	/// </summary>
	private void Update()
	{
		FlowControl.UpdateState();
	}
	#endregion

	#region Setup Component
	public void SetWindowData(long itemUID)
	{
		UpgradeItemUID = itemUID;

		SetupComponent();
	}

	private void SetupComponent()
	{
		ClientLobbyStatus LobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		if (null == LobbyStatus)
		{
			return;
		}

		CHARACTER_ITEM UpgradeItemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(UpgradeItemUID);
		if (null == UpgradeItemInfo)
		{
			return;
		}

		GDS_ClientDefine.GDS_CharacterItem ItemData = singleton<GameDB>.instance.FindItem(UpgradeItemInfo.ITEM_ID, (GDE_ItemGrade)UpgradeItemInfo.GRADE);
		if (null == ItemData)
		{
			return;
		}

		// Both money labels show the same EvolvePrice. When gold is short, the label turns red
		// instead of gold, and the button label red instead of gray.
		Helper_Linker.SetMoney(Linker, "UpgradeCost_Money", ItemData.EvolvePrice);
		Helper_Linker.SetMoney(Linker, "NotUpgradeCost_Money", ItemData.EvolvePrice);

		bool IsUpgradableMoney = LobbyStatus.IsItemAnUpgradebleMoney(UpgradeItemUID);

		Color NormalColor = UIUtility.HexToColor(IsUpgradableMoney ? UIUtility.GOLD_HEX : UIUtility.RED_HEX);
		Color ButtonColor = UIUtility.HexToColor(IsUpgradableMoney ? UIUtility.GRAY_HEX : UIUtility.RED_HEX);

		Helper_Linker.SetMoneyColor(Linker, "UpgradeCost_Money", NormalColor);
		Helper_Linker.SetMoneyColor(Linker, "NotUpgradeCost_Money", ButtonColor);

		// The materials are emptied before SetButtonState, so the button is judged against empty
		// slots.
		SetMaterialItemList();
		SetButtonState();
		SetUpgradeItem();
		SetEvolveItem();
		SetOwnedItem();
	}

	private void SetButtonState()
	{
		if (true == IsFullMaterialItem())
		{
			Helper_Linker.ToggleLinkedObject(Linker, "Btn", "Upgrade");
		}
		else
		{
			Helper_Linker.ToggleLinkedObject(Linker, "Btn", "NotUpgrade");
		}
	}

	private void SetUpgradeItem()
	{
		CHARACTER_ITEM ItemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(UpgradeItemUID);
		if (null != ItemInfo)
		{
			GDS_ClientDefine.GDS_CharacterItem ItemData = singleton<GameDB>.instance.FindItem(ItemInfo.ITEM_ID, (GDE_ItemGrade)ItemInfo.GRADE);
			if (null != ItemData)
			{
				UpgradeItem.Clear();
				UpgradeItem.SetOwnedItem(UpgradeItemUID, 0);
				Helper_UI.SetActive(UpgradeItem, true);

				string ItemName = UIUtility.GetItem_Name_LK(ItemData.InName);
				string ItemDesc = UIUtility.GetItem_Desc_LK(ItemData.InName);

				Helper_Linker.SetText(Linker, "UpgradeItemName_Text", ItemName);
				Helper_Linker.SetText(Linker, "UpgradeItemDesc_Text", ItemDesc);
			}
		}
	}

	private void SetEvolveItem()
	{
		CHARACTER_ITEM ItemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(UpgradeItemUID);
		if (null != ItemInfo)
		{
			// The preview is the same item at the next grade. If no such item exists and the grade
			// is 4, the preview is hidden; for other grades with no next item, the preview is left
			// as it was.
			GDS_ClientDefine.GDS_CharacterItem ItemData = singleton<GameDB>.instance.FindItem(ItemInfo.ITEM_ID, (GDE_ItemGrade)ItemInfo.GRADE + 1);
			if (null != ItemData)
			{
				EvolveItem.Clear();
				EvolveItem.SetNotOwnedItemSlot(ItemData.GroupID, ItemData.Grade, 0);
				Helper_UI.SetActive(EvolveItem, true);

				string ItemName = UIUtility.GetItem_Name_LK(ItemData.InName);
				string ItemDesc = UIUtility.GetItem_Desc_LK(ItemData.InName);

				Helper_Linker.SetText(Linker, "EvolveItemName_Text", ItemName);
				Helper_Linker.SetText(Linker, "EvolveItemDesc_Text", ItemDesc);
			}
			else if (4 == ItemInfo.GRADE)
			{
				Helper_UI.SetActive(EvolveItem, false);
				Helper_Linker.SetText(Linker, "EvolveItemName_Text", string.Empty);
				Helper_Linker.SetText(Linker, "EvolveItemDesc_Text", string.Empty);
			}
		}
	}

	private void SetOwnedItem()
	{
		CHARACTER Character = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseCharacter();
		if (null == Character)
		{
			return;
		}

		OwnedItemList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetCurrentOwnedItemExceptEquipItemList(Character.CHARACTER_UID);
		// Walks backward so RemoveAt does not skip entries. Only items of the target's grade
		// remain, minus the target itself; for example, target grade 2 with [A g2, target g2, B
		// g3] leaves [A]. The list comes from the in-use character.
		for (int idx = OwnedItemList.Count - 1; idx >= 0; --idx)
		{
			CHARACTER_ITEM ItemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(UpgradeItemUID);
			if (null == ItemInfo)
			{
				continue;
			}

			if (OwnedItemList[idx].ITEM_UID == ItemInfo.ITEM_UID || OwnedItemList[idx].GRADE != ItemInfo.GRADE)
			{
				OwnedItemList.RemoveAt(idx);
			}
		}

		ScrollContent.TryListUpdate(OwnedItemList.Count, true);
	}

	private void SetMaterialItemList()
	{
		int SlotCount = MaterialItemList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			MaterialItemList[idx].Clear();
			MaterialItemList[idx].SetEmptyItemSlot();
			Helper_UI.SetActive(MaterialItemList[idx], true);
		}
	}

	/// <summary>
	/// True only when none of the three slots is empty.
	/// </summary>
	private bool IsFullMaterialItem()
	{
		int SlotCount = MaterialItemList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			if (false == MaterialItemList[idx].IsEmptySlot())
			{
				continue;
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// True disables the three buttons and shows their NotClickable covers; false reverses both.
	/// </summary>
	private void ActiveNotClickable(bool isActive)
	{
		UpgradeButton.enabled = !isActive;
		CancelButton.enabled = !isActive;
		CloseButton.enabled = !isActive;

		Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Upgrade", isActive);
		Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Cancel", isActive);
		Helper_Linker.SetActiveLinkedGO(Linker, "NotClickable_Close", isActive);
	}

	private void DoUpgradeAni_Item()
	{
		// Without the animation component, nothing is locked or played.
		if (null != UpgradeAnim)
		{
			ActiveNotClickable(true);
			FlowControl.ChangeState(StateID.UPGRADE);

			PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_ITEM_UPGRADE, false);
		}
	}
	#endregion

	#region Event Handler
	private void OnAnimEvent_ClearMaterial(int index)
	{
		// Called from an animation event with a slot index. Slots that are already empty are
		// skipped.
		if (false == MaterialItemList[index].IsEmptySlot())
		{
			MaterialItemList[index].Clear();
			MaterialItemList[index].SetEmptyItemSlot();
			MaterialItemList[index].SetButtonState(false);
		}
	}

	private void OnAnimEvent_RenewalData()
	{
		// Reloads the whole window with the upgraded item as the new target.
		SetWindowData(EvolveItemUID);
	}
	
	private void OnRequest_ItemUpgrade()
	{
		common.net.msg.web.request.item_upgrade ProtocolHeader = new common.net.msg.web.request.item_upgrade();
		if (null != ProtocolHeader)
		{
			int SlotCount = MaterialItemList.Length;
			for (int idx = 0; idx < SlotCount; ++idx)
			{
				// Material UIDs are added in slot order, then the target UID is set.
				ProtocolHeader.material_item_uid_list.Add(MaterialItemList[idx].ItemUID);
			}

			ProtocolHeader.item_uid = UpgradeItemUID;

			HttpProtocolManager.GetInstance().Request(ProtocolHeader, OnSuccess_ItemUpgrade, null, true);
		}
	}

	private void OnSuccess_ItemUpgrade(common.net.msg.web.response.header response)
	{
		// Result codes other than success are ignored here.
		if (common.net.msg.web.result.success == response.result_code)
		{
			common.net.msg.web.response.item_upgrade Response = response as common.net.msg.web.response.item_upgrade;

			EvolveItemUID = Response.upgrade_item_info.ITEM_UID;
						
			// Lobby data is updated before the animation and the refresh calls, so every reader
			// sees the upgraded item, the new balance and the used materials removed.
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(Response.account_info);
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RenewalItem(Response.upgrade_item_info);
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RemoveItemList(Response.remove_item_uid_list);
			
			DoUpgradeAni_Item();

			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();

			AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_HideItemDetailInfo();

			// Asks the character window and the item supervise window to reload from the updated
			// data.
			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE);
		}
	}
	#endregion

	#region Event Handler - Scroll View
	private void OnScrollUpdateListItem(int index, UIComponent_ItemSlot itemSlot)
	{
		if (0 <= index && index < OwnedItemList.Count)
		{
			bool IsMaterial = false;
			int SlotCount = MaterialItemList.Length;
			for (int idx = 0; idx < SlotCount; ++idx)
			{
				// A row gets a check mark if its item already sits in a material slot.
				if (OwnedItemList[index].ITEM_UID == MaterialItemList[idx].ItemUID)
				{
					IsMaterial = true;
					break;
				}
			}

			itemSlot.SetButtonState(true);
			itemSlot.SetCheckMark(IsMaterial);
			itemSlot.SetOwnedItem(OwnedItemList[index].ITEM_UID, index);
			itemSlot.SetSelectMaterialSlotEventHandler(OnEventHandler_SelectMaterial);
		}
	}

	private void OnScrollClearListItem(int index, UIComponent_ItemSlot itemSlot)
	{
		if (null != itemSlot)
		{
			itemSlot.Clear();
		}
	}

	private void OnEventHandler_SelectMaterial(long itemUID, int index)
	{
		int SlotCount = MaterialItemList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			// Fills the first empty material slot, redraws the picked row so its check mark
			// appears, and re-checks the button. If all three slots are full, it only logs.
			if (false == MaterialItemList[idx].IsEmptySlot())
			{
				continue;
			}

			MaterialItemList[idx].SetButtonState(true);
			MaterialItemList[idx].SetOwnedItem(itemUID, index);
			MaterialItemList[idx].SetSelectMaterialSlotEventHandler(OnEventHandler_ClearMaterial);
			ScrollContent.TryItemUpdate(index);
			SetButtonState();
			return;
		}

		common.log.debug("Full Material Item");
	}

	private void OnEventHandler_ClearMaterial(long itemUID, int index)
	{
		int SlotCount = MaterialItemList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			if (true == MaterialItemList[idx].IsEmptySlot())
			{
				continue;
			}

			// Finds the slot holding itemUID, empties it, and redraws row index so its check mark
			// clears.
			if (MaterialItemList[idx].ItemUID != itemUID)
			{
				continue;
			}

			MaterialItemList[idx].Clear();
			MaterialItemList[idx].SetEmptyItemSlot();
			MaterialItemList[idx].SetButtonState(false);
			ScrollContent.TryItemUpdate(index);
			SetButtonState();
			return;
		}		
	}
	#endregion

	#region Custom Event Handler - General
	public override void OnBtnClick_Close()
	{
		if (false == AnimationUtil.IsPlayingAnimation(UpgradeAnim, "Item_Upgrade"))
		{
			base.OnBtnClick_Close();
		}
	}

	public void OnBtnClick_Cancel()
	{
		if (false == AnimationUtil.IsPlayingAnimation(UpgradeAnim, "Item_Upgrade"))
		{
			HideWindow(true);
		}
	}

	public void OnBtnClick_Upgrade()
	{
		if (false == AnimationUtil.IsPlayingAnimation(UpgradeAnim, "Item_Upgrade"))
		{
			if (true == IsFullMaterialItem())
			{
				// If gold is short, the cost goes to TryBuy_NotEnouchGold instead of sending the
				// request.
				if (true == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsItemAnUpgradebleMoney(UpgradeItemUID))
				{
					OnRequest_ItemUpgrade();
				}
				else
				{
					int Cost = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetItemUpgradeCost(UpgradeItemUID);
					AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryBuy_NotEnouchGold(Cost, PopUpID.NOT_ENOUCH_GOLD_UPGRADE_ITEM, WindowID.RELATED_CHARACTER_WINDOW_ITEM_UPGRADE);
				}
			}
		}
	}

	public void OnBtnClick_NotUpgrade()
	{
		// The NotUpgrade button shows its message only while a material slot is still empty.
		if (false == IsFullMaterialItem())
		{
			AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.NOT_UPGARDE_ITME_LACK_MATERIAL, LobbyUI.ButtonState.ONE_BTN_CONFIRM);
		}		
	}
	#endregion

	#region Custom Method
	private void AttachComponent()
	{
		// The previews and material slots are created once here; SetupComponent only clears and
		// refills them.
		UpgradeItem = UIComponent_ItemSlot.CreateComponent(UpgardeItemHolder);
		EvolveItem = UIComponent_ItemSlot.CreateComponent(EvolveItemHolder);
		
		int SlotCount = MaterialItemList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			MaterialItemList[idx] = UIComponent_ItemSlot.CreateComponent(MaterialItemContainer);
		}
	}
	#endregion

	#region FlowControl
	private void MakeFlowControl()
	{
		// NONE has no callbacks, and CLOSED's enter callback does nothing.
		FlowControl.AddState(StateID.NONE);
		FlowControl.AddState(StateID.CLOSED, StateClosed_OnEnter);
		FlowControl.AddState(StateID.UPGRADE, StateUpgrade_OnEnter, StateUpgrade_OnUpdate);
	}

	private void StateClosed_OnEnter()
	{

	}

	private void StateUpgrade_OnEnter()
	{
		if (null != UpgradeAnim)
		{
			// Plays once at normal speed. StateUpgrade_OnUpdate checks each frame for its end.
			AnimationUtil.PlayAnimation(UpgradeAnim, "Item_Upgrade", WrapMode.Once, 1.0f);
		}
	}

	private void StateUpgrade_OnUpdate()
	{
		// When the clip ends, moves to CLOSED so this code runs once. If the upgraded item is
		// found, it unlocks the buttons; at grade 4 it also shows the max-level popup and closes
		// the window.
		if (false == AnimationUtil.IsPlayingAnimation(UpgradeAnim, "Item_Upgrade"))
		{
			FlowControl.ChangeState(StateID.CLOSED);

			CHARACTER_ITEM ItemInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindItemByItemUID(EvolveItemUID);
			if (null != ItemInfo)
			{
				ActiveNotClickable(false);
				if (4 == ItemInfo.GRADE)
				{
					AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.ITEM_MAX_LEVEL_ACHIEVE, LobbyUI.ButtonState.ONE_BTN_CONFIRM);
					HideWindow(true);
				}
			}
		}
	}
	#endregion
}
