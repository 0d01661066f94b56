/// <summary>
/// Supported languages numbered from 0, with None at -1 and End one past the last.
/// </summary>
public enum Language
{
	None = -1,
	KOREAN = 0,
	ENGLISH,
	CHINESES_SIMPLIFIED,
	CHINESES_TRADEITIONAL,
	End,
}
