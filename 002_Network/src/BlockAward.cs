/// <summary>
/// The award square: its holder picks a concert hall for the award.
/// </summary>
public class BlockAward : BlockBase
{
}
