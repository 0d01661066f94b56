using UnityEngine;

/// <summary>
/// UI타입 : 팝업윈도우 - 계정 연동 유도
/// </summary>
public class UI_PopUpWindow_InduceAccountLink : UI_AutoPopupWindow_Base
{
    private UILinker uiLinker = default;
    public UI_PopUpWindow_InduceAccountLink()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_INDUCE_ACCOUNT_LINK)
    {
    }

    protected override void InitWindow()
    {
        // LinkAllComponent must run before base InitWindow and the text lookup below, which
        // resolve objects through uiLinker.
        uiLinker = this.GetComponent<UILinker>();
        uiLinker.LinkAllComponent();

        base.InitWindow();

        //Constance Reward
        int dia = common.util.singleton<common.GameDB>.instance.FindConstance("Account_Link_Reward");
        Helper_Linker.SetText(uiLinker, "Dia_Value_Text", dia.ToString());
    }

    public override void ShowWindow(bool isAnimation)
    {
        base.ShowWindow(isAnimation);
    }

    /// <summary>
    /// 계정 연동 UI를 보여준다.
    /// </summary>
    public void ShowAccountLinkUI()
    {
        // Set before opening so the option window shows account linking even when it opens fresh.
        UI_PopupWindow_Option.showForceAccountLink = true;

        var optionUI = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION) as UI_PopupWindow_Option;
        if (null != optionUI
            && optionUI.IsShown)
        {
            Helper_UI.SetActive(optionUI.guestToPlatformBox, true); // 창이 보여져 있으면 바로 계정연동 UI를 킴.
        }
        else
        {
            // 창이 보여져 있지 않으면 옵션창을 오픈하여 계정연동 UI를 킴.
            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowOption();
        }

        // This popup closes in both branches after handing off to the option window.
        HideWindow(true);
    }
}
