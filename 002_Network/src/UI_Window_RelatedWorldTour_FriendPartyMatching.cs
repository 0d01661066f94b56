using System.Collections.Generic;
using UnityEngine;
using RenneRa.Window;

/// <summary>
/// The friends with their online state, one slot each; a slot's tap asks its friend to a party.
/// </summary>
public class UI_Window_RelatedWorldTour_FriendPartyMatching : UI_Window_RelatedWorldTour
{
	private readonly List<UIComponent_RelatedWorldTour_FriendPartyMatchingSlot> Slots = new List<UIComponent_RelatedWorldTour_FriendPartyMatchingSlot>();

	public UI_Window_RelatedWorldTour_FriendPartyMatching() : base(WindowID.RELATED_WORLDTOUR_FRIEND_PARTY_MATCHING) {}

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);
		ClientLobbyStatus status = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
		int count = status.count_Friend_Online;
		// The prefab, named after the slot class, is loaded only when the slots must grow.
		if (Slots.Count < count)
		{
			GameObject prefab = UIUtility.CreateComponent_OutGame(typeof(UIComponent_RelatedWorldTour_FriendPartyMatchingSlot).Name);
			while (Slots.Count < count)
				Slots.Add(UIUtility.Attach<UIComponent_RelatedWorldTour_FriendPartyMatchingSlot>(prefab, transform, true));
		}
		for (int i = 0; i < Slots.Count; ++i)
		{
			Slots[i].gameObject.SetActive(i < count);
			if (i < count)
				Slots[i].Init(i, status.FindFriend_Online(i));
		}
	}
}
