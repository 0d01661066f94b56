/*
 * Handles replies and notices from the match server during lobby matchmaking. A successful
 * authentication stores the token and asks to join a match for the shared GameInfoID. A success
 * notice stores the game server's address and stage and then queues the load into the game. Join
 * failures, confirmed cancels and cancel notices hide the matching spinner in LobbyUI. Stage
 * validation either falls back to the lobby or asks to re-enter the stored stage. Most handlers
 * treat result 0 as success and return early on other codes.
 */
using UnityEngine;
using Network.Game;
using Singleton.Data;
using Singleton.Component;
using common.net.msg;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using common.msg.game.c2s;
using Network.Web;
using Network.Web.Client;
using RenneRa.Replay;
using common;
using common.logic.game;
using common.protocol.c2m;
using common.protocol.m2c;
using common.protocol.m2g;
using common.protocol.g2c;
using common.protocol.c2g;
using RenneRa.Window;

public partial class LobbyManager : AbstractGlobalInstance<LobbyManager>
{
    #region Additional Network Message
    
    public void OnNetEvent_ResponseAuthentication(common.protocol.m2c.rep_authentication data)
    {
        if (0 != data.result)
        {
            return;
        }

        SingletonComponent<GameHandler>.Instance.auth_token = data.auth_token;

        req_join_match r = new req_join_match();
        r.game_info_id = SingletonData<SceneSharedData>.Instance.GameInfoID;
        
        SingletonComponent<GameHandler>.Instance.try_send( r.msg_id, r );
    }
    
    public void OnNetEvent_ResponseValidateStage(common.protocol.g2c.rep_validate_stage data)
    {
        // Result 9 is the only code that returns to the lobby and closes the game connection;
        // every other code, 0 included, goes on to re-enter the stage.
        if (9 == data.result)
        {
            LobbyManager.Get().EntryToTheLobby();
            SingletonComponent<GameHandler>.Instance.close();
            return;
        }

        // The game load task is queued before the re-enter request is sent, and that request uses
        // the device ID, the web session ID and the StageUID kept in GameSrvInfo.
        SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);

        req_reenter_stage r = new req_reenter_stage();
        r.device_id = SingletonData<SceneSharedData>.Instance.DeviceID;
        r.web_session_id = SingletonComponent<WebHandler>.Instance.session_id();
        r.stage_uid = SingletonData<SceneSharedData>.Instance.GameSrvInfo.StageUID;
        
        SingletonComponent<GameHandler>.Instance.try_send( r.msg_id, r );
    }

    public void OnNetEvent_ResponseJoinMatch(common.protocol.m2c.rep_join_match data)
    {
        if (0 != data.result)
        {
            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
            return;
        }
    }

    public void OnNetEvent_NotifySucceedMatch(common.protocol.m2c.ntf_succeed_match data)
    {
        if (0 != data.result)
        {
            return;
        }

        // The port is narrowed to ushort for ConnectionInfo, and stage_uid is kept so that a later
        // re-enter request can read it from GameSrvInfo.StageUID.
        SingletonData<SceneSharedData>.Instance.GameSrvInfo = new ConnectionInfo(data.ip, (ushort)data.port, data.stage_uid);

        // 게임매칭서버 연결 종료
        SingletonComponent<GameHandler>.Instance.close();

        SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
    }

    public void OnNetEvent_NotifySucceedPartyMatch(common.net.msg.game.cm2c.ntf_succeed_party_match data)
    {
        if (0 != data.result)
        {
            return;
        }

        // Unlike the solo match notice, this one leaves the GameHandler connection open.
        SingletonData<SceneSharedData>.Instance.GameSrvInfo = new ConnectionInfo(data.ip, (ushort)data.port, data.stage_uid);

        SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
    }

    public void OnNetEvent_ReponseCancelMatch(common.protocol.m2c.rep_cancel_match data)
    {
        if (0 != data.result)
        {
			// Code 12 opens the matching-limit sub window; other failure codes leave the UI as it
			// is, spinner included.
			if( data.result == 12 )
			{
				AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_OpenSubWindow_MatchingLimit();
			}
            return;
        }
        
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
    }
    
    public void OnNetEvent_NotifyCancelMatch(common.protocol.m2c.ntf_cancel_match data)
    {
        if (0 != data.result)
        {
            return;
        }

        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_HideMatchingLoading();
    }
        
    #endregion //! Additional Network Message
}
