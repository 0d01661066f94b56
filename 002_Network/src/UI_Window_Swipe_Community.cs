/*
 * Community swipe page. InitWindow links the UI components, and SwipeWindowActivation shows or
 * hides the Window_Frame object only when its current state differs from the one requested.
 */
using RenneRa.Window;


/// <summary>
/// Community Window
/// </summary>
public class UI_Window_Swipe_Community : WindowOutGame
{
    protected UILinker Linker;

    public UI_Window_Swipe_Community() : base( WindowID.SWIPE_WINDOW_COMMUNITY, true )
    {
    }


    protected override void InitWindow()
    {
        Linker                          = GetComponent< UILinker >();
        // Linking must happen before SwipeWindowActivation, which looks up Window_Frame through
        // this linker.
        Linker.LinkAllComponent();
    }


    public override void SwipeWindowActivation( bool isActive )
    {
        if( Helper_Linker.ActiveInHierarchy( Linker, "Window_Frame" ) != isActive )
        {
            Helper_Linker.SetActiveLinkedGO( Linker, "Window_Frame", isActive );
        }
    }


    public void SetWindowDate()
    {
        SetUpComponent();
    }


    private void SetUpComponent()
    {
        
    }
}
