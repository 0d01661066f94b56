/*
 * Runs the end-of-game result screen by switching among five child sub-windows that are all
 * created and closed once in InitWindow. SetWinType_BeforeOpen has to run before ShowWindow,
 * because ShowWindow reads the Victory sub-window's win type to choose between the victory screen
 * and the reward screen. When the victory animation finishes it moves on to the reward screen.
 * From there, buttons open the winner list or the money panel, and each of those returns to reward
 * on confirm, while reward's own confirm goes to the lobby. Showing the window also starts a
 * delayed mission-completion check, and hiding it cancels that check.
 */
using System.Collections;
using common.logic.game;
using common.protocol.g2c;
using UnityEngine;

public class UI_Window_GameStep_EndGame_ShowResult : WindowInGame {
    private enum SubWindowType {
        Victory,
        Reward,
        Result,
        RewardMoney,
        StarCardDetail,
    }

    protected UI_SubWindow_EndGameResult_Victory SubWindow_Victory;
    protected UI_SubWindow_EndGameResult_Reward SubWindow_Reward;
    protected UI_SubWindow_EndGameResult_WinnerList SubWindow_Result;
    protected UI_SubWindow_EndGameResult_RewardMoney SubWindow_RewardMoney;
    protected UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail SubWindow_ExtraReward_StarCard_Detail;

    /// <summary>
    /// Seconds between showing the window and the mission-completion attempt. It is a public field,
    /// so Unity serializes it and an inspector value can replace the 3-second default.
    /// </summary>
    public float DelayTime = 3.0f;

    public UI_Window_GameStep_EndGame_ShowResult() : base(RenneRa.Window.WindowID.GAMESTEP_ENDGAME_SHOW_RESULT) {}

    protected override void InitWindow() {
        CreateSubWindows();
    }

    public override void ShowWindow(bool isAnimation) {
        base.ShowWindow(isAnimation);

        // The win type was stored by SetWinType_BeforeOpen; NONE skips the victory animation and
        // opens the reward screen directly.
        if (SubWindow_Victory.VICTORY_TYPE != UI_SubWindow_EndGameResult_Victory.WinType.NONE) {
            OpenSubWindow(SubWindowType.Victory);
        }
        else {
            OpenSubWindow(SubWindowType.Reward);
        }

        // Unity cannot start a coroutine on an object that is inactive in the hierarchy, so the
        // mission check is not started in that case.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(OnProcess_MissionComplete());
        }
    }

    public override void HideWindow(bool isAnimation) {
        // Cancels a pending OnProcess_MissionComplete so the mission attempt cannot fire after the
        // window is hidden.
        StopAllCoroutines();
        base.HideWindow(isAnimation);
    }

    /// <summary>
    /// Fills every sub-window except Victory, which gets its data from SetWinType_BeforeOpen
    /// instead.
    /// </summary>
    public void SetWindowData(ntf_game_reward reward_info) {
        SubWindow_Reward.SetWindowData(reward_info.WinnerList, reward_info);
        SubWindow_Result.SetWindowData(reward_info.WinnerList, reward_info);
        SubWindow_RewardMoney.SetWindowData(reward_info);

        // The star card detail is filled only for a positive id; for zero or below it keeps
        // whatever data it held before.
        if (reward_info.reward_starcard_db_id > 0) {
            SubWindow_ExtraReward_StarCard_Detail.SetWindowData(reward_info.reward_starcard_db_id);
        }
    }

    public void SetWinType_BeforeOpen(ntf_game_reward reward_info) {
        // The conditions are tested in this order and the first match wins, so a reward with
        // endgametype 3 gives WINRULE_DOME_6 even if extra_poly_monopoly_3 is also 4.
        if (reward_info.endgametype == 3) {
            SubWindow_Victory.SetWindowData(UI_SubWindow_EndGameResult_Victory.WinType.WINRULE_DOME_6);
        }
        else if (reward_info.extra_poly_monopoly_3 == 4) {
            SubWindow_Victory.SetWindowData(UI_SubWindow_EndGameResult_Victory.WinType.WINRULE_MONOPOLY_CONCERT);
        }
        else if (reward_info.extra_poly_monopoly_resort == 2) {
            SubWindow_Victory.SetWindowData(UI_SubWindow_EndGameResult_Victory.WinType.WINRULE_MONOPOLY_RESORT);
        }
        else {
            SubWindow_Victory.SetWindowData(UI_SubWindow_EndGameResult_Victory.WinType.NONE);
        }
    }

    /// <summary>
    /// Waits DelayTime seconds after the window is shown, then asks MissionMgr to try mission
    /// completion.
    /// </summary>
    private IEnumerator OnProcess_MissionComplete() {
        yield return new WaitForSeconds(DelayTime);

        Singleton.Data.SingletonData<MissionMgr>.Instance.TryMission_Completeion(false);
    }

    private void CreateSubWindows() {
        SubWindow_Victory = UI_SubWindow_EndGameResult_Victory.CreateSubWindow(transform);
        SubWindow_Reward = UI_SubWindow_EndGameResult_Reward.CreateSubWindow(transform);
        SubWindow_Result = UI_SubWindow_EndGameResult_WinnerList.CreateSubWindow(transform);
        SubWindow_RewardMoney = UI_SubWindow_EndGameResult_RewardMoney.CreateSubWindow(transform);
        SubWindow_ExtraReward_StarCard_Detail = UI_SubWindow_EndGameResult_ExtraReward_StarCard_Detail.CreateSubWindow(transform);

        // Every sub-window starts closed, so nothing is visible until ShowWindow opens Victory or
        // Reward.
        SubWindow_Victory.CloseSubWindow();
        SubWindow_Reward.CloseSubWindow();
        SubWindow_Result.CloseSubWindow();
        SubWindow_RewardMoney.CloseSubWindow();
        SubWindow_ExtraReward_StarCard_Detail.CloseSubWindow();
    }

    private void OpenSubWindow(SubWindowType subwintype) {
        // Victory and Reward close all other sub-windows. Result closes only Reward. RewardMoney
        // and StarCardDetail open on top without closing anything.
        switch (subwintype) {
            case SubWindowType.Victory:
                SubWindow_Victory.OpenSubWindow();
                // Escape on the victory panel closes it directly rather than going through the
                // animation-done handler.
                SubWindow_Victory.AddEscapeWindow(SubWindow_Victory.CloseSubWindow);

                // When the victory animation ends, OnCompleteVictoryAnim switches to the reward
                // screen.
                SubWindow_Victory.SetEventHandler_AnimDone(OnCompleteVictoryAnim);

                SubWindow_Reward.CloseSubWindow();
                SubWindow_Result.CloseSubWindow();
                SubWindow_RewardMoney.CloseSubWindow();
                SubWindow_ExtraReward_StarCard_Detail.CloseSubWindow();
                break;
            case SubWindowType.Reward:
                SubWindow_Reward.OpenSubWindow();
                // The handlers are passed in the order confirm, show winner list, show reward
                // money.
                SubWindow_Reward.SetWindowButtonHandler(BtnHandler_SubWindowReward_Confirm, BtnHandler_SubWindowReward_ShowResult, BtnHandler_SubWindowReward_ShowRewardMoney);

                SubWindow_Victory.CloseSubWindow();
                SubWindow_Result.CloseSubWindow();
                SubWindow_RewardMoney.CloseSubWindow();
                SubWindow_ExtraReward_StarCard_Detail.CloseSubWindow();
                break;
            case SubWindowType.Result:
                SubWindow_Reward.CloseSubWindow();

                SubWindow_Result.OpenSubWindow();
                SubWindow_Result.SetWindowButtonHandler(BtnHandler_SubWindowResult_Confirm);
                break;
            case SubWindowType.RewardMoney:
                SubWindow_RewardMoney.OpenSubWindow();
                SubWindow_RewardMoney.AddEscapeWindow(SubWindow_RewardMoney.OnClick_Confirm);
                SubWindow_RewardMoney.SetWindowButtonHandler(BtnHandler_SubWindowRewardMoney_Confirm);
                break;
            case SubWindowType.StarCardDetail:
                SubWindow_ExtraReward_StarCard_Detail.OpenSubWindow();
                SubWindow_ExtraReward_StarCard_Detail.AddEscapeWindow(SubWindow_ExtraReward_StarCard_Detail.OnClick_Confirm);
                SubWindow_ExtraReward_StarCard_Detail.SetWindowButtonHandler(BtnHandler_SubWindow_ExtraReward_Starcard_Detail);

                break;
        }
    }

    /// <summary>
    /// Entry point for outside code to open the star card panel; its confirm returns to the reward
    /// screen.
    /// </summary>
    public void ShowStarCardDetailWindow() {
        OpenSubWindow(SubWindowType.StarCardDetail);
    }

    private void OnCompleteVictoryAnim() {
        OpenSubWindow(SubWindowType.Reward);
    }

    private void BtnHandler_SubWindowReward_Confirm() {
        // Confirming on the reward screen leaves the result window and returns to the lobby.
        GameManager.Get().GoToLobby();
    }

    private void BtnHandler_SubWindowReward_ShowResult() {
        OpenSubWindow(SubWindowType.Result);
    }

    private void BtnHandler_SubWindowReward_ShowRewardMoney() {
        OpenSubWindow(SubWindowType.RewardMoney);
    }

    private void BtnHandler_SubWindowResult_Confirm() {
        OpenSubWindow(SubWindowType.Reward);
    }

    private void BtnHandler_SubWindowRewardMoney_Confirm() {
        OpenSubWindow(SubWindowType.Reward);
    }

    private void BtnHandler_SubWindow_ExtraReward_Starcard_Detail() {
        OpenSubWindow(SubWindowType.Reward);
    }
}
