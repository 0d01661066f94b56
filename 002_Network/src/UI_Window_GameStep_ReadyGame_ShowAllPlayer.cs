/*
 * Plays the pre-game intro that shows every player in a slot, then runs an animation chosen by
 * player count, all driven by a small state machine ticked from Update. InitWindow finds four
 * normal slots and two reverse slots, gets the Animation component and registers the Ready,
 * PlayAni and Complete states. SetWindowData fills the slots relative to the local player, picks
 * the clip name and enters PlayAni. PlayAni plays the clip and its sound, then polls every frame
 * until the clip stops. Complete then resets the machine to Ready and hides the window.
 */
using System.Collections.Generic;
using common.protocol.g2c;
using UnityEngine;

public class UI_Window_GameStep_ReadyGame_ShowAllPlayer : WindowInGame {
    private Animation _Anim;
    /// <summary>
    /// Clip name chosen by SetupAnimation; StatePlayAni_OnEnter, StatePlayAni_OnUpdate and
    /// PlaySoundByAni all read it.
    /// </summary>
    private string ShowAniName;
    /// <summary>
    /// Index 0..3 maps to the children PlayerSlot_1P through PlayerSlot_4P.
    /// </summary>
    private List<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot> AllUserSlots = new List<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot>();
    /// <summary>
    /// Holds only two entries: index 0 is PlayerSlot_2P_Reverse and index 1 is
    /// PlayerSlot_3P_Reverse.
    /// </summary>
    private List<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot> AllUserSlots_Reverse = new List<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot>();
    private FlowController_State FlowControl = new FlowController_State();

    public UI_Window_GameStep_ReadyGame_ShowAllPlayer() : base(RenneRa.Window.WindowID.BEGIN_GAMESTEP) {}

    protected override void InitWindow() {
        PrepareAllUserSlots();
        _Anim = GetComponent<Animation>();
        MakeFlowControl();
    }

    public void Update() {
        FlowControl.UpdateState();
    }

    public void SetWindowData(ntf_ready_game ready_game_info) {
        SetupAllUserSlots(ready_game_info);
        SetupAnimation(ready_game_info);
        FlowControl.ChangeState("PlayAni");
    }

    private void PrepareAllUserSlots() {
        for (int i=0; i<4; i++) {
            UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot userSlot = transform.FindChild(string.Format("PlayerSlot_{0}P", i+1)).GetComponent<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot>();
            AllUserSlots.Add(userSlot);
        }
        // The loop starts at 1, so the names built are 2P_Reverse and 3P_Reverse.
        for (int i=1; i<3; i++) {
            UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot userSlot = transform.FindChild(string.Format("PlayerSlot_{0}P_Reverse", i+1)).GetComponent<UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot>();
            AllUserSlots_Reverse.Add(userSlot);
        }
    }

    /// <summary>
    /// Slots are assigned relative to the local player (matched by account_uid against MyID).
    /// Counts other than 2, 3 or 4 leave every slot untouched.
    /// </summary>
    private void SetupAllUserSlots(ntf_ready_game ready_game_info) {
        if (ready_game_info.all_users.Count == 2) {
            // With two players, the local player goes into reverse slot 0. The else branch places
            // user 1 there without checking its id.
            if (ready_game_info.all_users[0].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots_Reverse[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
            }
            else {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots_Reverse[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
            }
        }
        else if (ready_game_info.all_users.Count == 3) {
            // With three players, the local player goes into normal slot 2. The other two keep
            // their list order across slot 0 and reverse slot 0.
            if (ready_game_info.all_users[0].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots_Reverse[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
                AllUserSlots[2].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
            }
            else if (ready_game_info.all_users[1].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots_Reverse[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
                AllUserSlots[2].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
            }
            else {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots_Reverse[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots[2].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
            }
        }
        else if (ready_game_info.all_users.Count == 4) {
            // With four players, the seats rotate from the local player at index m: slot 0 gets
            // user m+1, reverse slot 1 gets m+2, slot 1 gets m+3 (mod 4), and slot 3 gets the
            // local player. For example, with m = 2 the result is slot 0 = user 3, reverse slot 1
            // = user 0, slot 1 = user 1.
            if (ready_game_info.all_users[0].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[3]));
                AllUserSlots_Reverse[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
                AllUserSlots[3].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
            }
            else if (ready_game_info.all_users[1].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
                AllUserSlots[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots_Reverse[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[3]));
                AllUserSlots[3].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
            }
            else if (ready_game_info.all_users[2].account_uid == GameManager.Get().MyID) {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[3]));
                AllUserSlots[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots_Reverse[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots[3].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
            }
            else {
                AllUserSlots[0].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[0]));
                AllUserSlots[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[2]));
                AllUserSlots_Reverse[1].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[1]));
                AllUserSlots[3].SetupUserInfo(new common.dto.game.user_info(ready_game_info.all_users[3]));
            }
        }
    }

    private void SetupAnimation(ntf_ready_game ready_game_info) {
        // Defaults to the two-player clip for any count other than 3 or 4.
        ShowAniName = "ReadyGame_PlayerAll_2P";

        if (ready_game_info.all_users.Count == 3) {
            ShowAniName = "ReadyGame_PlayerAll_3P";
        }
        else if (ready_game_info.all_users.Count == 4) {
            ShowAniName = "ReadyGame_PlayerAll_VS";
        }
                
    }

    private bool IsTeamGame(ntf_ready_game ready_game_info) {
        return ready_game_info.is_team_game;
    }

    private void MakeFlowControl() {
        // Ready has only an empty enter callback and no update, so the machine is idle there.
        FlowControl.AddState("Ready", StateReady_OnEnter);
        FlowControl.AddState("PlayAni", StatePlayAni_OnEnter, StatePlayAni_OnUpdate);
        FlowControl.AddState("Complete", StateComplete_OnEnter);
    }

    private void StateReady_OnEnter() {

    }

    private void StatePlayAni_OnEnter() {
        AnimationUtil.PlayAnimation(_Anim, ShowAniName, WrapMode.Once, 1.0f);
        PlaySoundByAni(ShowAniName);
    }

    private void PlaySoundByAni(string aniname) {
        // The sound is chosen by clip name, so these strings must match the ones set in
        // SetupAnimation.
        if (aniname == "ReadyGame_PlayerAll_2P") {
            PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_REAYDGAME_2P);
        }
        else if (aniname == "ReadyGame_PlayerAll_3P") {
            PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_REAYDGAME_3P);
        }
        else if (aniname == "ReadyGame_PlayerAll_VS") {
            PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_REAYDGAME_4P);
        }                
    }

    private void StatePlayAni_OnUpdate() {
        // Polled every frame through Update and FlowControl.UpdateState. The state leaves PlayAni
        // as soon as the clip is no longer playing.
        if (!AnimationUtil.IsPlayingAnimation(_Anim, ShowAniName)) {
            FlowControl.ChangeState("Complete");
        }
    }

    private void StateComplete_OnEnter() {
        // Returns to Ready before hiding, leaving the machine idle until the next SetWindowData
        // enters PlayAni again.
        FlowControl.ChangeState("Ready");
        WindowInGameManager.Get().HideWindowInGame(WndID);
    }
}
