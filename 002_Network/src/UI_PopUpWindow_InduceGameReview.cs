using UnityEngine;

/// <summary>
/// UI타입 : 팝업윈도우 - 게임 리뷰 유도
/// </summary>
public class UI_PopUpWindow_InduceGameReview : UI_AutoPopupWindow_Base
{
    public UI_PopUpWindow_InduceGameReview()
        : base(RenneRa.Window.WindowID.POPUP_WINDOW_INDUCE_GAME_REVIEW)
    {
    }

    public void ShowReview()
    {
        GameInduce.GoGameReviewPage();
    }
}
