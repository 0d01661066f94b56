/// <summary>
/// The global TV station: its holder's concert halls charge more while it airs.
/// </summary>
public class BlockGlobalTVStation : BlockBase
{
}
