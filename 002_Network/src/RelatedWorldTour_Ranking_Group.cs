using System.Collections.Generic;
using UnityEngine;
using common.dto;

/// <summary>
/// A ranking list of the ranking window, one slot per ranked player; the player's own row is kept
/// for the window's summary.
/// </summary>
public class RelatedWorldTour_Ranking_Group : MonoBehaviour
{
	public UI_ScrollContent_RankingList scrollContent;

	protected Client_RankingData.RankingCategoryType CategoryType;
	protected List<ranking_user> RankingList;

	public ranking_user myRankData { get; private set; }

	public void SetRankingList(Client_RankingData.RankingCategoryType _type, List<ranking_user> _list)
	{
		CategoryType = _type;
		// A null list becomes empty, so Find, Count and the scroll callbacks have a list to work
		// on.
		RankingList = _list ?? new List<ranking_user>();
		long myUID = LobbyManager.Get().LobbyStatus.GetAccountSerialID();
		// Null when the account is not in the list. The window summary then has no own row.
		myRankData = RankingList.Find(r => r.account_uid == myUID);
	}

	public void Init()
	{
		if (null == scrollContent)
			return;

		scrollContent.eventUpdateItem = OnScrollUpdateListItem;
		scrollContent.eventClearItem = OnScrollClearListItem;
		// The handlers are set before the update so the first fill already reaches them. A null
		// list shows zero rows.
		scrollContent.TryListUpdate(null != RankingList ? RankingList.Count : 0, true);
	}

	public void Clear()
	{
		if (null != scrollContent)
			scrollContent.Clear();
		RankingList = null;
		myRankData = null;
	}

	private void OnScrollUpdateListItem(int _index, UIComponent_RelatedWorldTour_RankingSlot _slot)
	{
		// Indexes outside the list leave the slot as it was.
		if (0 <= _index && _index < RankingList.Count)
			_slot.Init(CategoryType, RankingList[_index]);
	}

	private void OnScrollClearListItem(int _index, UIComponent_RelatedWorldTour_RankingSlot _slot)
	{
		if (null != _slot)
			_slot.Clear();
	}
}
