/*
 * Lets the player pick rock, paper or scissors for a minigame. ActiveUI and InActiveUI show or
 * hide only WindowFrame. Each button passes its choice to the handler from SetUserChoiceHandler,
 * which must be set before any click.
 */
using UnityEngine;
using RenneRa;
using Singleton;
using RenneRa.Window;
using Singleton.Data;
using common.logic.game;

public class UI_Window_PlayerAction_SelectMiniGame : UI_Window_PlayerAction
{ 
    public delegate void CallbackUserChoice_SelectMiniGame(MiniGame_RockPaperScissor rock_or_paper_or_scissor);

    public Transform                        WindowFrame;
    private CallbackUserChoice_SelectMiniGame OnUserChoice_Handler;


    public UI_Window_PlayerAction_SelectMiniGame()
        : base(WindowID.PLAYERACTION_SELECT_MINIGAME, false)
    {
    }

    public void ActiveUI()
    {
        // The prompt voice plays again every time the frame is activated.
        WindowFrame.gameObject.SetActive(true);
        //Voice
        PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_MINIGAME_CHOOSE); 
    }

    public void InActiveUI()
    {
        WindowFrame.gameObject.SetActive(false);
    }

    public void SetUserChoiceHandler(CallbackUserChoice_SelectMiniGame OnUserChoice_Handler)
    {
        this.OnUserChoice_Handler = OnUserChoice_Handler;
    }

    public void OnBtnClick_Rock()
    {
        OnUserChoice_Handler(MiniGame_RockPaperScissor.ROCK);
    }

    public void OnBtnClick_Paper()
    {
        OnUserChoice_Handler(MiniGame_RockPaperScissor.PAPER);
    }

    public void OnBtnClick_Scissor()
    {
        OnUserChoice_Handler(MiniGame_RockPaperScissor.SCISSOR);
    }
}
