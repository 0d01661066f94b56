/*
 * Base class for one step of a loading sequence that runs as a Unity coroutine. A subclass does
 * its work in OnProcess, reports progress through the helpers here, and must call OnTaskDone to
 * set isDone. Description text is forwarded to the shared LoadTaskMgr instance.
 */
using System.Collections;
using UnityEngine;
using Singleton.Component;

public abstract class LoadTask
{
    protected float _progress   = 0f;
    private bool    _isDone     = false;

    public LoadTaskType taskType { get; private set; }

    protected LoadTask(LoadTaskType _task_type)
    {
        taskType    = _task_type;
    }

    public abstract IEnumerator OnProcess();
    public abstract void Destory();

    public float progress                   { get { return _progress; } }
    public bool isDone                      { get { return _isDone; } }

    protected void OnTaskDone()
    {
        _progress   = 1f;
        _isDone     = true;
    }

    /// <summary>
    /// Only the upper bound is clamped: values above 1 become 1, and negative values are kept as
    /// given.
    /// </summary>
    public void SetProgress(float _value)
    {
        _progress   = _value;

        if (_progress > 1f)
            _progress = 1f;
    }

    /// <summary>
    /// Adds interval once per frame until progress reaches yieldProgress. Starting from 0 with the
    /// default 0.1 and a target of 1, this takes about ten frames.
    /// </summary>
    protected IEnumerator WaitProgress(float yieldProgress, float interval = 0.1f)
    {
        while(_progress < yieldProgress)
        {
            SetProgress(_progress + interval);
            yield return null;
        }
    }

    protected void IncreaseProgress(float _max_progress, float interval = 0.01f)
    {
        _progress += interval;
        if (_progress > _max_progress)
        {
            _progress = _max_progress;
        }

        SetProgress(_progress);
    }

    protected IEnumerator IEnumIncreaseProgress(float _max_progress, float _interval = 0.01f)
    {
        IncreaseProgress(_max_progress, _interval);
        yield return null;
    }

    protected void SetDescription(string _desc)
    {
        SingletonComponent<LoadTaskMgr>.Instance.SetDescription(_desc);
    }

    protected void SetDescription_Locale(string _key, params string[] _arg)
    {
        SingletonComponent<LoadTaskMgr>.Instance.SetDescription_Locale(_key, _arg);
    }
}
