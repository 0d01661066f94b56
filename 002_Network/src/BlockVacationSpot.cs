/// <summary>
/// A resort square: built whole at its base price, no grades.
/// </summary>
public class BlockVacationSpot : BlockBase
{
}
