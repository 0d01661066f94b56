/*
 * Shows the breakdown of money earned at game end: one row per income source, a win-rule bonus row
 * and the final total, all filled from one server reward message. Awake binds every setter to its
 * child under Window_Panel. It also records the panel height and the win-rule row height as laid
 * out in the prefab. SetWindowData fills all rows. When no win-rule bonus is set, it hides that
 * row and shrinks the panel by the row's height. Confirm by button or escape runs the stored
 * callback once. The escape hook is added on open and removed on close.
 */
using UnityEngine;
using UnityEngine.UI;
using protocol;
using common;
using common.logic.game;
using common.progress;
using common.progressuifx;
using common.util;
using common.protocol.g2c;
using g2c = common.protocol.g2c;
using common.dto.game;
using Singleton.Component;
using Singleton.Sound;
using Singleton.Data;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Tools;

public class UI_SubWindow_EndGameResult_RewardMoney: SubWindowBase
{
    #region Variable
	private RectTransform		RectTR_WinRulePoly;
    private RectTransform RectTR_WinRoot;
    /// <summary>
    /// The panel height before any shrinking, kept so the full size can be restored.
    /// </summary>
    private float WindowRootHeight;
    /// <summary>
    /// The win-rule row's height, read once in Awake and subtracted from the panel height when the
    /// row is hidden.
    /// </summary>
    private float WinPoly;
	#endregion

	#region Member Variables
	private UIDataSetter_TourProfitPoly Setter_TourProfitPoly = new UIDataSetter_TourProfitPoly();
	private UIDataSetter_TourStartPoly Setter_TourStartPoly = new UIDataSetter_TourStartPoly();
	private UIDataSetter_LoanPoly Setter_LoanPoly = new UIDataSetter_LoanPoly();
	private UIDataSetter_LineMonopolyPoly Setter_LineMonopolyPoly = new UIDataSetter_LineMonopolyPoly();
	private UIDataSetter_ResortMonopolyPoly Setter_ResortMonopolyPoly = new UIDataSetter_ResortMonopolyPoly();
	private UIDataSetter_GlobalTVStationPoly Setter_GlobalTVStationPoly = new UIDataSetter_GlobalTVStationPoly();
	private UIDataSetter_AwardHoldPoly Setter_AwardHoldPoly = new UIDataSetter_AwardHoldPoly();
	private UIDataSetter_BonusReward Setter_BonusReward = new UIDataSetter_BonusReward();
	private UIDataSetter_WinRule Setter_WinRulePoly = new UIDataSetter_WinRule();
	private UIDataSetter_FinalPoly Setter_FinalPoly = new UIDataSetter_FinalPoly();

	protected CallbackEmpty		OnClickHandler_Confirm;
	#endregion

	#region Initialize
	void Awake()
	{
		Setter_TourProfitPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Tour_Profit").gameObject );

		Setter_TourStartPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_TourStart").gameObject );
		Setter_LoanPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_LoanConfirm").gameObject );
		Setter_LineMonopolyPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_LineMonopoly").gameObject );
		Setter_ResortMonopolyPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_ResortMonopoly").gameObject );
		Setter_GlobalTVStationPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_GlobalTVStation").gameObject );
		Setter_AwardHoldPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_AwardHold").gameObject );
		Setter_BonusReward.LinkToGameObject( base.transform.FindChild("Window_Panel/Detail_Info/Contents_BonusReward").gameObject );

		Setter_WinRulePoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Monopoly").gameObject );
		Setter_FinalPoly.LinkToGameObject( base.transform.FindChild("Window_Panel/Contents_FinalMoney").gameObject );

        RectTR_WinRulePoly = base.transform.FindChild("Window_Panel/Monopoly").GetComponent<RectTransform>();
        RectTR_WinRoot =base.transform.FindChild("Window_Panel").GetComponent<RectTransform>();
        // Heights are read in Awake, before any data is set, so they match the unshrunk layout.
        // Every resize starts from these saved values, so repeated SetWindowData calls never
        // shrink twice.
        WindowRootHeight = RectTR_WinRoot.sizeDelta.y;
        WinPoly = RectTR_WinRulePoly.sizeDelta.y;
	}
	#endregion

    #region SetWindowData
    public void SetWindowData(g2c.ntf_game_reward reward_info)
    {
        Setter_TourProfitPoly.SetData(reward_info.tour_profit_poly);
        Setter_TourStartPoly.SetData(reward_info.tour_start_poly);
        Setter_LoanPoly.SetData(reward_info.loan_poly);
        Setter_LineMonopolyPoly.SetData(reward_info.extra_poly_line_monopoly_count);
        Setter_ResortMonopolyPoly.SetData(reward_info.extra_poly_resort_count);
        Setter_GlobalTVStationPoly.SetData(reward_info.extra_poly_global_tv_owner);
        Setter_AwardHoldPoly.SetData(reward_info.extra_poly_award_count);
        Setter_BonusReward.SetData(reward_info.extra_poly_game_bonus);
        Setter_WinRulePoly.SetData(reward_info.extra_poly_monopoly_3, reward_info.extra_poly_dome_6, reward_info.extra_poly_monopoly_resort);
        Setter_FinalPoly.SetData(reward_info.reward_poly);
        // The row is hidden only when all three bonuses are exactly zero. Example: a panel of 600
        // and a row of 80 give 520 when hidden and 600 when shown.
        if (reward_info.extra_poly_monopoly_3 == 0 && reward_info.extra_poly_dome_6 == 0 && reward_info.extra_poly_monopoly_resort == 0)
        {
            RectTR_WinRulePoly.gameObject.SetActive(false);
            RectTR_WinRoot.sizeDelta = new Vector2(this.RectTR_WinRoot.sizeDelta.x, this.WindowRootHeight - this.WinPoly);
        }
        else
        {
            RectTR_WinRulePoly.gameObject.SetActive(true);
            RectTR_WinRoot.sizeDelta = new Vector2(this.RectTR_WinRoot.sizeDelta.x, this.WindowRootHeight);
        }
    }
    #endregion

    #region Open,CloseSubWindow
    public override void OpenSubWindow()
    {
        // Registers the escape handler before the base open. CloseSubWindow removes the same
        // delegate.
        SingletonComponent<WindowEscapeMgr>.Instance.AddEscapeWindow(OnEscape_Confirm);
		base.OpenSubWindow();
    }

	public override void CloseSubWindow()
	{
		SingletonComponent<WindowEscapeMgr>.Instance.RemoveEscapeWindow( OnEscape_Confirm );
		base.CloseSubWindow();
	}

	/// <summary>
	/// Shares the run-once confirm behaviour with OnClick_Confirm. Whichever path fires first
	/// clears the handler, so the other then does nothing.
	/// </summary>
	private void OnEscape_Confirm()
	{
		if (OnClickHandler_Confirm != null)
		{
			OnClickHandler_Confirm();
			OnClickHandler_Confirm = null;
		}
	}
    #endregion

    #region SetWindowButtonsHandler
    public void SetWindowButtonHandler(CallbackEmpty OnClick_Confirm_Handler)
    {
        OnClickHandler_Confirm = OnClick_Confirm_Handler;
    }
    #endregion

    #region UI Event Methods
    /// <summary>
    /// Runs the handler once and clears it, so a second click does nothing until a new handler is
    /// set.
    /// </summary>
    public void OnClick_Confirm()
    {
        if (OnClickHandler_Confirm != null)
        {
            OnClickHandler_Confirm();
            OnClickHandler_Confirm = null;
        }
    }
	#endregion

	#region Create
	public static UI_SubWindow_EndGameResult_RewardMoney CreateSubWindow(Transform parent)
	{
		// Same creation pattern as the other result windows: instantiate, keep the prefab scale,
		// and parent with local values kept.
		GameObject goSubWindowPrefab = UIUtility.CreateWindow_Ingame("UISubWindow_EndGameResult_RewardMoney");		
		GameObject goSubWindow = (GameObject)GameObject.Instantiate(goSubWindowPrefab);

		UI_SubWindow_EndGameResult_RewardMoney	subWindow = goSubWindow.GetComponent<UI_SubWindow_EndGameResult_RewardMoney>();

		goSubWindow.transform.localScale = goSubWindowPrefab.transform.localScale;
		goSubWindow.transform.localPosition = Vector3.zero;
		goSubWindow.transform.SetParent(parent, false);
		goSubWindow.SetActive(true);

		return subWindow;
	}
	#endregion

	#region Setter Classes
	/// <summary>
	/// Each simple row setter passes its value straight to its money text, with no checks on sign
	/// or zero.
	/// </summary>
	protected class UIDataSetter_TourProfitPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "TourProfit_Money_Text", Poly );
		}
	}

	protected class UIDataSetter_TourStartPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "TourStartMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_LoanPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "LoanMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_LineMonopolyPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "LineMonopolyMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_ResortMonopolyPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "ResortMonopolyMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_GlobalTVStationPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "GlobalTVStationMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_AwardHoldPoly: UIDataSetter
	{
		public void SetData( long Poly )
		{
			Helper_Linker.SetMoney( CompLinker, "AwardHoldMoney_Text", Poly );
		}
	}

	protected class UIDataSetter_BonusReward: UIDataSetter
	{
		public void SetData( long poly )
		{
			Helper_Linker.SetMoney(CompLinker,"BonusReward_Text",poly);
		}
	}

	/// <summary>
	/// Shows only the first positive bonus, in the order triple monopoly, dome, resort, with a
	/// localized title. If none is positive, the labels are left as they were; SetWindowData hides
	/// the row when all three are zero.
	/// </summary>
	protected class UIDataSetter_WinRule: UIDataSetter
	{
		public void SetData( long Poly_Monopoly_3, long Poly_Dome_6, long Poly_Monopoly_Resort )
		{			
			if( Poly_Monopoly_3 > 0 )
			{
				Helper_Linker.SetText( CompLinker, "Monopoly_Title_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_MONOPOLYTRIPLE") );
				Helper_Linker.SetMoney( CompLinker, "Monopoly_Cost_Text",Poly_Monopoly_3 );
			}
			else if( Poly_Dome_6 > 0 )
			{
				Helper_Linker.SetText( CompLinker, "Monopoly_Title_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_DOMEFEST") );
				Helper_Linker.SetMoney( CompLinker, "Monopoly_Cost_Text",Poly_Dome_6 );
			}
			else if( Poly_Monopoly_Resort > 0 )
			{
				Helper_Linker.SetText( CompLinker, "Monopoly_Title_Text", Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("POPUP_ALARMGAMEOVER_RESORTQUADRA") );
				Helper_Linker.SetMoney( CompLinker, "Monopoly_Cost_Text",Poly_Monopoly_Resort );
			}
		}
	}
	
	protected class UIDataSetter_FinalPoly: UIDataSetter
	{
		public void SetData( long poly )
		{
			// Unlike the other rows, the total goes through the special-symbols money setter.
			Helper_Linker.SetMoney_SpecialSymbols( CompLinker, "FinalMoney_Text",poly );
		}
	}
	#endregion
}
