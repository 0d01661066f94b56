using UnityEngine;

/// <summary>
/// UI타입 : 팝업윈도우 - 공지사항(자동 갱신)
/// </summary>
public class UI_PopUpWindow_Notice : WindowOutGame
{
    private UIComponent_Notice _notice = default; // 공지사항 컴포넌트

    /// <summary>
    /// 생성자 : 불리기 위해서는 부모의 생성자에 값을 넘겨줘야할수있음
    /// </summary>
    public UI_PopUpWindow_Notice()
         : base(RenneRa.Window.WindowID.POPUP_WINDOW_OUTGAME_NOTICE, false)
    {
    }

    public void Init(string _msg, float _sec)
    {
        if (null == _notice)
        {
            _notice = GetComponent<UIComponent_Notice>();
        }

        if (null != _notice)
        {
            _notice.Init(_msg, _sec, CloseWindow);
        }
    }

    private void CloseWindow()
    {
        if (null != _notice)
        {
            _notice.Clear();
        }
        // NOTE : Animation 작동 안함.
        HideWindow(true);
    }


}
