/*
 * A notice banner that queues messages, each with a display time in seconds, keyed by the message
 * text. Timing follows the lobby or game server time. On each Update with messages queued, once
 * the current notice's end time has passed, it shows the first message, sets the end time to now
 * plus that message's seconds, and removes it. With the queue empty and the end time past, it
 * calls the close callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_Notice : MonoBehaviour
{
    public Text noticeText;

    /// <summary>
    /// Used only in SetSize, as extra height added to the text's preferred height.
    /// </summary>
    public float interval = 40.0f;        // 공지 표시 시간

    RectTransform rectTrans = null;
    DateTime _endTime;
    /// <summary>
    /// Keyed by message text, so Dictionary.Add throws when the same text is queued again before it
    /// is shown.
    /// </summary>
    Dictionary<string, float> _noticeMsgDic = new Dictionary<string, float>();

    Action _eventCloseWindow = null;

    public void Init(string _msg, float _sec, Action _func)
    {
        // Each Init replaces the close callback and appends one message.
        _eventCloseWindow = _func;
        AddNoticeMsg(_msg, _sec);
    }

    public void Clear()
    {
        // Setting the end time to now means an empty queue counts as expired on the next frames.
        _endTime = GetNowTime();
        _noticeMsgDic.Clear();

        _eventCloseWindow = null;
    }

    void Update()
    {
        if(IsValidNoticeMsgList())
        {
            // For example, a 5-second message shown at server time 10:00:00 sets the end to
            // 10:00:05; the next one shows once now passes that.
            if(IsValidTime() == false)
            {
                OpenNoticeMsg();
                RemoveNoticeMsg();
            }
        }
        else if(IsValidEndTime())
        {
            // Called on every Update for as long as the queue stays empty and the end time stays
            // past.
            if (_eventCloseWindow != null) _eventCloseWindow();
        }
    }

    void AddNoticeMsg(string _msg, float _sec)
    {
        if (_noticeMsgDic != null)
        {
            _noticeMsgDic.Add(_msg, _sec);
        }
    }

    void OpenNoticeMsg()
    {
        // Reads the first entry's seconds, and SetMsgText reads its key, both before
        // RemoveNoticeMsg drops that entry.
        _endTime = GetNowTime() + TimeSpan.FromSeconds(_noticeMsgDic.Values.First());

        SetMsgText();

        // Moving to the last sibling draws the notice above its siblings.
        transform.SetAsLastSibling();
    }
    
    void RemoveNoticeMsg()
    {
        if(IsValidNoticeMsgList())
        {
            _noticeMsgDic.Remove(_noticeMsgDic.Keys.First());
        }
    }

    void SetMsgText()
    {
        if (null != noticeText)
        {
            noticeText.text = _noticeMsgDic.Keys.First();
            SetSize();
        }
    }

    void SetSize()
    {
        if (null == rectTrans)
        {
            rectTrans = GetComponent<RectTransform>();
        }

        Vector2 size = rectTrans.sizeDelta;
        size.y = noticeText.preferredHeight + interval;
        rectTrans.sizeDelta = size;
    }

    DateTime GetNowTime()
    {
        // Picks the server clock from the lobby manager in the lobby scene and from the game
        // manager otherwise.
        return Singleton.Data.SingletonData<SceneSharedData>.Instance.IsLobbyScene ? AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime : AbstractGlobalInstance<GameManager>.Get().CurrentServerTime;
    }

    bool IsValidTime()
    {
        return GetNowTime() <= _endTime;
    }

    bool IsValidEndTime()
    {
        return _endTime < GetNowTime();
    }

    bool IsValidNoticeMsgList()
    {
        return _noticeMsgDic != null && 0 < _noticeMsgDic.Count;
    }
}
