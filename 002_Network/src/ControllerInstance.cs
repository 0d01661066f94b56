/*
 * A MonoBehaviour base class that forwards Unity's Awake, Start, Update and OnDestroy to abstract
 * hooks in subclasses. It keeps the most recently awakened object in one static slot, shared by
 * every subclass including the generic form. Awake overwrites the slot before InitController runs,
 * and OnDestroy runs the teardown hook before clearing the slot.
 */
using UnityEngine;

public abstract class ControllerInstance : MonoBehaviour 
{
    /// <summary>
    /// One slot for the whole hierarchy, so a second awakened controller of any subclass replaces
    /// the first.
    /// </summary>
    static ControllerInstance _instance;

    void Awake()
    {
        _instance = this;
        InitController();
    }

    void OnDestroy()
    {
        DestroyContoller();
        // Clear the slot only if no different instance has taken it over.
        if (_instance == this)
            _instance = null;
    }

    void Start()
    {
        StartController();
    }

    void Update()
    {
        UpdateController();
    }

    protected abstract void InitController();
    protected abstract void DestroyContoller();
    protected abstract void StartController();
    protected abstract void UpdateController();

    public static bool IsValidInstance()
	{
		// This is UnityEngine.Object's equality operator, so a destroyed object still held here
		// also counts as null.
		return null != _instance;
    }

    public static ControllerInstance baseInstance
    {
        get { return _instance; }
    }

    public void tFunc()
    {
    }
}

public abstract class ControllerInstance<T> : ControllerInstance where T : MonoBehaviour
{
    
}
