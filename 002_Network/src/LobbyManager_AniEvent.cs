/*
 * Stores animation-event callbacks in registration order and calls them by position.
 * OnAnimEvent_Empty takes the position as its argument, while the four Int handlers are fixed to
 * slots 0 to 3 and pass the event's value on.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyManager_AniEvent : AbstractGlobalInstance<LobbyManager_AniEvent>
{
    List<CallbackEmpty> OnEventHandlers_Empty = new List<CallbackEmpty>();
    List<CallbackInt> OnEventHandlers_Int = new List<CallbackInt>();


    #region Event function
    public void SetEventHandler_Empty(params CallbackEmpty[] _args)
    {
        int count = _args.Length;
        // Appends rather than replaces, so positions count across every call: registering A and B
        // and then C in a later call gives C index 2.
        for( int i=0; i<count; i++ ) OnEventHandlers_Empty.Add( _args[i] );
    }

    public void OnAnimEvent_Empty( int index )
    {
        // A null entry is skipped, but an index past the list's end throws
        // ArgumentOutOfRangeException.
        if( null != OnEventHandlers_Empty[ index ] ) OnEventHandlers_Empty[ index ]();
    }

    
    public void SetEventHandler_Int(params CallbackInt[] _args)
    {
        int count = _args.Length;
        for( int i=0; i<count; i++ ) OnEventHandlers_Int.Add( _args[i] );
    }

    public void OnAnimEvent_Int_Zeroth( int value )
    {
        if (null != OnEventHandlers_Int[0])
            OnEventHandlers_Int[0](value);
    }

    public void OnAnimEvent_Int_First( int value )
    {
        if (null != OnEventHandlers_Int[1])
            OnEventHandlers_Int[1](value);
    }

    public void OnAnimEvent_Int_Second(int value)
    {
        if (null != OnEventHandlers_Int[2])
            OnEventHandlers_Int[2](value);
    }
    public void OnAnimEvent_Int_Third(int value)
    {
        if (null != OnEventHandlers_Int[3])
            OnEventHandlers_Int[3](value);
    }

    #endregion
}
