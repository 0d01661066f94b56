/// <summary>
/// Parsing that falls back to a default instead of throwing.
/// </summary>
public static class ExtendUtility
{
	public static int ParseInt(string _text, int _default)
	{
		int value;
		return int.TryParse(_text, out value) ? value : _default;
	}
}
