using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The bundle cache: one file per bundle, named as in the patch list; a cached bundle counts only
/// while its CRC matches the list.
/// </summary>
public static class BundleMgr
{
	public const long maxCacheDiskSpace = 1024L * 1024L * 1024L;

	public static string CachePath
	{
		get { return Path.Combine(Application.persistentDataPath, "Bundles"); }
	}

	public static bool IsCached(WWWDownloadMgr.BundleInfo _bundle)
	{
		string path = Path.Combine(CachePath, _bundle.Name);
		return File.Exists(path) && Crc32(File.ReadAllBytes(path)) == _bundle.CRC;
	}

	public static void Write(string _name, byte[] _data)
	{
		Directory.CreateDirectory(CachePath);
		File.WriteAllBytes(Path.Combine(CachePath, _name), _data);
	}

	/// <summary>
	/// The CRC-32 that asset bundles are checked with (the zip polynomial).
	/// </summary>
	public static uint Crc32(byte[] _data)
	{
		uint crc = 0xFFFFFFFF;
		foreach (byte b in _data)
		{
			crc ^= b;
			for (int k = 0; k < 8; ++k)
				crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
		}
		return ~crc;
	}
}

public static class BundleStorageHandler
{
	/// <summary>
	/// Deletes the cached bundles the patch list no longer names; without a list nothing is deleted.
	/// </summary>
	public static IEnumerator DeleteUnusedBundles()
	{
		WWWDownloadMgr.PatchList list = WWWDownloadMgr.Instance.patchList;
		if (null == list || false == Directory.Exists(BundleMgr.CachePath))
			yield break;

		HashSet<string> names = new HashSet<string>();
		foreach (WWWDownloadMgr.BundleInfo bundle in list.Bundles)
			names.Add(bundle.Name);

		foreach (string path in Directory.GetFiles(BundleMgr.CachePath))
		{
			if (false == names.Contains(Path.GetFileName(path)))
			{
				Debug.LogFormat("BundleStorageHandler delete unused bundle '{0}'", Path.GetFileName(path));
				File.Delete(path);
			}
		}
	}
}

/// <summary>
/// Bundles that ship with the app (StreamingAssets beside the program): Init puts the ones the patch
/// list names into the cache, so they are not downloaded.
/// </summary>
public class StreamingBundle
{
	public static StreamingBundle Handler { get; } = new StreamingBundle();

	public static string StreamingPath
	{
		get { return Path.Combine(Application.dataPath, "StreamingAssets"); }
	}

	public IEnumerator Init()
	{
		WWWDownloadMgr.PatchList list = WWWDownloadMgr.Instance.patchList;
		if (null == list || false == Directory.Exists(StreamingPath))
			yield break;

		foreach (WWWDownloadMgr.BundleInfo bundle in list.Bundles)
		{
			string path = Path.Combine(StreamingPath, bundle.Name);
			if (false == BundleMgr.IsCached(bundle) && File.Exists(path))
			{
				byte[] data = File.ReadAllBytes(path);
				if (BundleMgr.Crc32(data) == bundle.CRC)
					BundleMgr.Write(bundle.Name, data);
			}
		}
	}
}
