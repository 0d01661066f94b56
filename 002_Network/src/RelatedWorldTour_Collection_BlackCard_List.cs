/*
 * Lists the cards of one collection group in a scroll view. Init wires the row callbacks and
 * starts the list empty. Choosing a category fetches that group's entries from the game DB,
 * refreshes the row count and selects the first row. Tapping a card opens the card-info popup for
 * its ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelatedWorldTour_Collection_BlackCard_List : MonoBehaviour
{
	public UI_ScrollContent_Collection_CategoryCardList scrollContent;
	
	private UIComponent_StarCard_L _blackCard;
	private List<GDS_ClientDefine.GDS_CollectionList> _blackCardList;

	/// <summary>
	/// 초기 설정
	/// </summary>
	public void Init()
	{
		if(null != scrollContent)
		{
			scrollContent.eventUpdateItem = OnScrollUpdateListItem;
			scrollContent.eventClearItem = OnScrollClearListItem;
			// The list starts with zero rows because no group has been chosen yet.
			scrollContent.TryListUpdate(0, false);
		}
	}

	/// <summary>
	/// 내용 비우기
	/// </summary>
	public void Clear()
	{
		if(null != scrollContent)
		{
			scrollContent.Clear();
		}

		if(null != _blackCardList)
		{
			_blackCardList.Clear();
		}
	}
	
	/// <summary>
	/// 카테고리 슬롯 선택
	/// </summary>
	public void OnSelectCategory(GDE_StarGroup _star_type, int _group_id)
	{
		_blackCardList = common.GameDB.instance.FindCollection_GroupList(_group_id);
		TryListUpdate();
	}

	/// <summary>
	/// 코드에서 개수변경
	/// </summary>
	public void TryListUpdate()
	{
		if(null != scrollContent)
		{
			// A lookup that returned null counts as zero rows.
			int count = (null != _blackCardList) ? _blackCardList.Count : 0; 
			scrollContent.TryListUpdate(count, true);
			// Row 0 is selected after every refresh, whatever the count.
			scrollContent.SelectedItem(0);
		}
	}

	void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_Collection_CategoryCardSlot _slot)
	{
		// Rows are read from the list fetched by the last OnSelectCategory.
		if(0<=_index && _index<_blackCardList.Count)
		{
			_slot.Init(_blackCardList[_index], OnSelectBlackCard);
		}
	}
	
	void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_Collection_CategoryCardSlot _slot)
	{
		if(null != _slot)
		{
			_slot.Clear();
		}
	}

	/// <summary>
	/// 블랙카드 선택
	/// </summary>
	/// <param name="_card_id"></param>
	void OnSelectBlackCard(int _card_id)
	{
		UI_PopUpWindow_CollectionCardInfo _window = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_COLLECTION_CARD_INFO) as UI_PopUpWindow_CollectionCardInfo;
		// The popup is opened and initialised only when it is not already shown, so repeated taps
		// do not re-initialise it.
		if(null != _window && _window.IsShown == false)
		{
			AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(_window.WndID, true);
			_window.Init(_card_id);
		}
	}
}
