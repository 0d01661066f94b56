/*
 * Calls a handler every PeriodicTime seconds. It counts down only while an owner calls Update each
 * frame after Start, and Pause stops the countdown.
 */
using UnityEngine;

public class FlowController_Periodic
{
    public float PeriodicTime { get; protected set; }

    protected CallbackEmpty Handler;

    float _RemainTime;
    bool _IsStarted;
    bool _IsPaused;

    public FlowController_Periodic(float PeriodicTime, CallbackEmpty OnTimeEvent)
    {
        this.PeriodicTime = PeriodicTime;
        Handler = OnTimeEvent;
    }

    public void Start()
    {
        _IsStarted = true;
        _RemainTime = PeriodicTime;
    }

    public void Pause()
    {
        _IsPaused = true;
    }

    /// <summary>
    /// Unpauses with zero time left, so the next Update fires the handler at once and then waits
    /// the full period again.
    /// </summary>
    public void Restart()
    {
        _RemainTime = 0f;
        _IsPaused = false;
    }

    public void Update()
    {
        if (_IsStarted && _IsPaused == false)
        {
            _RemainTime -= Time.deltaTime;

            if (_RemainTime <= 0f)
            {
                // Any overshoot is dropped. With a period of 1 and frames of 0.3, it fires after
                // 1.2 seconds, then 1.2 seconds later.
                _RemainTime = PeriodicTime;
                Handler.Invoke();
            }
        }
    }
}
