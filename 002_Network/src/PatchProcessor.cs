using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the patch steps of OnProcess as a coroutine and calls OnComplete when they are done. The
/// download manager reports its progress and asks about its errors through the processor that is
/// running.
/// </summary>
public abstract class PatchProcessor : MonoBehaviour
{
	public static PatchProcessor Current { get; private set; }

	public void StartPatch()
	{
		Current = this;
		StartCoroutine(IEnumPatch());
	}

	private IEnumerator IEnumPatch()
	{
		yield return OnProcess();
		OnComplete();
	}

	/// <summary>
	/// The plain patch: the lists first, since the bundles to fetch are read from the patch list.
	/// </summary>
	protected virtual IEnumerator OnProcess()
	{
		yield return WWWDownloadMgr.Instance.Init_PatchList();
		yield return WWWDownloadMgr.Instance.Init_Config();
		yield return WWWDownloadMgr.Instance.DownloadBundles();
	}

	protected virtual void OnComplete()
	{
	}

	protected virtual void OnErrAskRestart(string _err_msg)
	{
		Debug.LogErrorFormat("Patch error, restart needed. {0}", _err_msg);
	}

	/// <summary>
	/// Answering true tries the failed step again; with no one to ask, the step is given up.
	/// </summary>
	protected virtual void OnErrAskRetry(Action<bool> _func, string _err_msg)
	{
		Debug.LogErrorFormat("Patch error. {0}", _err_msg);
		_func(false);
	}

	protected virtual void OnNotifyDownloadBundleName(string _bundlename)
	{
	}

	protected virtual void OnNotifyTotalProgress(int _cur, int _total)
	{
	}

	protected virtual void OnNotifyDonwloadingBundleProgress(float _progress, string _bundlename)
	{
	}

	#region Reports of the download manager
	public void AskRestart(string _err_msg)
	{
		OnErrAskRestart(_err_msg);
	}

	public void AskRetry(Action<bool> _func, string _err_msg)
	{
		OnErrAskRetry(_func, _err_msg);
	}

	public void NotifyBundleName(string _bundlename)
	{
		OnNotifyDownloadBundleName(_bundlename);
	}

	public void NotifyBundleProgress(float _progress, string _bundlename)
	{
		OnNotifyDonwloadingBundleProgress(_progress, _bundlename);
	}

	public void NotifyTotalProgress(int _cur, int _total)
	{
		OnNotifyTotalProgress(_cur, _total);
	}
	#endregion
}
