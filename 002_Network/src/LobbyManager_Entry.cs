/*
 * Sets up lobby state and enters the lobby. Init must run before any SetAccountData overload,
 * since those write into the LobbyStatus that Init creates. Each overload also records the server
 * clock offset and restores purchases. EntryToTheLobby builds the main window first and fills it
 * with server data. It then opens the automatic popups, and on the first lobby visit only it hides
 * the patch screen and opens the cafe plug.
 */
using UnityEngine;
using Singleton.Data;
using common.net.msg.web.response;
using common.util;
using Singleton.Component;

public partial class LobbyManager : AbstractGlobalInstance<LobbyManager>
{
    public bool IsEntryLobby { get; private set; }
    public ClientLobbyStatus LobbyStatus { get; private set; }
    protected System.DateTime ServerStartGameTime;
    private System.DateTime _currentServerTime;

    /// <summary>
    /// Holds server time minus local time at login, and CurrentServerTime adds it to DateTime.Now.
    /// </summary>
    private System.TimeSpan _diffTimeServerClient;

    #region Member Variables
    #endregion

    #region Functions

    public void Init()
    {
        // 세션데이터 초기화
        SingletonData<SceneSharedData>.Instance.ResetForLobby();
        
        LobbyStatus = new ClientLobbyStatus();
        LobbyStatus.SetMDBData();
    }

    public void SetAccountData( account_login response )
    {
		LobbyStatus.SetData( response );
        SetServerTime( response.local_datetime );
		PurchaseUtil.Restore();
    }

	public void SetAccountData( account_login_dev response )
    {
		LobbyStatus.SetData( response );
        SetServerTime( response.local_datetime );
		PurchaseUtil.Restore();
    }
	

    public void SetAccountData( account_relogin response )
    {
		LobbyStatus.SetData( response );
        SetServerTime( response.local_datetime );
		PurchaseUtil.Restore();
    }
	
    public void EntryToTheLobby()
    {
        AbstractGlobalInstance<LobbyUI>.Get().InitMainWindow();

        ReceiveControllerServerData();
        RefreshStatusValue();

        // Set after the main window is filled and before the auto popups open.
        IsEntryLobby = true;

		AbstractGlobalInstance<LobbyUI>.Get().OpenAutoPopupList();

        if (true == SingletonComponent<LoadTaskMgr>.Instance.isFirstLobby)
        {
            // PatchUI 
            if (null != AbstractGlobalInstance<PatchUI>.Get())
            {
                AbstractGlobalInstance<PatchUI>.Get().HidePatchUI();
            }

            // 네이버 카페SDK 팝업
            OpenRenlarenCafePlug();
        }
    }

    #endregion
}
