/// <summary>
/// Patch problem codes with explicit values: None 0, GameVersion 1, InvaidData 100.
/// </summary>
public enum PatchIssue
{
	None = 0,
	GameVersion = 1,
	InvaidData = 100
}
