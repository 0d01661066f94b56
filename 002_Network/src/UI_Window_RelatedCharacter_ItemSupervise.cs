/*
 * Shows one character's equipment slots and the owned items not equipped, with the owned count set
 * against the inventory limit. SetWindowData stores the character UID and, like ReceiveServerData,
 * rebuilds everything through SetupComponent. It lays out the slots first, then places equipped
 * items, then refills the scrolling list, which draws its rows from OwnedItemList through
 * OnScrollUpdateListItem. Tapping a filled equip slot or a list row opens LobbyUI's detail view
 * for that item, along with a free-slot number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using common;
using common.dto.web;
using common.net.msg.web.response;
using common.logic.game;
using common.util;

public class UI_Window_RelatedCharacter_ItemSupervise : UI_Window_RelatedCharacter
{
	#region Constants
	#endregion

	#region Properties
	#endregion

	#region SerializeField
	[SerializeField]
	private Transform EquipItemContainer;

	[SerializeField]
	private UI_ScrollContent_ItemList ScrollContent;
	#endregion

	#region Variables
	protected UILinker Linker;

	protected long CharacterUID;
	protected List<CHARACTER_ITEM> OwnedItemList = new List<CHARACTER_ITEM>();
	/// <summary>
	/// One slot component per equip position, created in AttachComponent. Its length bounds the
	/// loops in SetSlotList and OnEventHandler_SelectSlot.
	/// </summary>
	protected UIComponent_ItemSlot[] EquipItemSlotList = new UIComponent_ItemSlot[common.logic.game.Const.ITEM_SLOT_COUNT];

	/// <summary>
	/// Ordering used for OwnedItemList. Only the two sorting buttons change it.
	/// </summary>
	protected SortType CurrentItemSortType = SortType.Grade;
	#endregion

	#region MonoBehaviour
	#endregion

	#region Initialize
	public UI_Window_RelatedCharacter_ItemSupervise() : base(WindowID.RELATED_CHARACTER_WINDOW_ITEM_SUPERVISE)
	{
	}

	protected override void InitWindow()
	{
		// Linking and slot creation come before base.InitWindow, so Linker and the slot array are
		// filled before anything reads them.
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();

		AttachComponent();

		base.InitWindow();

		if (null != ScrollContent)
		{
			ScrollContent.eventUpdateItem = OnScrollUpdateListItem;
			ScrollContent.eventClearItem = OnScrollClearListItem;
		}
	}

	public override void ReceiveServerData()
	{
		SetupComponent();
	}
	#endregion

	#region Setup Component
	public void SetWindowData(long characterUID)
	{
		CharacterUID = characterUID;

		SetupComponent();
	}

	private void SetupComponent()
	{
		ClientLobbyStatus LobbyStatus = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		if (null != LobbyStatus)
		{
			int OwnedItemCount = LobbyStatus.GetOwnedItemCount();
			int MaxItemInventoryCount = singleton<GameDB>.instance.FindConstance("MaxInvenCount_Item");

			// The count switches to the second color only when owned items exceed the limit. An
			// equal count, for example 50 of 50, keeps the first color.
			string HexString = MaxItemInventoryCount >= OwnedItemCount ? "8DFF1E" : "FF661D";
			UnityEngine.Color CountColor = UIUtility.HexToColor(HexString, 1f);

			Helper_Linker.SetTextColor(Linker, "Count_Text", CountColor);

			Helper_Linker.SetText(Linker, "Count_Text", OwnedItemCount.ToString());
			Helper_Linker.SetText(Linker, "MaxCount_Text", MaxItemInventoryCount.ToString());

			Helper_Linker.ToggleLinkedObject(Linker, "Sorting", "Grade");
			Helper_Linker.ToggleLinkedObject(Linker, "Order", "Ascending");

			// Order matters here: SetEquipItemList fills only the slots that SetSlotList has just
			// made active and empty.
			SetSlotList();
			SetEquipItemList();
			SetOwnedItemList();
		}
	}

	private void SetSlotList()
	{
		CHARACTER Character = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindCharacterFromCharacterUID(CharacterUID);
		if (null == Character)
		{
			return;
		}

		GDS_ClientDefine.GDS_Character CharacterInfo = singleton<GameDB>.instance.FindCharacter(Character.CHARACTER_ID);
		if (null == CharacterInfo)
		{
			return;
		}

		int SlotCount = EquipItemSlotList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			// Slots past the character's ItemSlot count are hidden; for example, ItemSlot 2 shows
			// slots 0 and 1. A shown slot is empty once the account level reaches the 1-based
			// ItemSlot_Open_Level_N constant; otherwise it is locked with that level.
			if (CharacterInfo.ItemSlot > idx)
			{
				EquipItemSlotList[idx].gameObject.SetActive(true);
				
				// The handler and button are cleared on every layout and are switched back on only
				// when an equipped item is placed.
				EquipItemSlotList[idx].SetSelectSlotEventHandler(null);
				EquipItemSlotList[idx].SetButtonState(false);

				int OpenLevel = singleton<GameDB>.instance.FindConstance(string.Format("ItemSlot_Open_Level_{0}", idx + 1));
				if (OpenLevel <= AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountLevel())
				{
					EquipItemSlotList[idx].SetEmptyItemSlot();
				}
				else
				{
					EquipItemSlotList[idx].SetLockItemSlot(OpenLevel);
				}
			}
			else
			{
				EquipItemSlotList[idx].gameObject.SetActive(false);
			}
		}
	}

	private void SetEquipItemList()
	{
		CHARACTER Character = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindCharacterFromCharacterUID(CharacterUID);
		if (null == Character)
		{
			return;
		}

		GDS_ClientDefine.GDS_Character CharacterInfo = singleton<GameDB>.instance.FindCharacter(Character.CHARACTER_ID);
		if (null == CharacterInfo)
		{
			return;
		}
		
		List<CHARACTER_ITEM> EquipItemList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetEquipItemList(Character.CHARACTER_UID);
		if (null == EquipItemList)
		{
			return;
		}

		int EquipItemCount = EquipItemList.Count;
		for (int idx = 0; idx < EquipItemCount; ++idx)
		{
			// The i-th equipped item goes into the i-th slot, and only if that slot is shown and
			// empty.
			if (true == EquipItemSlotList[idx].gameObject.activeInHierarchy && true == EquipItemSlotList[idx].IsEmptySlot())
			{
				EquipItemSlotList[idx].SetOwnedItem(EquipItemList[idx].ITEM_UID, idx);
				EquipItemSlotList[idx].SetSelectSlotEventHandler(OnEventHandler_SelectSlot);
				EquipItemSlotList[idx].SetButtonState(true);
			}
		}
	}

	private void SetOwnedItemList()
	{
		CHARACTER Character = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.FindCharacterFromCharacterUID(CharacterUID);
		if (null == Character)
		{
			return;
		}

		// Rebuilt from lobby status on each call, sorted in place by CurrentItemSortType, then the
		// scroll list is given the new row count.
		OwnedItemList = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetCurrentOwnedItemExceptEquipItemList(Character.CHARACTER_UID);
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SortOwnedItemList(ref OwnedItemList, CurrentItemSortType);

		ScrollContent.TryListUpdate(OwnedItemList.Count, true);
	}
	#endregion

	#region Update Component
	private void OnScrollUpdateListItem(int index, UIComponent_ItemSlot itemSlot)
	{
		if (0 <= index && index < OwnedItemList.Count)
		{
			itemSlot.SetOwnedItem(OwnedItemList[index].ITEM_UID, index);
			itemSlot.SetSelectSlotEventHandler(OnEventHandler_SelectSlot);
			itemSlot.SetButtonState(true);
		}
	}

	private void OnScrollClearListItem(int index, UIComponent_ItemSlot itemSlot)
	{
		if (null != itemSlot)
		{
			itemSlot.Clear();
		}
	}
	#endregion

	#region Event Handler
	private void OnEventHandler_SelectSlot(long itemUID)
	{
		// Ends as the 1-based position of the last empty slot, or 0 when no slot is empty; for
		// example, empty slots 0 and 2 give 3.
		int EmptySlotIndex = 0;
		for (int idx = 0, cnt = EquipItemSlotList.Length; idx < cnt; ++idx)
		{
			if (EquipItemSlotList[idx].IsEmptySlot())
			{
				EmptySlotIndex = idx + 1;
			}
		}

		AbstractGlobalInstance<LobbyUI>.Get().RelatedCharacterUI_ShowItemDetailInfo(CharacterUID, itemUID, EmptySlotIndex);
	}
	#endregion

	#region Custom Event Handler
	public void OnBtnClick_Confirm()
	{
		HideWindow(true);
	}

	public void OnBtnClick_GradeSorting()
	{
		// Switches the ordering to Get and shows the Get toggle, then re-sorts and redraws the
		// list. OnBtnClick_GetSorting does the same with Grade.
		Helper_Linker.ToggleLinkedObject(Linker, "Sorting", "Get");
		
		CurrentItemSortType = SortType.Get;

		SetOwnedItemList();
	}

	public void OnBtnClick_GetSorting()
	{
		Helper_Linker.ToggleLinkedObject(Linker, "Sorting", "Grade");

		CurrentItemSortType = SortType.Grade;

		SetOwnedItemList();
	}
	#endregion

	#region Custom Method
	private void AttachComponent()
	{
		int SlotCount = EquipItemSlotList.Length;
		for (int idx = 0; idx < SlotCount; ++idx)
		{
			EquipItemSlotList[idx] = UIComponent_ItemSlot.CreateComponent(EquipItemContainer);
		}
	}
	#endregion
}
