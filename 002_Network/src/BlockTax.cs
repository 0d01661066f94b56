/// <summary>
/// The tax office: landing here pays into the tax bank.
/// </summary>
public class BlockTax : BlockBase
{
}
