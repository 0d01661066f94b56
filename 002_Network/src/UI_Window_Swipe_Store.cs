/*
 * Store swipe page that builds one store sub-window synchronously during InitWindow and forwards
 * server data and status refreshes to it. It also shows the latest mini-chat line. OnEnable
 * subscribes to the chat notification and OnDisable unsubscribes, so a disabled page receives no
 * messages and re-enabling does not add a second handler.
 */
using common;
using UnityEngine;
using RenneRa.Window;

public class UI_Window_Swipe_Store : WindowOutGame
{
    protected UILinker                  Linker;
    protected UI_SubWindow_Store        SubWindow_Store;

	public UI_Window_Swipe_Store() : base( WindowID.SWIPE_WINDOW_STORE, true )
    {
    }


    protected override void InitWindow()
    {
        base.InitWindow();

        Linker                          = GetComponent< UILinker >();
        Linker.LinkAllComponent();

        // This needs the linker ready, since the holder is looked up through it.
        AttachComponent();

        // The chat line starts empty, in the normal color, until the first message arrives.
        Helper_Linker.SetTextColor( Linker, "Chat_Text", DefChatColor.DEF_COLOR_NORMAL );
        Helper_Linker.SetText( Linker, "Chat_Text", string.Empty );
    }


    public override void ReceiveServerData()
    {
        SubWindow_Store.SetUIData();
    }

    public override void RefreshStatusValue()
    {
        // The sub-window refresh below runs whether or not this is the current page.
        if( AbstractGlobalInstance< LobbyUI >.Get()._Controller.CurrentPageWindowID == WndID )
        {
        }

        // 상태값 갱신
        SubWindow_Store.RefreshStatusValue();
    }


    public override void SwipeWindowActivation( bool isActive )
    {
        if( Helper_Linker.ActiveInHierarchy( Linker, "Window_Frame" ) != isActive )
        {
            Helper_Linker.SetActiveLinkedGO( Linker, "Window_Frame", isActive );
        }
    }

    private void OnEnable()
    {
        // 채팅 메시지 이벤트
        ChatDataMgr.notifyMiniChatMsg += OnChatMsg;
    }

    private void OnDisable()
    {
        // 채팅 메시지 이벤트
        ChatDataMgr.notifyMiniChatMsg -= OnChatMsg;
    }

    public void OnBtnClick_Chatting()
    {
        AbstractGlobalInstance< WindowOutGameManager >.Get().ShowWindowLobby( WindowID.POPUP_WINDOW_CHATTING );

    }
	
	public void OnBtnClick_Tutorial()
	{
		AbstractGlobalInstance< LobbyUI >.Get().RelatedWorldTour_ShowTutorial( WindowID.SWIPE_WINDOW_STORE, 0 );
	}


    public void SetUIDate()
    {
        SetUpComponent();
    }


    private void SetUpComponent()
    {
        
    }


    public void SetSelectSubCategory( GDE_ShopSubCategoryType _sub_category_type )
    {
        // SubWindow_Store is null until InitWindow has run, so earlier calls are dropped.
        if( null != SubWindow_Store )
        {
            SubWindow_Store.SetSelectSubCategory( _sub_category_type );
        }
    }


    private void AttachComponent()
    {
        // Holder
        Transform   _holder         = Helper_Linker.GetComponentInSwitchObject< Transform >( Linker, "Window_Frame" );

        // SubWindow - Store
        SubWindow_Store = UI_SubWindow_Store.CreateSubWindow( _holder );
        SubWindow_Store.OpenSubWindow();
    }

    private void OnChatMsg( string _msg )
    {
        // Each message replaces the previous text, and no history is kept.
        Helper_Linker.SetText( Linker, "Chat_Text", _msg );
    }
}
