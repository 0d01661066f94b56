/*
 * Ad-rewarded gift box button. The shared static data holds when the box was opened and, from an
 * hours constant, when it becomes available again; Init shows the button only after that time. A
 * click opens a message box, and confirming it plays an ad when one is ready. Only a finished ad
 * requests the gift box.
 */
using UnityEngine;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_GiftBoxADS : MonoBehaviour
{
	public struct GiftBoxData
	{
		public System.DateTime openTime;
		public long endTimeTick;
		public int expireHours;

		public void SetData(System.DateTime _open_time)
		{
			openTime = _open_time;
			// The end time is the open time plus the constant read as hours; with 4, that is four
			// hours after opening.
			expireHours = common.util.singleton<common.GameDB>.instance.FindConstance("UnityADS_FreeBox_Timer");
			endTimeTick = openTime.Ticks + System.TimeSpan.FromHours(expireHours).Ticks;
		}
	}
	// static data.
	public static GiftBoxData data;
	// member.
	bool _isActive = false;

	public void Init()
	{
		// If data was never set, endTimeTick is 0, which is below any server time, so the button
		// shows.
		_isActive = data.endTimeTick < AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks;
		Helper_UI.SetActive( gameObject, _isActive );
	}

	#region Event_Hanlder.

	private void OnMsgEvent_ADS( RenneRa.Window.ButtonID BtnID )
	{
		if( BtnID == RenneRa.Window.ButtonID.BUTTON_CONFIRM  &&  AdvertisementMgr.IsReady() )
		{
			AdvertisementMgr.Show( OnShowResult );
		}
	}

	private void RequestGiftBox()
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_GiftBox( common.util.singleton<common.GameDB>.instance.FindConstance("UnityADS_FreeBox") );
	}

	private void OnShowResult( int iResult )
	{
		// Failed and skipped ads grant nothing; only FINISHIED sends the request.
		AdvertisementMgr.ADS_SHOW_RESULT enumResult = (AdvertisementMgr.ADS_SHOW_RESULT)iResult;
		switch(enumResult)
		{
		case AdvertisementMgr.ADS_SHOW_RESULT.FAILED:
            break;
		case AdvertisementMgr.ADS_SHOW_RESULT.FINISHIED:
			RequestGiftBox();
	        break;
		case AdvertisementMgr.ADS_SHOW_RESULT.SKIPPED:
            break;
		}
	}

	public void OnBtnClick_ADS()
	{
		if(_isActive)
		{
			AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox( RenneRa.Window.PopUpID.ADS_BOUNS_BOX, LobbyUI.ButtonState.ONE_BTN_PRESENT, OnMsgEvent_ADS );
		}
	}

	#endregion
}
