/*
 * Swipe-page window with two tabs, character and dice, each shown by its own sub-window. The
 * sub-windows are built asynchronously after Awake under the Window_Frame holder, and their fields
 * stay null until that finishes. Toggle clicks are routed through TryListUpdate, which checks for
 * null, while the server-data and label methods use the sub-windows directly. A tab switch
 * recolors the two labels and opens one sub-window while closing the other.
 */
using RenneRa.Window;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Character & Dice Tan window
/// </summary>
public class UI_Window_Swipe_Character : WindowOutGame
{
    /// <summary>
    /// Declaration order matches the toggle indexes: 0 is Character and 1 is Dice, because
    /// OnClickToggle casts the index directly.
    /// </summary>
    private enum ToggleType
    {
        Character,
        Dice,
    }

    private ToggleType CurrentToggleType;

    [SerializeField] private UIComponent_ToggleGroup    ToggleGroup;

    [SerializeField]
    private Text CharacterLabel;

    [SerializeField]
    private Text DiceLabel;

    protected UILinker                          Linker;
    protected UI_SubWindow_SelectCharacter      SubWindow_SelectCharacter;
    protected UI_SubWindow_SelectDice           SubWindow_SelectDice;


    public UI_Window_Swipe_Character() : base( WindowID.SWIPE_WINDOW_CHARACTER, true )
    {
    }


    protected override void InitWindow()
    {
        if( null != ToggleGroup )
        {
            // Without a toggle group, tab clicks never reach OnClickToggle, and only the public
            // button methods can switch tabs.
            ToggleGroup.eventClickToggle    = OnClickToggle;
        }

        Linker                          = GetComponent< UILinker >();
        Linker.LinkAllComponent();

        base.InitWindow();
    }


    public override IEnumerator Initialize_AfterAwake_Async()
    {
        // Component
        yield return AttachComponent();
    }


    public override void ReceiveServerData()
    {
		SubWindow_SelectCharacter.ReceiveServerData();
		SubWindow_SelectDice.ReceiveServerData();
    }

    public override void RefreshStatusValue()
    {
		// Resets to the character tab only while this window is the lobby's current page, so
		// refreshing an off-screen page leaves its tab alone.
		if( AbstractGlobalInstance< LobbyUI >.Get()._Controller.CurrentPageWindowID == WndID
		&& null != ToggleGroup
		 )
		{
			// Default
			SubWindow_SelectCharacter.OpenSubWindow();
			ToggleGroup.SetToggleOn( 0 );
		}
    }

    public override void SwipeWindowActivation( bool isActive )
    {
        // The frame is toggled only when its state differs from the request.
        if( Helper_Linker.ActiveInHierarchy( Linker, "Window_Frame" ) != isActive )
        {
            Helper_Linker.SetActiveLinkedGO( Linker, "Window_Frame", isActive );
        }
    }


    public void ActiveNotClickable( bool isActive )
    {
        Helper_Linker.SetActiveLinkedGO( Linker, "NotClickable_ToggleButton", isActive );
    }


    private void OnClickToggle( int index, Toggle toggle )
    {
        // Acts only when the group confirms the toggle matches that index, and the index then
        // picks the tab.
        if( ToggleGroup.IsSameToggle( index, toggle ) )
        {
            CurrentToggleType    = ( ToggleType )index;

            TryListUpdate();
        }
    }


    private void TryListUpdate( int index = -1 )
    {
        switch( CurrentToggleType )
        {
            case ToggleType.Character:
            {
                if( null != SubWindow_SelectCharacter )
                {
                    OnTanBtnClick_Character();
                }
            }
            break;


            case ToggleType.Dice:
            {
                if( null != SubWindow_SelectDice )
                {
                    OnTanBtnClick_Dice();
                }
            }
            break;
        }
    }


    public void OnTanBtnClick_Character()
    {
        // The selected tab label becomes white (FFFFFF) and the other takes 565353;
        // OnTanBtnClick_Dice mirrors this.
        CharacterLabel.color = UIUtility.HexToColor( "FFFFFF" );
        DiceLabel.color = UIUtility.HexToColor( "565353" );

        SubWindow_SelectCharacter.OpenSubWindow();
        SubWindow_SelectDice.CloseSubWindow();
    }


    public void OnTanBtnClick_Dice()
    {
        CharacterLabel.color = UIUtility.HexToColor( "565353" );
        DiceLabel.color = UIUtility.HexToColor( "FFFFFF" );
        
        SubWindow_SelectCharacter.CloseSubWindow();
        SubWindow_SelectDice.OpenSubWindow();
    }


    public void OnBtnClick_Chatting()
    {
        AbstractGlobalInstance< WindowOutGameManager >.Get().ShowWindowLobby( WindowID.POPUP_WINDOW_CHATTING );
    }
	
	public void OnBtnClick_Tutorial()
	{
		AbstractGlobalInstance< LobbyUI >.Get().RelatedWorldTour_ShowTutorial( WindowID.SWIPE_WINDOW_CHARACTER, 0 );
	}

    private IEnumerator AttachComponent()
    {
        // Holder
        Transform _holder       = Helper_Linker.GetComponentInSwitchObject< Transform >( Linker, "Window_Frame" );

        // SubWindow - SelectCharacter
        yield return UI_SubWindow_SelectCharacter.CreateSubWindow( _holder, ( UI_SubWindow_SelectCharacter w ) => {
            SubWindow_SelectCharacter   = w;
        } );

        // SubWindow - SelectDice
        yield return UI_SubWindow_SelectDice.CreateSubWindow( _holder, ( UI_SubWindow_SelectDice w ) => {
            SubWindow_SelectDice    = w;
        } );
    }
}
