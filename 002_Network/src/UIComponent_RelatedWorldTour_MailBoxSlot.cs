/*
 * Mailbox row. Init clears the slot and stores the mail UID, creation time, expiry and reward
 * type. It then fills the title, description, reward icon and count, starts a once-a-second
 * countdown and sets the tooltip. Receiving first checks expiry: expired mail shows a popup whose
 * confirm removes the mail from the lobby status. Otherwise, gacha reward types use the gacha
 * receive request and all others the normal one, and each response is handed to the lobby status.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using common.dto.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_MailBoxSlot : ScrollListItem
{
	// link member.
	public UIComponent_TooltipData_Desc tooltipData;
	// member.
	long _createTimeTicks;
	int _expireSec;
	IEnumerator _processRemainTime;

	GDE_RewardType _rewardType;

	#region override function.

	/// <summary>
	/// Stops any running countdown, so a reused row does not keep drawing the old mail's time.
	/// </summary>
	public override void Clear()
	{
		itemID = 0;
		_createTimeTicks = 0;
		_expireSec = 0;	

		if(null != _processRemainTime)
		{
			StopCoroutine(_processRemainTime);
			_processRemainTime = null;
		}
	}

	#endregion

	public void Init( MAIL _data )
	{
		// Clear also nulls the countdown handle, so the check below starts a fresh coroutine for
		// this mail.
		Clear();
		
		if(null == _data)
		{
			return;
		}

		itemID = _data.MAIL_UID;
		_createTimeTicks = _data.CREATE_DATE.Ticks;
		_expireSec = _data.EXPIRE_TIME;
		_rewardType = (GDE_RewardType)_data.ATTACH_TYPE;

		// drawText.
		string title = string.IsNullOrEmpty(_data.FROM_NICKNAME) 
						?  Localization.Instance.GetLocalizeStr(_data.SUBJECT)
						:  Localization.Instance.GetLocalizeStr(_data.SUBJECT, _data.FROM_NICKNAME);
		
		// The title comes from the subject key, with the sender nickname passed as a format
		// argument only when one is set.
		Helper_Linker.SetText( this, "Mail_Title_Text", title );
		Helper_Linker.SetText( this, "Mail_Desc_Text",  Localization.Instance.GetLocalizeStr(_data.CONTENT, _data.ATTACH_VALUE_1.ToString()));

		// Set Item.
		Helper_Linker.SetSprite( this, "Item_Icon", UIUtility.LoadSprite_RewardType( _rewardType, _data.ATTACH_VALUE_1, _data.ATTACH_VALUE_2 ) );
		// The count text is built from the reward type, the player's current count of that item
		// and both attach values.
		Helper_Linker.SetText( this, "Item_Value_Text", 
							   UIUtility.GetRewardType_Local(_rewardType, 
			                                                 AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetItemCount( _rewardType, _data.ATTACH_VALUE_1, _data.ATTACH_VALUE_2 ),
			                                                 _data.ATTACH_VALUE_1, 
			                                                 _data.ATTACH_VALUE_2 ) );

		// 시간 처리.
		if (null == _processRemainTime)
		{
			_processRemainTime = OnProcess_RemainTime();
			StartCoroutine(_processRemainTime);
		}

		// tooltipData 정보 입력.
		SetTooltipData();
	}

	private void SetTooltipData()
	{
		if( null != tooltipData )
		{
			tooltipData.SetData( UIUtility.GetTooltip_RewardType_Key(_rewardType) );
		}
	}

	/// <summary>
	/// The loop ends once the mail expires and leaves the last drawn text in place.
	/// </summary>
	IEnumerator OnProcess_RemainTime()
	{
		WaitForSeconds delay = new WaitForSeconds(1.0f);
		while(UIUtility.IsRemainTime(_createTimeTicks, _expireSec))
		{
			SetRemainTime();

			yield return delay;
		}
	}

	private void SetRemainTime()
	{
		GetLinked_Text("Remain_Time_Text").text = UIUtility.GetRemainTimeText(_createTimeTicks, _expireSec);
	}

	/// <summary>
	/// Returns true, after showing the timeout popup, when the mail has expired.
	/// </summary>
	private bool CheckTimeOver()
	{
		if (UIUtility.IsRemainTime(_createTimeTicks, _expireSec) == false)
		{
			string title = "LOBBY_MAIL_GETFAIL_TIMEOVER";
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default( OnMsgEvent, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, title, title + "_DESC" );
			return true;
		}

		return false;
	}

	private void OnMsgEvent( RenneRa.Window.ButtonID _btn_id )
	{
		if (_btn_id == RenneRa.Window.ButtonID.BUTTON_CONFIRM)
		{
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.RemoveMail(itemID, true );
		}
	}

	#region Event_Hanlder.

	public void OnBtnClick_Receive()
	{
		if(CheckTimeOver() == false)
		{
			// The five gacha reward types go through the gacha receive request; every other type
			// goes through the normal one.
			switch(_rewardType)
			{
				case GDE_RewardType.GACHA_LIMIT:
				case GDE_RewardType.GACHA_SCOUT:
				case GDE_RewardType.GACHA_JCOM:
				case GDE_RewardType.GACHA_FRIEND:
				case GDE_RewardType.GACHA_EVENT:
					OnRequest_GachaReceive();
					break;

				default:
					OnRequest_Receive();
					break;
			}
		}
	}

	#endregion

	#region Network_Function.

	private void OnRequest_Receive()
	{
		common.net.msg.web.request.mail_receive request = new common.net.msg.web.request.mail_receive();
		// A request is sent only for a positive mail UID, so a cleared row with UID 0 sends
		// nothing.
		if (null != request  &&  0 < itemID)
		{
			request.mail_uid = itemID;
			Network.Web.Client.HttpProtocolManager.GetInstance().Request(request, OnSuccess_Receive, null, true);
		}
	}

	private void OnSuccess_Receive( common.net.msg.web.response.header response )
	{
		// The as-cast gives null for any other response type, and that result is passed on
		// unchanged.
		common.net.msg.web.response.mail_receive result = response as common.net.msg.web.response.mail_receive;
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.DoMail_ReceiveReward( result );
	}

	private void OnRequest_GachaReceive()
	{		
		common.net.msg.web.request.mail_gacha_receive request = new common.net.msg.web.request.mail_gacha_receive();
		if (null != request && 0 < itemID)
		{
			request.mail_uid = itemID;
			Network.Web.Client.HttpProtocolManager.GetInstance().Request(request, OnSuccess_GachaReceive, null, true);
		}
	}

	private void OnSuccess_GachaReceive( common.net.msg.web.response.header response )
	{
		common.net.msg.web.response.mail_gacha_receive result = response as common.net.msg.web.response.mail_gacha_receive;
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.DoMail_GachaReceiveReward( result );
	}
	
	#endregion
}
