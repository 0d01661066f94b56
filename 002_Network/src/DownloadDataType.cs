using UnityEngine;

/// <summary>
/// File is 0 and Bundle is 1.
/// </summary>
public enum DownloadDataType : int
{
	File = 0,
	Bundle,			//Asset Bundle
}
