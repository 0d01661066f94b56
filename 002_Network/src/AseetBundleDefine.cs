/*
 * Enums for asset bundle handling: combinable power-of-two state flags for a bundle, the kind of
 * load operation, and why a download failed.
 */
using UnityEngine;


[System.Flags]
public enum AssetBundleFlag : int
{
	None = 0x00,			// Nothing
	Downloading = 0x01,		// Now, Downloading
	Operation  = 0x02,		// Now, Working
	AskRetry = 0x04,		// Check Retry.
	FailBundleWrite = 0x08,
	AskRetry_CRC = 0x10,     // crc check
}

public enum AssetBundleOperationType
{
	AssetBundleLoadLevelSimulationOperation_InEditor,
	AssetBundleLoadLevelOperation,
	AssetBundleLoadAssetOperationSimulation,
	AssetBundleLoadAssetOperationFull
}

public enum FailDownload
{
	None = 0,
	WWWError,
	TimeOut,
	NotReachable,
	CRC,
}
