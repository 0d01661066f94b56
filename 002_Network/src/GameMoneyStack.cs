using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using common.logic.game;

/// <summary>
/// A stack of coins in the money window that moves money from the payers' piles to the
/// receivers'; the amount shows over it while it moves. Its size is what its object is named
/// for (..._VERY_BIG).
/// </summary>
public class GameMoneyStack : MonoBehaviour
{
	public enum MoneyAmountType
	{
		SMALL,
		BIG,
		VERY_BIG,
	}

	public float MoveTime = 0.5f;

	public MoneyAmountType AmountType
	{
		get
		{
			foreach (MoneyAmountType type in new[] { MoneyAmountType.VERY_BIG, MoneyAmountType.BIG })
				if (name.EndsWith(type.ToString()))
					return type;
			return MoneyAmountType.SMALL;
		}
	}

	IEnumerator PendingMove;

	// The window starts the move before it is shown: the coins set off once the stack is.
	public void MoveMoney(GameOperationID OptID, CallbackEmpty OnComplete, Transform MoneyTextParent, UIComponent_MoneyText MoneyText, UI_Window_GameOperation_MoveMoney_New Window, List<TakeGiveMoneyInfo> From, List<TakeGiveMoneyInfo> To)
	{
		PendingMove = Move(OnComplete, MoneyTextParent, MoneyText, Window, From, To);
		if (isActiveAndEnabled)
			OnEnable();
	}

	void OnEnable()
	{
		if (PendingMove != null)
			StartCoroutine(PendingMove);
		PendingMove = null;
	}

	// Each receiver in turn: the coins leave the first payer's pile (the bank's for a payer of 0)
	// and land on the receiver's.
	IEnumerator Move(CallbackEmpty OnComplete, Transform MoneyTextParent, UIComponent_MoneyText MoneyText, UI_Window_GameOperation_MoveMoney_New Window, List<TakeGiveMoneyInfo> From, List<TakeGiveMoneyInfo> To)
	{
		MoneyTextParent.gameObject.SetActive(true);
		foreach (TakeGiveMoneyInfo to in To)
		{
			Vector3 start = PilePos(Window, From.Count > 0 ? From[0].Who : 0);
			Vector3 end = PilePos(Window, to.Who);
			MoneyText.SetMoney(to.Amount);
			for (float t = 0f; t < MoveTime; t += Time.deltaTime)
			{
				transform.position = Vector3.Lerp(start, end, t / MoveTime);
				yield return null;
			}
			transform.position = end;
		}
		MoneyTextParent.gameObject.SetActive(false);
		OnComplete();
	}

	static Vector3 PilePos(UI_Window_GameOperation_MoveMoney_New Window, long Who)
	{
		UIComponent_GameOperation_MoveMoneyWindow_MoneyPile pile = (Who > 0) ? Window.GetMoneyPile(Who) : null;
		return (pile != null) ? pile.transform.position : AbstractGlobalInstance<GameUI>.Get().GetPlayerStatusCoinMarkPos(0).position;
	}
}
