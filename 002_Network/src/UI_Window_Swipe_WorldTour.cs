/*
 * Main world-tour lobby page. After Awake it creates the office map under BackGroundHolder. Each
 * ReceiveServerData then refreshes, from the lobby status, the account header (level, name, poly
 * and experience gauge), the daily mission, starter pack visibility, the office map, the new-mark
 * badges and the gift boxes. Button handlers open related windows or start requests. The
 * world-tour button gates matchmaking on item space and poly, and falls back to a server poly
 * recharge. A mini-chat line follows the chat notification while the page is enabled.
 */
using common;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using Network.Web.Client;
using common.dto.web;
using common.net.msg.web;
using common.net.msg.web.request;
using common.net.msg.web.response;
using common.util;

public class UI_Window_Swipe_WorldTour : WindowOutGame
{
	/// <summary>
	/// Values line up with the newMarkArray slots, from slot 0 for Mail to slot 4 for All. Slots
	/// past 4 match no case and are left untouched.
	/// </summary>
	public enum NewMarkType
	{
		Mail,
		Mission,
		Friend,
		Collection,
		All,
	}
	
    public Image            LevelGage;
    /// <summary>
    /// Parent for the office map, switched on and off together with the window frame.
    /// </summary>
    public Transform        BackGroundHolder;

    protected UILinker                                      Linker;
    protected UIComponent_RelatedWorldTour_OfficeMap        LobbyOfficeMap;

    /// <summary>
    /// The More buttons show one of these two groups and hide the other.
    /// </summary>
    public GameObject closeGroup;
    public GameObject openGroup;

    public UIComponent_DailyMission dailyMission;
	public UIComponent_NewMark[]	newMarkArray;
    public UIComponent_RelatedWorldTour_GiftBoxWin		giftBoxWin;
    public UIComponent_RelatedWorldTour_GiftBoxFree     giftBoxFree;
    public UIComponent_RelatedWorldTour_GiftBoxADS      giftBoxADS;

    public GameObject starterPackObj;
	
    
    public UI_Window_Swipe_WorldTour() : base( WindowID.SWIPE_WINDOW_WORLDTOUR, true )
    {
    }


    protected override void InitWindow()
    {
        Linker                          = GetComponent< UILinker >();
        Linker.LinkAllComponent();

        AttachComponent();

        base.InitWindow();

        // The chat line starts empty, in the normal color, until the first mini-chat message
        // arrives.
        Helper_Linker.SetTextColor( Linker, "Chat_Text", DefChatColor.DEF_COLOR_NORMAL );
        Helper_Linker.SetText( Linker, "Chat_Text", string.Empty );
    }


    /// <summary>
    /// LobbyOfficeMap is set only when the creation callback runs, so SetUseOffice relies on this
    /// coroutine having finished.
    /// </summary>
    public override IEnumerator Initialize_AfterAwake_Async()
    {
        // Component
        yield return AttachComponent();
    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps one handler while the page is
    /// enabled and none while it is disabled.
    /// </summary>
    private void OnEnable()
    {
        // 채팅 메시지 이벤트
        ChatDataMgr.notifyMiniChatMsg   += OnChatMsg;
    }

    private void OnDisable()
    {
        // 채팅 메시지 이벤트
        ChatDataMgr.notifyMiniChatMsg   -= OnChatMsg;
    }


    public override void ReceiveServerData()
    {
        // SetupComponent can return early on missing data, but the calls after it still run
        // because each is a separate method.
        SetupComponent();

        SetDailyMission();
        SetStarterPack();
        SetUseOffice();
        SetNewMark();
        SetGiftBox();
    }


    public override void SwipeWindowActivation( bool isActive )
    {
        if( Helper_Linker.ActiveInHierarchy( Linker, "Window_Frame" ) != isActive )
        {
            Helper_Linker.SetActiveLinkedGO( Linker, "Window_Frame", isActive );
        }

        // The background holder follows the same request, and again it changes only when its state
        // differs.
        if( BackGroundHolder.gameObject.activeInHierarchy != isActive )
        {
            BackGroundHolder.gameObject.SetActive( isActive );
        }
    }


    private void SetupComponent()
    {
        ClientLobbyStatus lobbyStatus = AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus;
        // Any missing piece (the lobby status, the in-use character or its DB record) leaves the
        // whole header unchanged.
        if ( lobbyStatus == null )
            return;

        CHARACTER inUse_Character = lobbyStatus.GetInUseCharacter();
        if( inUse_Character == null )
            return;

        GDS_ClientDefine.GDS_Character gds_char = GameDB.instance.FindCharacter( inUse_Character.CHARACTER_ID );
        if( gds_char == null )
            return;

        // The account level is cast to byte before the level text is looked up.
        Helper_Linker.SetText( Linker, "User_Lv_Text", UIUtility.GetCharacter_Level_LK( ( byte )AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountLevel() ) );
        Helper_Linker.SetText( Linker, "User_Name_Text", lobbyStatus.GetAccountNickName() );

        Helper_Linker.SetMoney( Linker, "PolyAmount_Money", lobbyStatus.GetAccountPoly() );

        // This is progress within the level: experience past the previous level's max, over this
        // level's max-min span. For example, level 3 with exp 250, max(2)=200, max(3)=400 and
        // min(3)=200 gives 50/200 = 0.25, shown as "25%".
        float count       = AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountExp() - GameDB.instance.GetAccountExp_Max( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountLevel() - 1 );
        float maxcount    = GameDB.instance.GetAccountExp_Max( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountLevel() ) - GameDB.instance.GetAccountExp_Min( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountLevel() );
        // Negative progress is clamped to zero, and there is no upper clamp here.
        if( count < 0 )
        { 
            count = 0;
        }

        float rate  = count / maxcount;

        Helper_UI.SetImageFillAmount( LevelGage, rate );
        Helper_Linker.SetText( Linker, "Percent_Text", ( Mathf.RoundToInt( rate * 100 ) ).ToString() + "%" );
    }


    private void SetUseOffice()
    {
        OFFICE _OfficeInfo = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseOffice();

        // Without an in-use office, the map keeps its current state and data.
        if(_OfficeInfo == null )
            return;

        LobbyOfficeMap.SetWindowData( _OfficeInfo.OFFICE_ID );
        LobbyOfficeMap.gameObject.SetActive( true );
    }

    /// <summary>
    /// The win, free and ADS gift boxes each turn on by their own timers.
    /// </summary>
    public void SetGiftBox()
    {
        // 지인 선물함
        if( null != giftBoxWin )
        {
            giftBoxWin.Init();
        }


        // 일반 선물함
        if( null != giftBoxFree )
        {
            giftBoxFree.Init();
        }

        // Missing boxes are skipped one by one, so the others still initialize.
        if( null != giftBoxADS )
        {
            giftBoxADS.Init();
        }
    }


    public void SetDailyMission()
    {
        if( null != dailyMission )
        {
            dailyMission.Init();
        }
    }

    public void SetStarterPack()
    {
        if (null != starterPackObj)
        {
            // The starter pack entry shows only while the account has not bought it.
            bool ishas = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsBuyStarterPack();
            Helper_UI.SetActive(starterPackObj, !ishas);
        }
    }

    public void SetNewMark()
    {
        int     _max_cnt    = newMarkArray.Length;
        for( int i = 0; i < _max_cnt; ++i )
        {
            // The slot index picks the badge type, so the array order must follow NewMarkType.
            SetNewMark( i, newMarkArray[ i ] );
        }
    }


    private void SetNewMark( int _index, UIComponent_NewMark _new_mark_ui )
    {
        // Empty slots in the array are skipped.
        if( null == _new_mark_ui )
        {
            return;
        }
        
        switch( (NewMarkType)_index )
        {
		case NewMarkType.Mail:
			{
                // The mail badge gets the count and the name of the linked text that shows it,
                // while the other types pass only a flag.
                _new_mark_ui.Init( Linker, AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetMailCount(), "Mail_Number_Text" );
			}
			break;
		
		case NewMarkType.Mission:
			{
                _new_mark_ui.Init( Singleton.Data.SingletonData< MissionMgr >.Instance.IsShowCompleteList() );
			}
			break;
		
		case NewMarkType.Friend:
			{
                // The friend badge lights when count_Friend_Response is above zero.
                _new_mark_ui.Init( ( 0 < AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.count_Friend_Response ) );
			}
			break;
		
		case NewMarkType.Collection:
			{
                _new_mark_ui.Init( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.IsCollectionNewMark() );
			}
			break;
		
		case NewMarkType.All:
			{
				_new_mark_ui.Init( IsAllNewMark() );
			}
			break;
        }
    }


    private bool IsAllNewMark()
    {
        // Runs the same four checks as the individual badges and returns true at the first one
        // that holds.
        if( 0 < AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetMailCount() )
        {
            return true;
        }

        if( Singleton.Data.SingletonData< MissionMgr >.Instance.IsShowCompleteList() )
        {
            return true;
        }

        if( 0 < AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.count_Friend_Response )
        {
            return true;
        }
		
		if( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.IsCollectionNewMark() )
        {
            return true;
        }
		
        return false;
    }

    public void OnBtnClick_Chatting()
    {
        AbstractGlobalInstance< WindowOutGameManager >.Get().ShowWindowLobby( WindowID.POPUP_WINDOW_CHATTING );
    }


    public void OnBtnClick_WorldTour()
    {
        // 돈이 있는 지
        long                        _loc_amount             = AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetAccountPoly();


        // The poly needed to start is MinPoly of the HG_5 grade record.
        GDS_ClientDefine.GDS_UserGrade _loc_data            = GameDB.instance.FindUserGrade( GDE_UserGrade.HG_5 );

        // Inventory space is checked before poly, so a full inventory blocks matching even when
        // there is enough poly.
        if( AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.IsFullItemInven() )
        {
            // 아이템 초과 안내
            StringBuilder _loc_str      = new StringBuilder();
            // The popup body is the failure description, a blank line, and then the owned item
            // count against the MaxInvenCount_Item constant.
            _loc_str.AppendFormat( "{0}\n\n{1}", 
                                    Singleton.Data.SingletonData< Localization >.Instance.GetLocalizeStr("LOBBY_POPUP_FAILSTARTGAME_DESC"),
                                    Singleton.Data.SingletonData< Localization >.Instance.GetLocalizeStr("LOBBY_COMMON_COUNT",
                                                                                                         AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.GetOwnedItemCount().ToString(), 
                                                                                                         GameDB.instance.FindConstance("MaxInvenCount_Item").ToString()));


            AbstractGlobalInstance< LobbyUI >.Get().CreatePopUpWindow_Default( null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, "LOBBY_POPUP_FAILSTARTGAME", _loc_str.ToString() );
			
			// A system voice line plays with the popup, and returning here skips both matching and
			// recharge.
			PlaySound_Voice.Play_SystemVoice( PlaySound_Voice.VoiceType.LOBBY_CLEANUP_ITEMS );

            return;
        }

        // A balance equal to MinPoly counts as enough.
        if( _loc_amount >= _loc_data.MinPoly )
        {
            // 돈이 충분하므로 매칭 진행
            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMatchingSchema();
            // The friend list request goes out with the matching screen, with true where the
            // Friend button passes false.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_AllList( true );
        }
        else
        {
            // 부족
            OnRequest_ReChargePoly();
        }
    }


    public void OnBtnClick_MailBox()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowMailBox();
    }


    public void OnBtnClick_Mission()
    {
        Singleton.Data.SingletonData< MissionMgr >.Instance.TryMission_Completeion(true);
    }
    
    public void OnBtnClick_Ranking()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryRanking_AllList();
    }


    public void OnBtnClick_Friend()
    {
        AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.TryFriend_AllList( false );
    }


    public void OnBtnClick_Collection()
    {
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowCollection();
    }


    public void OnBtnClick_OfficeEditing()
    {
        OFFICE _office_info = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetInUseOffice();

        if( _office_info != null )
        {
            // The deployed character list for this office is set before the edit screen opens for
            // the same ID.
            AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetOfficeDeployCharIDList( _office_info.OFFICE_ID );

            AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowOfficeEdit( _office_info.OFFICE_ID );
        }
    }


    public void OnBtnClick_OpenMore()
    {
        Helper_UI.SetActive( closeGroup, false );
        Helper_UI.SetActive( openGroup, true );
    }


    public void OnBtnClick_CloseMore()
    {
        Helper_UI.SetActive( closeGroup, true );
        Helper_UI.SetActive( openGroup, false );
    }


    public void OnBtnClick_Guide()
    {
        AbstractGlobalInstance< WindowOutGameManager >.Get().ShowWindowLobby( WindowID.POPUP_WINDOW_GUIDE );
    }


    public void OnBtnClick_Craft()
    {
        AbstractGlobalInstance< WindowOutGameManager >.Get().ShowWindowLobby( WindowID.RELATED_WORLDTOUR_CRAFT );
    }


    public void OnBtnClick_Attendance()
    {
        AbstractGlobalInstance< LobbyUI >.Get().RelatedWorldTour_ShowAttendance();
    }

    public void OnBtnClick_StartPack()
    {
        AbstractGlobalInstance<WindowOutGameManager>.Get().ShowWindowLobby(WindowID.POPUP_WINDOW_STARTER_PACK);
    }
	
	public void OnBtnClick_Tutorial()
	{
		AbstractGlobalInstance< LobbyUI >.Get().RelatedWorldTour_ShowTutorial( WindowID.SWIPE_WINDOW_WORLDTOUR, 0 );
	}


    private void OnRequest_ReChargePoly()
    {
        // While another HTTP request is awaiting a response the tap is ignored, so no second
        // recharge request is sent.
        if( HttpProtocolManager.GetInstance().IsWaitingResponse )
            return;

        common.net.msg.web.request.recharge_poly request = new common.net.msg.web.request.recharge_poly();
        if (request == null)
            return;

        HttpProtocolManager.GetInstance().Request(request, OnSuccess_ReChargePoly, null);
    }


    private void OnSuccess_ReChargePoly( common.net.msg.web.response.header response )
    {
        // Non-success results are dropped with no UI feedback.
        if( response.result_code != result.SUCCESS )
            return;

        common.net.msg.web.response.recharge_poly           data                  = response as common.net.msg.web.response.recharge_poly;

		// Account data from the response replaces the local copy first, so the world-tour data
		// push that follows works from the updated account.
		AbstractGlobalInstance< LobbyManager >.Get().LobbyStatus.SetAccount( data.account_info );
        AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData( WindowID.SWIPE_WINDOW_WORLDTOUR );
		
		AbstractGlobalInstance<LobbyUI>.Get().ShowRelatedWorldTour_FreeMoneyCharge();
    }


    private void OnChatMsg( string _msg )
    {
        // Each message replaces the previous chat line.
        Helper_Linker.SetText( Linker, "Chat_Text", _msg );
    }


    private IEnumerator AttachComponent()
    {
        // Office Map
        yield return UIComponent_RelatedWorldTour_OfficeMap.CreateComponent( BackGroundHolder, ( UIComponent_RelatedWorldTour_OfficeMap w ) => {
            LobbyOfficeMap  = w;
        } );
    }
}
