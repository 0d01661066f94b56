/*
 * A scroll-list slot that shows one character item, either owned (found by item UID in the lobby
 * status) or not owned (found by group id and grade). It loads the item's icon and grade-frame
 * sprites from the item atlas and switches a linked "State" object. A slot can also show lock or
 * empty states. A click forwards the UID, and for material selection also the index, to the
 * registered callbacks unless the check mark is showing. CreateComponent builds an inactive slot
 * under a parent.
 */
using UnityEngine;
using common;
using common.util;
using UnityEngine.UI;

[AddComponentMenu("RenneRa/UIComponent/ItemSlot")]
public class UIComponent_ItemSlot : ScrollListItem
{
	/// <summary>
	/// IsEmptySlot reads activeInHierarchy, so this returns false when any parent is inactive, even
	/// if the object itself is active.
	/// </summary>
	[SerializeField]
	private GameObject				EmptySlot;

	public long						ItemUID { get; protected set; }			// 보유 캐릭터 아이템 고유번호
	public bool						IsOwned	{ get; protected set; }			// 보유 아이템 체크

	protected int 					Index;
	/// <summary>
	/// Used for the lookup only when IsOwned is false.
	/// </summary>
	protected int					GroupID;								// item_id
	protected GDE_ItemGrade			Grade;									// 드랍 가능 아이템 등급	
	protected UIButton				SelfButton;

	protected CallbackLong			OnEventHandler_SelectSlot				= null;
	protected CallbackMaterial		OnEventHandler_SelectMaterialSlot		= null;
	public	  delegate void			CallbackMaterial(long itemUID, int index);

	/// <summary>
	/// The slot's button starts non-interactive; only SetButtonState turns it on.
	/// </summary>
	protected override void Init()
    {
		SelfButton = GetComponent<UIButton>();
		SelfButton.interactable = false;

		base.Init();
	}

    public override void Clear()
	{
		Index = 0;
		ItemUID = 0;
		GroupID = 0;
		IsOwned = false;
		Grade = GDE_ItemGrade.c;
		SelfButton.interactable = false;

		// Only the plain select handler is cleared; a material handler set earlier stays attached
		// across Clear.
		OnEventHandler_SelectSlot = null;
		Helper_Linker.SetActiveLinkedGO(this, "CheckMark", false);
	}

	public void SetCheckMark(bool isCheck)
	{	
		Helper_Linker.SetActiveLinkedGO(this, "CheckMark", isCheck);
	}

	public void SetButtonState(bool isActive)
	{
		SelfButton.interactable = isActive;
	}

	public bool IsEmptySlot()
	{
		return EmptySlot.gameObject.activeInHierarchy;
	}

    #region Company Infomation
	/// <summary>
	/// This overload fills only the sprites and the state; ItemUID, IsOwned and Index keep their
	/// earlier values.
	/// </summary>
	public void SetOwnedItem(common.dto.game.char_item item)
    {
        SetupComponent(item);
    }

    void SetupComponent(common.dto.game.char_item item)
    {
        // If no database item matches, the method returns and the sprites and state stay as they
        // were.
        var dbItem = GameDB.instance.FindItem(item.id_db, item.grade);
        if(null == dbItem)
        {
            return;
        }

        var sp_icon = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_ITEM, dbItem.ItemIcon);
        var sp_grade = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_ITEM, UIUtility.GetItem_Guid_SP(dbItem.Grade));
        Helper_Linker.SetSprite(this, "Item_Icon", sp_icon);
        Helper_Linker.SetSprite(this, "Item_Guid", sp_grade);

        // Both setup paths switch the linked State object to "Equip".
        Helper_Linker.ToggleLinkedObject(this, "State", "Equip");
    }

	public void SetOwnedItem(long itemUID, int index = 0)
	{
		ItemUID = itemUID;
		IsOwned = true;
		Index	= index;

		// Fields are set first because SetupComponent reads them through GetDBCharacterItem.
		SetupComponent();
	}
	#endregion

	public void SetNotOwnedItemSlot(int groupID, GDE_ItemGrade grade, int index = 0)
	{
		GroupID	= groupID;
		IsOwned = false;
		Grade	= grade;
		Index	= index;

		SetupComponent();
	}

	void SetupComponent()
	{
        GDS_ClientDefine.GDS_CharacterItem item = GetDBCharacterItem();
        if (null == item)
        {
            return;
        }

        var sp_icon = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_ITEM, item.ItemIcon);
        var sp_grade = Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_ITEM, UIUtility.GetItem_Guid_SP(item.Grade));
        Helper_Linker.SetSprite(this, "Item_Icon", sp_icon);
        Helper_Linker.SetSprite(this, "Item_Guid", sp_grade);

        Helper_Linker.ToggleLinkedObject(this, "State", "Equip");
    }

    GDS_ClientDefine.GDS_CharacterItem GetDBCharacterItem()
	{
		if(IsOwned)
		{
            // The stored GRADE is cast to GDE_ItemGrade for the database lookup; an unknown UID
            // yields null and leaves the slot as it was.
            common.dto.web.CHARACTER_ITEM charItem = LobbyManager.Get().LobbyStatus.FindItemByItemUID(ItemUID);
            if (null == charItem)
                return null;

            return GameDB.instance.FindItem(charItem.ITEM_ID, (GDE_ItemGrade)charItem.GRADE);
		}
		else
		{
			return GameDB.instance.FindItem(GroupID, Grade);
		}
	}

	public void SetLockItemSlot(long level)
	{
		// The level is passed as a localization parameter, e.g. 10 becomes "10" inside the
		// LOBBY_COMMON_CHAR_LV text.
		string strLevel = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_COMMON_CHAR_LV", level.ToString());

        Helper_Linker.ToggleLinkedObject(this, "State", "Lock");
        Helper_Linker.SetText(this, "LockLevel_Text", strLevel);
	}

	public void SetEmptyItemSlot()
	{
        Helper_Linker.ToggleLinkedObject(this, "State", "Empty");
	}

	#region Public Callback
	public void SetSelectSlotEventHandler(CallbackLong handler)
	{
		OnEventHandler_SelectSlot = handler;
	}

	public void SetSelectMaterialSlotEventHandler(CallbackMaterial handler)
	{
		OnEventHandler_SelectMaterialSlot = handler;
	}

	public void OnBtnClick_Slot()
	{
		// An already checked slot ignores clicks, so the same item is not selected twice.
		if(Helper_Linker.ActiveInHierarchy(this, "CheckMark"))
		{
			return;
		}

		// Both handlers may be set, and then both fire in this order.
		if(OnEventHandler_SelectSlot != null)
		{
			OnEventHandler_SelectSlot(ItemUID);
		}

		if(OnEventHandler_SelectMaterialSlot != null)
		{
			OnEventHandler_SelectMaterialSlot(ItemUID, Index);
		}
	}
	#endregion

	#region Create
	public static UIComponent_ItemSlot CreateComponent(Transform parent)
	{
		var prefab		 = UIUtility.CreateComponent_Common("UIComponent_ItemSlot");
		var instance	 = GameObject.Instantiate(prefab) as GameObject;
		instance.transform.localScale = prefab.transform.localScale;
		instance.transform.localPosition = Vector3.zero;
		// Passing false keeps the local scale and zero position set above relative to the new
		// parent. The slot is returned inactive, so the caller must activate it.
		instance.transform.SetParent(parent, false);
		instance.SetActive(false);

		return instance.GetComponent<UIComponent_ItemSlot>();
    }
    #endregion
}
