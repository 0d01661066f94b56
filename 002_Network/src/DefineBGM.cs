/// <summary>
/// Name strings for the lobby and in-game background music tracks.
/// </summary>
public static class DefineBGM
{
    public const string Lobby = "title";
    public const string InGame = "ingame";
}
