/*
 * Drives the options popup, where a toggle group switches between account, settings and language
 * sub-pages and at most one of them is open at a time. InitWindow links the named UI parts, hides
 * the remapping box, shows the guest-to-platform box according to the static showForceAccountLink
 * flag and writes the build version text. ShowWindow reapplies the box visibility and hooks the
 * toggle callback. HideWindow unhooks it, saves the current page and resets the flag. The static
 * SetVisible helpers let other code reach the live window through the window manager, and the
 * reset-account button either opens the code confirmation window or shows a one-button failure
 * popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using RenneRa;

/// <summary>
/// 팝업 창 - 옵션 (부모 창)
/// 옵션 창 기본 초기화 및 옵션 창 내부 체크, 버전처리
/// </summary>
public class UI_PopupWindow_Option : UI_PopUpWindow_Base
{
	// Serialize
    public UIComponent_ToggleGroup      toggleGroup;

    public UIComponent_PopUp_Option_Account     accountPage;
    public UIComponent_PopUp_Option_Setting     optionPage;
    public UIComponent_PopUp_Option_Language    languagePage;

    public UIComponent_Popup_Remapping remappingBox;
    public UIComponent_Popup_Option_GuestToPlatform guestToPlatformBox;
    public Button btnGoogle;


    UILinker Linker;

	// Member Variable
    /// <summary>현재 선택한 토글 종류</summary>
    private OptionToggleType            _curToggleType = OptionToggleType.Account; 

    public UI_PopupWindow_Option() : base(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION, isEscape : true /* key back button */) {}

    /// <summary>
    /// Static, so it is shared and can be set before the window is shown. ShowWindow reads it to
    /// decide whether the guest-to-platform box appears, and InitWindow and HideWindow put it back
    /// to false.
    /// </summary>
    public static bool showForceAccountLink = false;

    protected override void InitWindow()
    {

        showForceAccountLink = false;

        Linker = GetComponent<UILinker>();
        // Must run before Helper_Linker.SetText below, which finds the version text by the name
        // "Build_Ver_Text" among the linked components.
        Linker.LinkAllComponent();

        Helper_UI.SetActive(remappingBox, false);
        Helper_UI.SetActive(guestToPlatformBox, showForceAccountLink);

        Helper_UI.SetActive(btnGoogle, true);

        //# 매번 리셋해야함.

        string strVer = string.Format("Game Version {0}({1})", AppInfo.RunTime.curGameVersion, AppInfo.RunTime.curVersionCode);
        // For example, version 1.2.0 with code 35 is written as "Game Version 1.2.0(35)".
        Helper_Linker.SetText(Linker, "Build_Ver_Text", strVer);
        base.InitWindow();

    }

	/// <summary>
	/// 창 보여주기
	/// </summary>
	/// <param name="isAnimation"> 애니메이션 여부 </param>
	public override void ShowWindow(bool isAnimation)
	{
		// 기존 부모 동작 지원
		base.ShowWindow(isAnimation);

        // Reapplied on every show, so a showForceAccountLink value set by a caller between shows
        // takes effect.
        Helper_UI.SetActive(remappingBox, false);
        Helper_UI.SetActive(guestToPlatformBox, showForceAccountLink);

        
        // 버튼 이벤트 추가
		if (toggleGroup != null)
		{
			// This assigns the handler rather than adding one, so showing the window repeatedly
			// keeps a single handler. HideWindow clears the group again.
			toggleGroup.eventClickToggle = OnClickToggle;
		}
	}

	/// <summary>
	/// 창 닫기
	/// </summary>
	/// <param name="isAnimation"> 애니메이션 여부 </param>
    public override void HideWindow(bool isAnimation)
    {
        showForceAccountLink = false;

        // 버튼 이벤트 제거
        if (toggleGroup != null)
        {
            toggleGroup.Clear();
        }
            
        // Runs before the base hide and saves only the page of the currently selected toggle (see
        // SaveOption).
        SaveOption();

		// 기존 부모 동작 지원
		base.HideWindow(isAnimation);
	}

	// ---------------------------------------------------------
	/// <summary>
	/// 창 초기화
	/// </summary>
    public void Init()
    {
		// 현재 토글 타입 설정
		_curToggleType = OptionToggleType.Account;

		// 현재 토글 타입으로 토글 On
		if (toggleGroup != null)
		{
			// The enum's numeric value is used as the toggle index, so Account, Option and
			// Language must stay 0, 1 and 2 in the group's toggle order.
			toggleGroup.SetToggleOn((int)_curToggleType);
		}

		// 옵션 창 하위 창들 오픈
		OpenOption ();

    }

    // ---------------------------------------------------------
    // Event

	/// <summary>
	/// 토글 버튼 이벤트
	/// </summary>
    private void OnClickToggle(int _index, Toggle _toggle)
    {
        // 같은 토글이 맞는 지 확인
        if (toggleGroup.IsSameToggle(_index, _toggle))
        {
            // 현재 토글 타입 변경
            _curToggleType = (OptionToggleType)_index;
			// Only reached when IsSameToggle confirms the index belongs to this toggle. The index
			// is cast straight to OptionToggleType, so a value outside 0 to 2 matches no case in
			// OpenOption and leaves every page closed.
			OpenOption ();
        }
    }


    // ---------------------------------------------------------
    // Private Function

	/// <summary>
	/// 옵션 창 하위 창들 오픈
	/// </summary>
    private void OpenOption()
    {
        // 서브 창들 감추기
        HideAllPage();

        // 타입에 맞게 켜기
        switch (_curToggleType)
        {
        // HideAllPage has already closed every page, so after this switch at most one page is
        // open, or none if the matching reference is not assigned.
        case OptionToggleType.Account:
            {
                if(null != accountPage)
                {
                    accountPage.OpenSubWindow();
                }
                
            }
            break;
        case OptionToggleType.Option:
            {
				if(null != optionPage)
				{
					optionPage.OpenSubWindow();
				}
            }
            break;
        case OptionToggleType.Language:
            {
				if(null != languagePage)
				{
					languagePage.OpenSubWindow();
				}
            }
            break;
        }
    }

    /// <summary>
    /// 서브 창들 모두 끄기
    /// </summary>
    private void HideAllPage()
    {
		if(null != accountPage)
		{
			accountPage.CloseSubWindow();
		}

		if(null != optionPage)
		{
			optionPage.CloseSubWindow();
		}

		if(null != languagePage)
		{
			languagePage.CloseSubWindow();
		}
    }

    /// <summary>
    /// 옵션 로컬에 저장
    /// </summary>
    private void SaveOption()
    {
        // The Account page has no case, so nothing is saved when the window closes on that tab.
        // Pages visited earlier that are not current are not saved here either.
        switch (_curToggleType)
        {
            case OptionToggleType.Option:
                {
                    if (null != optionPage)
                    {
                        optionPage.SaveOption();
                    }
                }
                break;
            case OptionToggleType.Language:
                {
                    if (null != languagePage)
                    {
                        languagePage.SaveOption();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Looks up the registered options window through the window manager. If the lookup fails or
    /// returns another type, it logs an error and changes nothing.
    /// </summary>
    public static void SetVisibleRemappingBox(bool _is_visible)
    {
        UI_PopupWindow_Option uiOption = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION) as UI_PopupWindow_Option;
        if (null == uiOption)
        {
            Debug.LogError("UI_PopupWindow_Option::SetVisibleRemappingBox() UI_PopupWindow_Option is null");
            return;
        }

        Helper_UI.SetActive(uiOption.remappingBox, _is_visible);        
    }

    /// <summary>
    /// Uses the same lookup for the guest-to-platform box. This changes only the live window, and
    /// the next ShowWindow reapplies the static flag.
    /// </summary>
    public static void SetVisibleGuestToPlatformBox(bool _is_visible)
    {
        UI_PopupWindow_Option uiOption = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION) as UI_PopupWindow_Option;
        if (null == uiOption)
        {
            Debug.LogError("UI_PopupWindow_Option::SetVisibleRemappingBox() UI_PopupWindow_Option is null");
            return;
        }

        Helper_UI.SetActive(uiOption.guestToPlatformBox, _is_visible);
    }

    public void OnBtnClicked_ResetAccount()
    {
        // CheckResetAccount on the lobby status decides whether a reset is allowed now. If it is,
        // the window with the typed code opens; otherwise a one-button popup is built from the two
        // localization keys.
        ClientLobbyStatus status = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus;
        if (status.CheckResetAccount())
        {
            AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(RenneRa.Window.WindowID.POPUP_WINDOW_OPTION_RESET_ACCOUNT);
            return;
        }

        AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, new string[] { "LOBBY_OPTION_RESTART", "LOBBY_OPTION_GAMEINITIALIZE_FAIL_TIME" });
    }

    public void OnBtnClicked_OpenRenlarenCafePlug()
    {
        AbstractGlobalInstance<LobbyManager>.Get().OpenRenlarenCafePlug();  
    }

    /// <summary>
    /// These values double as toggle indexes in the toggle group.
    /// </summary>
    private enum OptionToggleType
    {
        Account = 0,
        Option = 1,
        Language = 2,
    }
}
