using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An owned star card below the deck. As the card being moved it stops the change when pressed.
/// </summary>
public class UIComponent_OwnedDeck : UIComponent_DeckCard
{
	private CallbackEmpty OnInactiveChangeCardDeck;

	public void SetOwnedDeck(long _starcard_uid)
	{
		ShowCard(_starcard_uid);
	}

	public void SetEventHandler_InactiveChangeCardDeck(CallbackEmpty _handler)
	{
		OnInactiveChangeCardDeck = _handler;
	}

	public override void OnBtnClick_Card()
	{
		// While the card is being moved, a press only stops the change and skips the base
		// handling.
		if (CurrentState == CardDeckState.CHANGE)
		{
			if (null != OnInactiveChangeCardDeck)
				OnInactiveChangeCardDeck();
			return;
		}
		base.OnBtnClick_Card();
	}

	public static UIComponent_OwnedDeck CreateComponent(Transform _parent)
	{
		return UIUtility.Attach<UIComponent_OwnedDeck>(UIUtility.CreateComponent_OutGame("UIComponent_OwnedDeck"), _parent, false);
	}

	public static IEnumerator CreateComponent_Async(Transform _parent, Action<UIComponent_OwnedDeck> _on_created)
	{
		GameObject prefab = null;
		// The prefab is filled by the callback before the coroutine goes on.
		yield return UIUtility.CreateComponent_OutGame_Async("UIComponent_OwnedDeck", p => prefab = p);
		// The caller gets the attached component only after loading has finished.
		_on_created(UIUtility.Attach<UIComponent_OwnedDeck>(prefab, _parent, false));
	}
}
