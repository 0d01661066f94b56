/// <summary>
/// Enum-keyed form of the state machine: each state is kept under its enum name.
/// </summary>
public class FlowController_State<T> : FlowController_State where T : struct
{
	public void ChangeState(T StateID)
	{
		ChangeState(StateID.ToString());
	}

	public void AddState(T StateID,
					CallbackEmpty OnEnter = null, CallbackEmpty OnUpdate = null, CallbackEmpty OnExit = null)
	{
		AddState(StateID.ToString(), OnEnter, OnUpdate, OnExit);
	}

	public bool CheckState(T StateID)
	{
		return CheckState(StateID.ToString());
	}
}
