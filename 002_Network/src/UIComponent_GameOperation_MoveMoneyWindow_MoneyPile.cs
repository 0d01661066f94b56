using UnityEngine;

/// <summary>
/// Where money lands by one seat's frame in the money window; its seat is in its name (..._1P).
/// </summary>
public class UIComponent_GameOperation_MoveMoneyWindow_MoneyPile : MonoBehaviour
{
	public GameDefine.BoardPosition BoardPos
	{
		get
		{
			foreach (GameDefine.BoardPosition pos in System.Enum.GetValues(typeof(GameDefine.BoardPosition)))
				if (name.EndsWith("_" + GameDefine.GetBoardPosTag(pos)))
					return pos;
			return GameDefine.BoardPosition.SYSTEM;
		}
	}
}
