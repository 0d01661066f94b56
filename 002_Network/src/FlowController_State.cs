/*
 * Runs a state machine of named states, each registered with optional enter, update and exit
 * callbacks. An owner calls UpdateState each frame, and the first registered state is entered on
 * the first call. ChangeState only records a pending name. The switch, with its exit and enter
 * callbacks, happens at the start of the next UpdateState, before the new state's update runs.
 * Time in the current state builds up per update and resets on each switch.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowController_State
{
    protected _State CurrentState = null;
    protected float CurrentStateDoingTime = 0.0f;
    protected string InitStateName;
    protected string NextStateName;
    protected Dictionary<string, _State> AllState = new Dictionary<string, _State>();

    public void UpdateState()
    {
        if (CurrentState == null)
        {
            InitState();
        }

        CheckeAndChangeStateInternal();

        if (CurrentState.OnUpdate != null)
        {
            CurrentState.OnUpdate.Invoke();
        }

        CurrentStateDoingTime += Time.deltaTime;
    }

    public void ChangeState(string StateName)
    {
        NextStateName = StateName;
        // An unknown name is only logged. It stays pending, and the next UpdateState fails on the
        // dictionary lookup.
        if (!AllState.ContainsKey(NextStateName))
        {
            common.log.error("not found next state name ,{0}", NextStateName);
        }
    }

    public void ResetStateNow()
    {
        // Enters the initial state at once and calls its OnEnter but not the current state's
        // OnExit. Elapsed time and any pending change stay as they were.
        InitState();
    }


    public void AddState(string StateName,
                    CallbackEmpty OnEnter = null, CallbackEmpty OnUpdate = null, CallbackEmpty OnExit = null)
    {
        if (AllState.ContainsKey(StateName))
        {
            common.log.error("FlowController_State.AddState() : StateName is Already in");
            return;
        }

        _State state = new _State();
        state.Name = StateName;
        state.OnEnter = OnEnter;
        state.OnUpdate = OnUpdate;
        state.OnExit = OnExit;

        AllState.Add(StateName, state);

        // The first registered state becomes the one entered on the first UpdateState.
        if (AllState.Count == 1)
        {
            InitStateName = StateName;
        }
    }

    public bool CheckState(string statename)
    {
        if (CurrentState != null)
        {
            return (CurrentState.Name == statename);
        }

        return false;
    }

    public float GetCurrentStateDoingTime()
    {
        return CurrentStateDoingTime;
    }


    void InitState()
    {
        CurrentState = AllState[InitStateName];
        if (CurrentState.OnEnter != null)
        {
            CurrentState.OnEnter.Invoke();
        }
    }

    void CheckeAndChangeStateInternal()
    {
        if (string.IsNullOrEmpty(NextStateName))
        {
            return;
        }


        if (CurrentState != null && CurrentState.OnExit != null)
        {
            CurrentState.OnExit.Invoke();
        }


        CurrentState = AllState[NextStateName];
        CurrentStateDoingTime = 0f;
        // This is cleared before OnEnter runs, so a ChangeState call inside OnEnter stays pending
        // until the next update.
        NextStateName = string.Empty;
        if (CurrentState.OnEnter != null)
        {
            CurrentState.OnEnter.Invoke();
        }
    }


    protected class _State
    {
        public string Name;
        public CallbackEmpty OnEnter;
        public CallbackEmpty OnUpdate;
        public CallbackEmpty OnExit;
    }
}
