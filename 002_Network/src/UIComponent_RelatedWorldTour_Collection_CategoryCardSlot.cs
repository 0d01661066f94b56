using System;
using UnityEngine;

/// <summary>
/// A card of a collection group: the card as a small card, owned or not; pressing it reports the
/// card's id.
/// </summary>
public class UIComponent_RelatedWorldTour_Collection_CategoryCardSlot : ScrollListItem
{
	private UIComponent_StarCard_S _starCard;
	private Action<int> _eventFunc;
	private int _cardID;

	public void Init(GDS_ClientDefine.GDS_CollectionList _row, Action<int> _func)
	{
		_cardID = _row.StarCardID;
		_eventFunc = _func;
		itemID = _row.StarCardID;

		if (null == _starCard)
			_starCard = UIComponent_StarCard_S.CreateComponent(transform);
		_starCard.SetNotOwnedDeck(_cardID);
		_starCard.gameObject.SetActive(true);
		Helper_Linker.SetActiveLinkedGO(this, "NotOwned", !LobbyManager.Get().LobbyStatus.HasOwnedStarCard(_cardID));
	}

	public override void Clear()
	{
		base.Clear();
		_eventFunc = null;
		_cardID = 0;
	}

	public void OnBtnClick_Slot()
	{
		if (null != _eventFunc)
			_eventFunc(_cardID);
	}
}
