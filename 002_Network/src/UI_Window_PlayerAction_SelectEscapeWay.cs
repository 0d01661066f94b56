/*
 * Asks the player to leave the studio either by rolling doubles or by paying the price that
 * StartAction reads from the current game info. Each button passes a UserSelectionID to the
 * handler from SetUserChoiceHandler. Close and the escape key both count as the dice-double
 * choice. The handler must be set before any input reaches the window.
 */
using RenneRa;
using Singleton.Component;
using RenneRa.Window;
using common.logic.game;

public class UI_Window_PlayerAction_SelectEscapeWay : UI_Window_PlayerAction
{
    public delegate void CallbackUserChoice_SelectEscapeWay(UserSelectionID double_or_pay);

    protected UILinker Linker;

    private CallbackUserChoice_SelectEscapeWay OnUserChoice_Handler;


    public UI_Window_PlayerAction_SelectEscapeWay()
        : base(WindowID.PLAYERACTION_SELECT_ESCAPE_WAY, false)
    {
    }

    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();
        base.InitWindow();
    }

	public override void ShowWindow(bool isAnimation)
	{
		// Registered only while shown and removed in HideWindow, so the escape key reaches this
		// window only while it is visible.
		WindowEscapeMgr.Instance.AddEscapeWindow(OnEscape_DiceDouble);
		base.ShowWindow(isAnimation);
	}

	public override void HideWindow(bool isAnimation)
	{
		WindowEscapeMgr.Instance.RemoveEscapeWindow(OnEscape_DiceDouble);
		base.HideWindow(isAnimation);
	}
	private void OnEscape_DiceDouble()
	{
		OnUserChoice_Handler(UserSelectionID.DIRECTION_ESCAPE_STUDIO_DICE_DOUBLE);
		base.OnBtnClick_Close();
	}

    public override void StartAction()
    {
        // Read again on every StartAction, so the label shows the current price.
        int price = ((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).GameInfo.Studio_EscapePrice;
        Linker.SetMoney("EscapePrice", price);
        
        SayChooseEscapeWay();
        base.StartAction();
    }

    public void SetUserChoiceHandler(CallbackUserChoice_SelectEscapeWay handler)
    {
        OnUserChoice_Handler = handler;
    }

    public void OnBtnClick_DiceDouble()
    {
        OnUserChoice_Handler(UserSelectionID.DIRECTION_ESCAPE_STUDIO_DICE_DOUBLE);
    }

    public void OnBtnClick_Payment()
    {
        OnUserChoice_Handler(UserSelectionID.DIRECTION_ESCAPE_STUDIO_PAYMENT);
    }

    public override void OnBtnClick_Close()
    {
        OnUserChoice_Handler(UserSelectionID.DIRECTION_ESCAPE_STUDIO_DICE_DOUBLE);//탈출 안함.
        base.OnBtnClick_Close();
    }

    private void SayChooseEscapeWay()
    {
        PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_STUDIO_CHOOSE_HOWTO_ESCAPE);
    }
}
