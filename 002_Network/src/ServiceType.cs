/// <summary>
/// Service modes; None is zero and the default, SoftRelease is one.
/// </summary>
public enum ServiceType
{
	None,
	SoftRelease
}
