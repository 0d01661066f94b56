using common.logic.game;

/// <summary>
/// Why money moves and how much, while the money moves on the board.
/// </summary>
public class UI_Window_Information_MoneyMessage : UI_Window_Information
{
	public UI_Window_Information_MoneyMessage() : base(RenneRa.Window.WindowID.INFORMATION_MONEY_MESSAGE)
	{
		ShowTime = 0f;
	}

	public void SetWindowData(WhatMoney moneyReason, long amount)
	{
		Linker.SetText("Message_Text", LK("MONEY_MSG_" + moneyReason));
		Linker.SetMoney("Money_Text", amount);
	}
}
