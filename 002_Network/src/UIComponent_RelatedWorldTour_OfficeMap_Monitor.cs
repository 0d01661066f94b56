/*
 * Shows a free-gold ad button on the office map when the player may open another bonus box. Each
 * frame, Update checks that today's reward count is below the configured maximum and that server
 * time has passed the last open time plus a cooldown in seconds. It shows the button when both
 * hold and hides it otherwise. Clicking opens a confirm box; on confirm a ready ad is shown. A
 * finished ad sends a bonus_box_open request, and its response grants the gold, moves the cooldown
 * forward and plays a sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using common;
using common.net.msg;
using common.net.msg.web;
using Network.Web.Client;
using RenneRa.Window;
using GDS_ClientDefine;

public class UIComponent_RelatedWorldTour_OfficeMap_Monitor : MonoBehaviour
{
	private Transform ButtonRoot			= null;

	int UnityADS_FreeGold_Timer				= 0;
	int UnityADS_FreeGold_Count 			= 0;
	/// <summary>
	/// MinValue marks that the next open time has not been computed yet. Update computes it once;
	/// only a successful reward recomputes it.
	/// </summary>
	private DateTime	 CanOpenTime		= DateTime.MinValue;

	//------------------------------------------------------------------------
	// Unity Method
	//------------------------------------------------------------------------
	public void Awake()
	{
		ButtonRoot = transform.FindChild("Monitor");
		// Hidden until Update finds the button may be shown.
		ButtonRoot.gameObject.SetActive(false);
		
		UnityADS_FreeGold_Timer 				= GameDB.instance.FindConstance("UnityADS_FreeGold_Timer");
		UnityADS_FreeGold_Count 				= GameDB.instance.FindConstance("UnityADS_FreeGold_Count");
	}

	public void Update()
	{
		if( (LobbyManager.Get().LobbyStatus.GetBonusBoxRewardCount() < UnityADS_FreeGold_Count) )
		{
			if( CanOpenTime == DateTime.MinValue ) 
			{
				// Example: a cooldown of 600 makes the button appear 600 seconds after the last
				// recorded open time.
				CanOpenTime = LobbyManager.Get().LobbyStatus.GetBonusBoxReward_LastOpenTime().AddSeconds(UnityADS_FreeGold_Timer);
			}
			
			if( LobbyManager.Get().CurrentServerTime > CanOpenTime ) 
			{
				// Checks first, so SetActive is not called every frame.
				if( ButtonRoot.gameObject.activeInHierarchy == false )
					ButtonRoot.gameObject.SetActive(true);
		
				// Returns early so the hide step below is skipped while the button may be shown.
				return;
			}
		}
	
		if( ButtonRoot.gameObject.activeInHierarchy == true )
			ButtonRoot.gameObject.SetActive(false);
	}

	public void OnClickButton() 
	{
		LobbyUI.Get().CreateMessageBox(RenneRa.Window.PopUpID.ADS_BOUNS_BOX, LobbyUI.ButtonState.ONE_BTN_PRESENT, OnMsgEvent_ADS);
	}

	private void OnMsgEvent_ADS(ButtonID BtnID)
	{
		if( BtnID == ButtonID.BUTTON_CONFIRM ) 
		{
			// If no ad is ready, confirming does nothing.
			if( AdvertisementMgr.IsReady() ) 
			{
				AdvertisementMgr.Show(OnShowResult);
			}
		}
	}

	private void RequestAdsGold() 
	{
		common.net.msg.web.request.bonus_box_open clBonusBoxOpen = new common.net.msg.web.request.bonus_box_open();
		if( clBonusBoxOpen != null )
		{
			HttpProtocolManager.GetInstance().Request(clBonusBoxOpen, OnSuccess_AdsGold);
		}
	}

	private void OnShowResult(int iResult)
	{
		switch((AdvertisementMgr.ADS_SHOW_RESULT)iResult)
		{
		case AdvertisementMgr.ADS_SHOW_RESULT.FAILED:
			break;
		// Only a fully watched ad requests the reward; failed and skipped ads do nothing.
		case AdvertisementMgr.ADS_SHOW_RESULT.FINISHIED:
				RequestAdsGold();	
			break;
		case AdvertisementMgr.ADS_SHOW_RESULT.SKIPPED:
			break;			
		}
	}

	private void OnSuccess_AdsGold(common.net.msg.web.response.header response)
	{
		common.net.msg.web.response.bonus_box_open ResBonusBoxOpen 	= response as common.net.msg.web.response.bonus_box_open;
		LobbyManager.Get().LobbyStatus.GetGoldByAds(ResBonusBoxOpen, transform.position);
		
		// Recomputed from the updated last open time, so the button hides until the new cooldown
		// passes.
		CanOpenTime = LobbyManager.Get().LobbyStatus.GetBonusBoxReward_LastOpenTime().AddSeconds(UnityADS_FreeGold_Timer);
		PlaySound_UI.Play( PlaySound_UI.UISoundType.LOBBY_GOLDS_GAIN );
	}
	
	public static UIComponent_RelatedWorldTour_OfficeMap_Monitor CreateComponent( Transform parent )
	{
		GameObject _prefab = UIUtility.CreateComponent_OutGame("UIComponent_RelatedWorldTour_OfficeMap_Monitor");
		GameObject _gameObject = Instantiate(_prefab) as GameObject;
		
		_gameObject.transform.localScale    = _prefab.transform.localScale;
		_gameObject.transform.localPosition = _prefab.transform.localPosition;
		_gameObject.transform.SetParent(parent,false);
		
		return _gameObject.GetComponent<UIComponent_RelatedWorldTour_OfficeMap_Monitor>();
	}
}
