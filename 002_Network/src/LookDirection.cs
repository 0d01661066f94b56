/// <summary>
/// The way a lobby character faces.
/// </summary>
public enum LookDirection
{
	None,
	Left,
	Right,
}
