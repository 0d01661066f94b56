/// <summary>
/// Compile-time switch, set to true, exposed as the constant useAppGuard.
/// </summary>
public static class DefAppGuard
{
    public const bool useAppGuard = true;
}
