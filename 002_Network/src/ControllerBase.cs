using UnityEngine;

/// <summary>
/// Scene controller with the ControllerInstance life cycle, for controllers that need only the
/// init and start steps.
/// </summary>
public abstract class ControllerBase<T> : ControllerInstance<T> where T : MonoBehaviour
{
	protected override void InitController()
	{
		Debug.LogFormat("{0}::InitController()", typeof(T).Name);
	}

	protected override void StartController()
	{
	}

	protected override void UpdateController()
	{
	}

	protected override void DestroyContoller()
	{
	}
}
