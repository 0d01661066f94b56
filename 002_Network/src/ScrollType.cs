/// <summary>
/// Scroll directions; Vertical is zero and therefore the default, Horizontal is one.
/// </summary>
public enum ScrollType
{
	Vertical,
	Horizontal
}
