/// <summary>
/// The start square: passing it completes a world tour.
/// </summary>
public class BlockStartPos : BlockBase
{
}
