/*
 * Starts a patch run as soon as the scene starts and shows its progress in optional UI texts, each
 * of which is skipped when unassigned. When patching completes, it loads the next scene in build
 * order asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatchProcessor_Sample : PatchProcessor
{
	public Text txtCurJob;
	public Text txtTotalProgress;
	public Text txtCurProgress;
	public Image imgLoadTest;

	void Start()
	{
		StartPatch();
	}

	protected override void OnComplete()
	{
		// On the last scene, for example index 4 of 5, nLel equals levelCount and nothing loads.
		int nLel = Application.loadedLevel + 1;
		if(nLel >= 0 && nLel < Application.levelCount)
		{
			Application.LoadLevelAsync(nLel);
		}
	}

	protected override void OnNotifyDownloadBundleName(string _desc)
	{
		if(null != txtCurJob)
		{
			txtCurJob.text = _desc;
		}
	}
	protected override void OnNotifyTotalProgress(int _cur, int _total)
	{
		if(null != txtTotalProgress)
		{
			txtTotalProgress.text = string.Format("total: {0} / {1}", _cur, _total);
		}
	}
	protected override void OnNotifyDonwloadingBundleProgress(float _progress, string _msg)
	{
		if(null != txtCurProgress)
		{
			// The format "0.##" shows up to two decimals, so 0.5 prints as "0.5" and 0.123 as
			// "0.12".
			txtCurProgress.text = string.Format("current: {0}", _progress.ToString("0.##"));
		}
	}
}
