/*
 * Pushes server-side data into the lobby UI and creates the LobbyManager object. The refresh
 * helpers update the asset readouts through LobbyUI's controller and the swipe windows through
 * WindowOutGameManager. ReceiveUIServerData_RewardType picks which of these a reward type needs.
 * The server clock is also kept here, as a fixed offset from the local clock.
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
    #region Functions

    public void ReceiveControllerServerData()
    {
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.ReceiveServerData();
    }

    public void ReceiveUIServerData( WindowID wndID )
    {
        // Expects the window for wndID to exist and be a WindowOutGame; otherwise wnd is null and
        // the next call throws NullReferenceException.
        WindowOutGame wnd = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(wndID) as WindowOutGame;
        wnd.ReceiveServerData();
    }

    public void ReceiveUIServerData_WorldTour()
    {
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
        ReceiveUIServerData(WindowID.SWIPE_WINDOW_WORLDTOUR);
    }

    public void ReceiveUIServerData_AllSwipeWindow()
    {
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
        ReceiveUIServerData(WindowID.SWIPE_WINDOW_WORLDTOUR);
        ReceiveUIServerData(WindowID.SWIPE_WINDOW_CHARACTER);
        ReceiveUIServerData(WindowID.SWIPE_WINDOW_CARDDECK);
    }

    public void ReceiveUIServerData_RewardType( GDE_RewardType _reward_type )
    {
        // Currencies refresh only the asset mark and amount, blocks refresh the world tour window,
        // experience types refresh the character window and item boxes refresh the card deck
        // window; any other reward type refreshes nothing.
        switch( _reward_type )
        {
            case GDE_RewardType.Gold:
            case GDE_RewardType.Cash:
            case GDE_RewardType.Dice:
            case GDE_RewardType.VIPPoint:
            {
                AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetMark();
                AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
            }
                break;
            case GDE_RewardType.Block:
            {
                ReceiveUIServerData( WindowID.SWIPE_WINDOW_WORLDTOUR );
            }
                break;
            case GDE_RewardType.Character_Exp:
            case GDE_RewardType.Carddeck_Exp:
            {
                ReceiveUIServerData( WindowID.SWIPE_WINDOW_CHARACTER );
            }
                break;
            case GDE_RewardType.Card_ItemBox:
            {
                ReceiveUIServerData( WindowID.SWIPE_WINDOW_CARDDECK );
            }
                break;
        }
    }

    public void RefreshStatusValue()
    {
        AbstractGlobalInstance<LobbyUI>.Get()._Controller.RefreshStatusValue();
    }

    public static void CreateInstance()
    {
        // Creates the object only while Get returns null, so a second call leaves the existing
        // manager in place.
        if (null == AbstractGlobalInstance<LobbyManager>.Get())
        {
            GameObject obj = new GameObject("__LOBBY_MANAGER");
            obj.transform.position = Vector3.zero;
            obj.AddComponent<LobbyManager>();
        }
    }
    #endregion

    public System.DateTime CurrentServerTime
    {
        // Example: if the server reports 12:00:30 at login while the local clock shows 12:00:00,
        // the stored offset is +30 s, so at local 12:10:00 this returns 12:10:30; a later change
        // to the local clock shifts the result by the same amount.
        get { return System.DateTime.Now + _diffTimeServerClient; }
    }

    private void SetServerTime(System.DateTime _local_time )
    {
        ServerStartGameTime = _local_time;
        _diffTimeServerClient = ServerStartGameTime - System.DateTime.Now;
    }
}
