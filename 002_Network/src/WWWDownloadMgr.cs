using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Downloads what the patch needs from the CDN: the patch list of this version (the newest game
/// version and the bundles), the server list, and the bundles not yet in the cache. A failed
/// download is asked about through the running PatchProcessor; giving up stops the patch and asks
/// for a restart.
/// </summary>
public class WWWDownloadMgr
{
	public class BundleInfo
	{
		public string Name;
		public uint CRC;
		public long Size;
	}

	public class PatchList
	{
		public string Version;
		public List<BundleInfo> Bundles = new List<BundleInfo>();
	}

	private const string PATCH_LIST_NAME = "PatchList.json";
	private const string SERVER_LIST_NAME = "ServerConfig.json";

	public static WWWDownloadMgr Instance { get; } = new WWWDownloadMgr();

	public PatchList patchList { get; private set; }

	public IEnumerator Init_PatchList()
	{
		string text = null;
		yield return Download(ReleaseInfo.curVersionDownloadURL + PATCH_LIST_NAME, null, _data => text = Encoding.UTF8.GetString(_data));
		if (null == text)
			yield break;

		PatchIssue issue = ReadPatchList(text);
		if (PatchIssue.None != issue)
			GiveUp(string.Format("patch list issue '{0}'", issue));
	}

	/// <summary>
	/// The server list is shared by every version of this release, so it sits above the versions.
	/// </summary>
	public IEnumerator Init_Config()
	{
		string text = null;
		yield return Download(ReleaseInfo.cdnBaseUrl + ReleaseInfo.releaseFolderName + "/" + SERVER_LIST_NAME, null, _data => text = Encoding.UTF8.GetString(_data));
		if (null != text && false == ServerConfig.Load(text))
			GiveUp(string.Format("server list issue '{0}'", PatchIssue.InvaidData));
	}

	/// <summary>
	/// Asks only when there is something to download, with its size in MB; a refusal stops the patch.
	/// </summary>
	public IEnumerator AskBundleDownloadMsgBox(Action<Action<bool>, float> _ask)
	{
		long size = 0;
		foreach (BundleInfo bundle in PendingBundles())
			size += bundle.Size;
		if (0 == size)
			yield break;

		bool? answer = null;
		_ask(_ok => answer = _ok, size / (1024f * 1024f));
		while (null == answer)
			yield return null;

		if (false == answer.Value)
			GiveUp("bundle download refused");
	}

	public IEnumerator DownloadBundles()
	{
		List<BundleInfo> pending = PendingBundles();
		for (int i = 0; i < pending.Count; ++i)
		{
			BundleInfo bundle = pending[i];
			ReportTo(_p => _p.NotifyTotalProgress(i, pending.Count));
			ReportTo(_p => _p.NotifyBundleName(bundle.Name));

			byte[] data = null;
			yield return Download(ReleaseInfo.curVersionDownloadURL + bundle.Name, bundle, _data => data = _data);
			if (null == data)
				yield break;

			BundleMgr.Write(bundle.Name, data);
		}

		if (0 < pending.Count)
			ReportTo(_p => _p.NotifyTotalProgress(pending.Count, pending.Count));
	}

	/// <summary>
	/// The bundles of the patch list that the cache lacks or holds damaged.
	/// </summary>
	public List<BundleInfo> PendingBundles()
	{
		List<BundleInfo> pending = new List<BundleInfo>();
		if (null != patchList)
		{
			foreach (BundleInfo bundle in patchList.Bundles)
			{
				if (false == BundleMgr.IsCached(bundle))
					pending.Add(bundle);
			}
		}
		return pending;
	}

	/// <summary>
	/// A list newer than this game's version means the game itself must be updated.
	/// </summary>
	private PatchIssue ReadPatchList(string _text)
	{
		try
		{
			PatchList list = JsonConvert.DeserializeObject<PatchList>(_text);
			if (null == list || null == list.Bundles)
				return PatchIssue.InvaidData;

			if (new Version(list.Version) > new Version(AppInfo.RunTime.curGameVersion))
				return PatchIssue.GameVersion;

			patchList = list;
			Debug.LogFormat("WWWDownloadMgr patch list version = '{0}' bundles = '{1}'", list.Version, list.Bundles.Count);
			return PatchIssue.None;
		}
		catch (Exception e)
		{
			Debug.LogErrorFormat("WWWDownloadMgr invalid patch list. {0}", e.Message);
			return PatchIssue.InvaidData;
		}
	}

	/// <summary>
	/// Calls _done with the data once it has arrived whole. A bundle (given with its CRC) that
	/// arrives damaged is fetched once more before anyone is asked. Giving up ends without _done.
	/// </summary>
	private IEnumerator Download(string _url, BundleInfo _bundle, Action<byte[]> _done)
	{
		bool crcRetried = false;
		while (true)
		{
			FailDownload fail = FailDownload.None;
			string error = string.Empty;

			if (NetworkReachability.NotReachable == Application.internetReachability)
			{
				fail = FailDownload.NotReachable;
			}
			else
			{
				WWW www = new WWW(_url);
				while (false == www.isDone)
				{
					if (null != _bundle)
						ReportTo(_p => _p.NotifyBundleProgress(www.progress, _bundle.Name));
					yield return null;
				}

				if (null != www.error)
				{
					fail = FailDownload.WWWError;
					error = www.error;
				}
				else if (null != _bundle && BundleMgr.Crc32(www.bytes) != _bundle.CRC)
				{
					fail = FailDownload.CRC;
				}
				else
				{
					_done(www.bytes);
					yield break;
				}
			}

			if (FailDownload.CRC == fail && false == crcRetried)
			{
				crcRetried = true;
				continue;
			}

			string err = string.Format("download failed '{0}' url = '{1}' {2}", fail, _url, error);
			Debug.LogErrorFormat("WWWDownloadMgr {0}", err);

			bool? retry = null;
			ReportTo(_p => _p.AskRetry(_ok => retry = _ok, err));
			while (null == retry && null != PatchProcessor.Current)
				yield return null;

			if (true != retry)
			{
				GiveUp(err);
				yield break;
			}
		}
	}

	/// <summary>
	/// Stopping the processor's coroutines ends its OnProcess, so OnComplete is not reached.
	/// </summary>
	private void GiveUp(string _err)
	{
		Debug.LogErrorFormat("WWWDownloadMgr patch stopped. {0}", _err);
		ReportTo(_p =>
		{
			_p.AskRestart(_err);
			_p.StopAllCoroutines();
		});
	}

	private static void ReportTo(Action<PatchProcessor> _report)
	{
		if (null != PatchProcessor.Current)
			_report(PatchProcessor.Current);
	}
}
