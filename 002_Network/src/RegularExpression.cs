using System.Text.RegularExpressions;

/// <summary>
/// The client's own check of what a player types, before anything is sent: a nickname is 2 to 8
/// Hangul syllables, Latin letters or digits (the server's length rule), with no spaces or signs.
/// </summary>
public static class RegularExpression
{
	private static readonly Regex NickName = new Regex("^[\uAC00-\uD7A3a-zA-Z0-9]{2,8}$");

	public static bool CheckNickName(string _nick_name)
	{
		return null != _nick_name && NickName.IsMatch(_nick_name);
	}
}
