/*
 * Runs the startup patch sequence and the hooks around it. OnProcess yields on each step in turn:
 * app guard setup, cache setup, Android permissions, patch list, unused-bundle cleanup, config,
 * HSPMgr init, terms, login and product info, streaming bundle init, a download prompt, then the
 * bundle download. The overridden hooks send overall progress to PatchUI and show restart or retry
 * popups on errors. On completion the lobby task is made once LoadTaskMgr stops loading.
 * _onErrorRetryFunc carries the retry callback from OnErrAskRetry to the popup result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BundleDownloader : PatchProcessor
{
    /// <summary>
    /// Set only by OnErrAskRetry. Cleared after it is invoked and in OnComplete, so a stored
    /// callback runs at most once.
    /// </summary>
    Action<bool> _onErrorRetryFunc;

    protected override void OnComplete()
    {
        _onErrorRetryFunc = null;

        ServerConfig.curGameServerType = ServerIP.GetSelectedGameServer();

        //쿠폰 정보를 조회한다
        CouponMgr.Instance.GetCoupon();

        // Runs as a coroutine because the lobby task must wait until LoadTaskMgr is no longer
        // loading.
        StartCoroutine(GotoLobby());
    }

    IEnumerator GotoLobby()
    {
        // Polls once per frame. If IsLoading never clears, the progress box stays as it is and the
        // lobby task is never made.
        while( LoadTaskMgr.Instance.IsLoading )
        {
            yield return null;
        }

        AbstractGlobalInstance<PatchUI>.Get().SetVisibleProgressBox(false);

        LoadTaskMgr.Instance.MakeTask_InitLobby();
    }

    protected override void OnErrAskRestart(string _err_msg)
    {
        Debug.LogErrorFormat("Patch download error. {0}", _err_msg);
        string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_RESTART_GAME__PATCH_ERROR");

        // The popup has only an OK button, and OnMsgboxResult_Restart ignores its argument, so
        // this error path always ends in LoadTaskMgr.Restart.
        UICommon_Popup.Show(OnMsgboxResult_Restart, string.Empty, msg, 
                            EMessageButtonType.OK, 
                            string.Empty, string.Empty); 
    }

    protected override void OnErrAskRetry(Action<bool> _func, string _err_msg)
    {
        Debug.LogErrorFormat("Patch download error ask retry. {0}", _err_msg);

        string msg = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr("KEY_RETRY_PATCH_DOWNLOAD__NETWORK_ERROR");

        _onErrorRetryFunc = _func;

        // OK is labelled "Retry" and Cancel "Restart". OnMsgboxResult_Retry gets true only for OK.
        UICommon_Popup.Show(OnMsgboxResult_Retry, string.Empty, msg, 
                            EMessageButtonType.OK_Cancel, 
                            "Retry", "Restart"); 
    }

    protected override void OnNotifyDownloadBundleName(string bundlename)
    {
    }

    protected override void OnNotifyTotalProgress(int cur, int total)
    {
        AbstractGlobalInstance<PatchUI>.Get().SetPatchProgressMessage(cur, total);
    }

    protected override void OnNotifyDonwloadingBundleProgress(float progress, string bundlename)
    {
    }

    /// <summary>
    /// Each call makes a new "_BUNDLE_DOWNLOADER" object; PatchController calls it once, from
    /// CreateManagers.
    /// </summary>
    public static BundleDownloader CreateInstance()
    {
        GameObject go = new GameObject("_BUNDLE_DOWNLOADER");
        go.transform.position = Vector3.zero;
        var comp = go.AddComponent<BundleDownloader>();
        return comp;
    }

    void OnMsgboxResult_Restart(bool _is_ok)
    {
        LoadTaskMgr.Restart();
    }

    void OnMsgboxResult_Retry(bool _is_ok)
    {
        // Pressing OK with a callback stored calls it with true and then clears it. Cancel, or OK
        // when no callback is stored, restarts loading instead.
        if(_is_ok && _onErrorRetryFunc != null)
        {
            _onErrorRetryFunc(true);
            _onErrorRetryFunc = null;
        }
        else
        {
            LoadTaskMgr.Restart();
        }
    }

    protected override IEnumerator OnProcess()
    {
        PolAppGuard.Initialize();

        ServerIP.ShowAddress();
        // The cache limit is applied first, then the coroutine yields each frame until Unity
        // reports the cache ready.
        Caching.maximumAvailableDiskSpace =  BundleMgr.maxCacheDiskSpace;
        while(!Caching.ready)
            yield return null;


        // Each yield return waits for the previous step's coroutine to end, so the order below is
        // strict. For example, unused bundles are deleted only after the patch list has loaded.
        yield return AndroidPermissionMgr.Instance.IENumRequestPermission(EPermission.READ_PHONE_STATE);
        yield return AndroidPermissionMgr.Instance.IENumRequestPermission(EPermission.WRITE_EXTERNAL_STORAGE);

        yield return WWWDownloadMgr.Instance.Init_PatchList();
        yield return BundleStorageHandler.DeleteUnusedBundles();
        yield return WWWDownloadMgr.Instance.Init_Config();


        // The HSPMgr instance must exist before its Wait coroutines are yielded on.
        HSPMgr.CreateInstance();
        yield return HSPMgr.Instance.WaitForInitialize();
        yield return HSPMgr.Instance.WaitLoadServiceProperties();

        yield return HSPMgr.Instance.WaitAgreeTerms();

        TCAnalyticsMgr.CreateInstance();

        //로그인 한다
        yield return HSPMgr.Instance.WaitLogin();

        /// Push Notification Register
        HSPMgr.Instance.InitPushNotification();

        yield return HSPMgr.Instance.WaitProductInfo();

        ProductInfoMgr.Instance.ShowProductInfos();

        yield return StreamingBundle.Handler.Init();

        // ShowBundleDownload is the prompt callback. It forwards the accept/decline callback and
        // the download size to PatchUI's alarm popup.
        yield return WWWDownloadMgr.Instance.AskBundleDownloadMsgBox(ShowBundleDownload);

        yield return WWWDownloadMgr.Instance.DownloadBundles();

        //환경설정 저장된 옵션에 따라 init
        GameOption.IsBatterySaveMode = GameOption.IsBatterySaveMode;
    }

    void ShowBundleDownload(Action<bool> _func, float _down_size)
    {
        AbstractGlobalInstance<PatchUI>.Get().ShowPatchAlarm(_func, _down_size);
    }

}
