/*
 * Base scroll-list slot for a friend. Init stores the index and friend record, asks the lobby
 * status whether a daily present applies from the last present date, and fills nickname, icon,
 * grade and last-login text. Subclasses reuse InitUserInfo and SetLoginTime with their own data.
 */
using UnityEngine;
using common.dto.web;
using common.net.msg.web.request;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_FriendSlot : ScrollListItem
{
	// link member.
	protected UIComponent_UserInfo userInfo = null;
	// data.
	protected FRIEND data { get; private set; }
	protected int index { get; private set; }
	protected bool isDailyPresent { get; private set; }

	#region override function.

	public override void Clear()
	{
		data = null;
		index = 0;
		isDailyPresent = false;
	}

	#endregion

	public virtual void Init( int _index, FRIEND _data )
	{
		index = _index;
		data = _data;
		isDailyPresent = (data != null) ? AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsDailyPresent( _data.LAST_PRESENT_DATE ) : false;
				
		if( null != data )
		{
			InitUserInfo( data.NICKNAME, data.USE_CHARACTER_ID, data.USER_GRADE_ID );
			SetLoginTime( _data.LAST_LOGIN_DATE );
		}
	}

	/// <summary>
	/// The user info component is looked up on this object on first use and cached. If none exists,
	/// nothing is drawn.
	/// </summary>
	protected void InitUserInfo( string _nick_name, int _character_id, GDE_UserGrade _grade )
	{
		if( null == userInfo )
		{
			userInfo = GetComponent<UIComponent_UserInfo>();
		}

		if( null != userInfo )
		{
			userInfo.SetNickName( this, _nick_name );
			userInfo.SetUserIcon( this, _character_id );
			userInfo.SetGrade( this, _grade );
		}
	}

	/// <summary>
	/// Shows only the largest nonzero unit of elapsed time: 2 days 5 hours shows days, and 3 hours
	/// 40 minutes shows hours. Under a minute shows as one minute. Zero elapsed leaves the text
	/// empty.
	/// </summary>
	protected void SetLoginTime( System.DateTime _last_login_time )
	{
		string timeStr = string.Empty;
		System.TimeSpan elapsedTime = UIUtility.GetElapsedTime(_last_login_time.Ticks);
		if (0 < elapsedTime.Days)
		{
			timeStr = Localization.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_TIME_DAY", elapsedTime.Days.ToString());
		}
		else if (0 < elapsedTime.Hours)
		{
			timeStr = Localization.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_TIME_CLOCK", elapsedTime.Hours.ToString());
		}
		else if (0 < elapsedTime.Minutes)
		{
			timeStr = Localization.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_TIME_MINUTE", elapsedTime.Minutes.ToString());
		}
		else if (0 < elapsedTime.Seconds)
		{
			timeStr = Localization.Instance.GetLocalizeStr("LOBBY_FRIEND_MYFRIEND_TIME_MINUTE", "1");
		}

		Helper_Linker.SetText(this, "Access_Time_Text", timeStr);
	}
}
