/// <summary>
/// The button that shows what every square charges; pressed again it hides them.
/// </summary>
public class UI_Window_Main_BlockToolTipButton : WindowInGame
{
	public bool IsTooltipShown { get; private set; }

	public UI_Window_Main_BlockToolTipButton() : base(RenneRa.Window.WindowID.MAIN_WINDOW_BLOCK_TOOLTIP_BUTTON, false)
	{
	}

	public void ActiveBlockTooltipButton()
	{
		IsTooltipShown = true;
		AbstractGlobalInstance<GameUI>.Get().HUD_UI_ShowBlockAdmissionTooltip();
	}

	public void InactiveBlockTooltipButton()
	{
		IsTooltipShown = false;
		AbstractGlobalInstance<GameUI>.Get().HUD_UI_HideBlockAdmissionTooltip();
	}

	public void OnBtnClick_Tooltip()
	{
		if (IsTooltipShown)
			InactiveBlockTooltipButton();
		else
			ActiveBlockTooltipButton();
	}
}
