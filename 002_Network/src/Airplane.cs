/*
 * Drives a passenger plane prefab through a named-state flow. Ready plays the start animation and
 * start sound, and it falls into Idle once that clip ends. Idle loops. Fly() moves the plane to
 * Flying, which plays the end animation and end sound. Once that clip stops, the plane enters
 * Complete and reports its PlaneID through the stored callback. Update ticks the flow controller
 * every frame, so the per-state checks run only while the component is active. Create instantiates
 * the prefab under a parent, and callers then register the completion handler.
 */
using UnityEngine;


public class Airplane : MonoBehaviour
{
    protected Animation _Anim               = null;
    protected CallbackInt _OnComplete      = null;
    public    int  PlaneID                  { get; protected set; }
    FlowController_State FlowControl        = new FlowController_State();


    private void Awake()
    {
        _Anim = GetComponent<Animation>();

        // States are registered in Awake so they exist before the first ChangeState, whether it
        // comes from Update or from the public methods.
        MakeFlowControl();
    }


    private void Update()
    {
        FlowControl.UpdateState();
    }


    /// <summary>
    /// The ID is stored with the handler so StateComplete_OnEnter can tell the receiver which plane
    /// finished.
    /// </summary>
    public void SetHandler_OnComplete(int PlaneID, CallbackInt OnComplete )
    {
        this.PlaneID    = PlaneID;
        _OnComplete     = OnComplete;
    }

    public void ForceChangeStateIdle()
    {
        // Skips the Ready start animation and jumps straight to the looping idle clip.
        FlowControl.ChangeState( "Idle" );
    }

    public void Fly()
    {
        FlowControl.ChangeState( "Flying" );
    }


    private void MakeFlowControl()
    {
        FlowControl.AddState( "Ready",      StateReady_OnEnter,     StateReady_OnUpdate,        null );
        FlowControl.AddState( "Idle",       StateIdle_OnEnter,      null,                       null );
        FlowControl.AddState( "Flying",     StateFlying_OnEnter,    StateFlying_OnUpdate,       null );
        FlowControl.AddState( "Complete",   StateComplete_OnEnter,  null,                       null );
    }



    #region FlowController Callback Func

    private void StateReady_OnEnter()
    {
        AnimationUtil.PlayAnimation(    _Anim,
                                        "PassengerPlane_Start",
                                        WrapMode.Once,
                                        1.0f );

        PlaySound_Map.Play( PlaySound_Map.MapSoundType.AIRPORT_START, false);
    }

    private void StateReady_OnUpdate()
    {
        // This check is polled every frame, and once the one-shot start clip is no longer playing
        // the plane settles into Idle.
        if( AnimationUtil.IsPlayingAnimation( _Anim, "PassengerPlane_Start" ) == false )
            FlowControl.ChangeState( "Idle" );
    }


    private void StateIdle_OnEnter()
    {
        AnimationUtil.PlayAnimation(    _Anim,
                                        "PassengerPlane_Loop",
                                        WrapMode.Loop,
                                        1.0f );
    }

    private void StateFlying_OnEnter()
    {
        AnimationUtil.PlayAnimation(    _Anim,
                                        "PassengerPlane_End",
                                        WrapMode.Once,
                                        1.0f );

        PlaySound_Map.Play( PlaySound_Map.MapSoundType.AIRPORT_END, false);
    }

    private void StateFlying_OnUpdate()
    {
        if( AnimationUtil.IsPlayingAnimation( _Anim, "PassengerPlane_End" ) == false )
            FlowControl.ChangeState( "Complete" );
    }

    private void StateComplete_OnEnter()
    {
        // If no handler is registered, completion passes silently.
        if( _OnComplete != null )
            _OnComplete.Invoke( PlaneID );
    }

    #endregion



    public static Airplane Create( Transform parent )
    {
        string                  _Path       = "PassengerPlane";
        GameObject              _Resource   = Singleton.Data.SingletonData< ResourceMgr >.Instance.Load< GameObject >( ResourceMgr.ResType.MAP_OBJ_BLOCK_ATTACH_OBJECT_PREFAB, _Path );
        GameObject              Object      = GameObject.Instantiate( _Resource ) as GameObject;
        Airplane                TargetScript= Object.GetComponent< Airplane >();

        // Passing false keeps the prefab's local position, rotation and scale relative to the new
        // parent instead of preserving its world pose.
        Object.transform.SetParent( parent, false );

        return TargetScript;
    }
}
