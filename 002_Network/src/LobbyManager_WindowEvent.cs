/*
 * Starts matchmaking from the lobby and refreshes open list windows. GoToInGame saves the chosen
 * GameInfoID and, for Match or PartyMatch, sends a valid_enter_stage web request. A successful
 * solo check stores the match server's address and starts the Match net process, whose completion
 * queues the load into the game. A successful party check instead sends req_join_party_match over
 * the community connection, and OnNetEvent_NotifySucceedPartyMatch is the handler that moves a
 * party into the game. A non-success web reply ends either path with no further call.
 */
using UnityEngine;
using System.Collections.Generic;
using RenneRa.Window;
using Network.Game;
using Network.Web.Client;
using Singleton.Component;
using common.net.msg.web;

public partial class LobbyManager : AbstractGlobalInstance<LobbyManager>
{
    protected List<WindowID> WillBeSwipeWindowIDList = new List<WindowID>();

    private void Update()
    {
    }

    public void TryListUpdate( WindowID _win_id, int _update_idx = (-1) )
    {
        // A window is refreshed only when it exists and is shown; hidden or missing windows are
        // left alone. _update_idx is passed only to the friend window, with -1 as the default.
        switch( _win_id )
        {
            case WindowID.RELATED_WORLDTOUR_MAIL_BOX:
            {
                UI_Window_RelatedWorldTour_MailBox wnd_MailBox = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow( _win_id) as UI_Window_RelatedWorldTour_MailBox;
                if( null != wnd_MailBox && wnd_MailBox.IsShown )
                {
                    wnd_MailBox.TryListUpdate();
                }
            }
                break;
            case WindowID.RELATED_WORLDTOUR_FRIEND:
            {
                UI_Window_RelatedWorldTour_Friend wnd_Friend = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow( _win_id ) as UI_Window_RelatedWorldTour_Friend;
                if( null != wnd_Friend && wnd_Friend.IsShown )
                {
                    wnd_Friend.TryListUpdate( _update_idx );
                }
            }
                break;
            case WindowID.RELATED_WORLDTOUR_MISSION:
            {
                UI_Window_RelatedWorldTour_Mission wnd_Mission = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow( _win_id ) as UI_Window_RelatedWorldTour_Mission;
                if( null != wnd_Mission && wnd_Mission.IsShown )
                {
                    wnd_Mission.TryCurViewDataList();
                }
            }
                break;
            case WindowID.SWIPE_WINDOW_WORLDTOUR:
            {
                UI_Window_Swipe_WorldTour wnd_WorldTour = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow( _win_id ) as UI_Window_Swipe_WorldTour;
                if( null != wnd_WorldTour )
                {
                }
            }
                break;                
            
        }
    }

    public void GoToInGame( int gameInfoID, NetProcessorManager.NetProcessorType type )
    {
        Singleton.Data.SingletonData<SceneSharedData>.Instance.GameInfoID = gameInfoID;

        // Any other processor type only records GameInfoID and sends nothing.
        if( NetProcessorManager.NetProcessorType.Match == type )
        {
            // 게임매칭서버에 연결하기 위한 정보(IP, PORT)를 요청한다
            OnRequest_Match();
        }
        else if( NetProcessorManager.NetProcessorType.PartyMatch == type )
        {
            OnRequest_PartyMatch();
        }
    }

    #region [ STAGE MATCH ]   
    
    private void OnRequest_Match()
    {
	    // Both match paths send the same request and differ only in the success callback.
	    common.net.msg.web.request.valid_enter_stage request = new common.net.msg.web.request.valid_enter_stage( Singleton.Data.SingletonData<SceneSharedData>.Instance.GameInfoID, 1 );
	    
	    if( null != request )
	    {
	    	request.deck_num = 1;
        	HttpProtocolManager.GetInstance().Request(request, OnSuccess_Match, null, true);
        }	    
    }

    private void OnSuccess_Match( common.net.msg.web.response.header response )
    {
        // The response is cast to valid_enter_stage only after the success check.
        if (response.result_code == result.SUCCESS)
        {
            common.net.msg.web.response.valid_enter_stage rep = response as common.net.msg.web.response.valid_enter_stage;

            // The match server's address is stored before StartNetProcess, so it is in place when
            // the process starts in MATCH_CONNECT.
            Singleton.Data.SingletonData<SceneSharedData>.Instance.MatchSrvInfo = new ConnectionInfo( rep.match_ip, rep.match_port, 0 /* no stage_uid. */ );

            SingletonComponent<NetProcessorManager>.Instance.StartNetProcess(NetProcessorManager.NetProcessorType.Match, OnComplete_NetProcessor_Match,
                NetProcessor.NetStateID.MATCH_CONNECT);
        }
    }

    private void OnRequest_PartyMatch()
    {
	    common.net.msg.web.request.valid_enter_stage request = new common.net.msg.web.request.valid_enter_stage( Singleton.Data.SingletonData<SceneSharedData>.Instance.GameInfoID, 1 );

        if( null != request )
        {
           request.deck_num = 1;
           HttpProtocolManager.GetInstance().Request(request, OnSuccess_PartyMatch, null, true);
        }
    }

    private void OnSuccess_PartyMatch( common.net.msg.web.response.header response )
    {
        if (response.result_code == result.SUCCESS)
        {
            common.net.msg.game.c2cm.req_join_party_match req = new common.net.msg.game.c2cm.req_join_party_match();
            req.game_info_id = Singleton.Data.SingletonData<SceneSharedData>.Instance.GameInfoID;
            // Sent over CommunityHandler rather than GameHandler, unlike the solo path's join
            // request in OnNetEvent_ResponseAuthentication.
            SingletonComponent<CommunityHandler>.Instance.try_send(req);
            common.log.info("(PARTY_MATCH) JoinPartyMatch  game_info_id = {0}", req.game_info_id);
        }
    }
    
	/// <summary>
	/// The result argument is not read, so the game load is queued for any completion value.
	/// </summary>
	public void OnComplete_NetProcessor_Match( int result )
    {
        SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
    }     
    #endregion //! [ STAGE MATCH ]          
    
}
