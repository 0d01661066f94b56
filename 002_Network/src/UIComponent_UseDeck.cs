using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One of the deck's slots. While the deck is being changed, pressing a slot puts the chosen card
/// in it.
/// </summary>
public class UIComponent_UseDeck : UIComponent_DeckCard
{
	private int SlotIndex;
	private CallbackInt OnChangeCardDeck;

	public void SetUseDeck(long _starcard_uid, int _slot_index)
	{
		SlotIndex = _slot_index;
		ShowCard(_starcard_uid);
	}

	public void SetEventHandler_OnChangeCardDeck(CallbackInt _handler)
	{
		OnChangeCardDeck = _handler;
	}

	public void StopSelectAnim()
	{
		Helper_Linker.SetActiveLinkedGO(this, "Select_Anim", false);
	}

	public override void OnBtnClick_Card()
	{
		if (CurrentState == CardDeckState.CHANGE)
		{
			if (null != OnChangeCardDeck)
				OnChangeCardDeck(SlotIndex);
			return;
		}
		base.OnBtnClick_Card();
	}

	public static IEnumerator CreateComponent_Async(Transform _parent, Action<UIComponent_UseDeck> _on_created)
	{
		GameObject prefab = null;
		yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_UseDeck", p => prefab = p);
		_on_created(UIUtility.Attach<UIComponent_UseDeck>(prefab, _parent, false));
	}
}
