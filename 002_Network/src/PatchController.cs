/*
 * Builds the patch scene. InitController keeps the screen awake, initializes localization and
 * NConnector, adjusts resolution, then creates the event system, PatchUI and BundleDownloader.
 * StartController sets up the patch UI and starts the patch. OnPause and OnFocus share paused_time
 * so the load restarts when the app returns after more than 30 minutes away.
 */
using System;
using UnityEngine;

public class PatchController : ControllerBase<PatchController>
{
    /// <summary>
    /// Assigned in CreateManagers during InitController. StartController dereferences it, so it
    /// relies on InitController having run.
    /// </summary>
    protected BundleDownloader Downloader;

    /// <summary>
    /// DateTime.MinValue means no pause has been recorded yet, so OnFocus skips the check.
    /// </summary>
    DateTime paused_time = DateTime.MinValue;

    protected override void InitController()
    {

        //항상 모바일을 켜두도록 한다.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //Localization Load zz
        Singleton.Data.SingletonData<Localization>.Instance.Initialize();

        NConnector.Initialize();

        InitResolution();

        base.InitController();
        CreateManagers(); //매니저 s생성
    }

    protected override void StartController()
    {
        AbstractGlobalInstance<PatchUI>.Get().InitializePatchUI();
        Downloader.StartPatch();
    }

    public static bool OnFocus(bool focus)
    {
        PatchController ctrl = AbstractGlobalInstance<PatchController>.Get();
        if( ctrl != null && ctrl.paused_time != DateTime.MinValue )
        {
            double total_sec = (DateTime.UtcNow - ctrl.paused_time).TotalSeconds;
            // The limit is 30*60 = 1800 seconds. A 31-minute gap gives 1860 > 1800, so paused_time
            // is reset, loading restarts and true is returned. Shorter gaps return false and keep
            // paused_time.
            if( total_sec > 30*60 )
            {
                ctrl.paused_time = DateTime.MinValue;
                LoadTaskMgr.Restart();

                return true;
            }
        }

        return false;
    }

    public static void OnPause(bool pause)
    {
        PatchController ctrl = AbstractGlobalInstance<PatchController>.Get();
        if( ctrl != null )
            ctrl.paused_time = DateTime.UtcNow;
    }

    private void CreateManagers()
    {
        //이벤트 시스템
        UTILS.CheckEventSystem();
        PatchUI.CreateInstance();

        //bundledownloader
        Downloader = BundleDownloader.CreateInstance();
    }

    /// <summary>
    /// Only 2560x1440 and 1920x1080 become 1280x720, and 2560x1600 becomes 1280x800; other sizes
    /// are left alone. The log strings print height under "w" and width under "h".
    /// </summary>
    private void InitResolution()
    {
        // zz 폰이 너무 다양해서 만들어 놓았으나.. 이 코드를 고정으로 사용하기는 위험부담이 크다고 판단됨..
        // zz unity 에서 크기 자동으로 조정하는 '지원 해상도' 및 '픽셀 퍼 인치'를 잘 활용해 보면 좋을 듯  
        var diviceInfo = string.Format("android deviceName is :{0}\n", SystemInfo.deviceName);

        diviceInfo += string.Format("before android device res is : w = '{0}' h = '{1}'",Screen.height,Screen.width);


        if(Screen.width == 2560 && Screen.height == 1440)
            Screen.SetResolution(1280, 720, true);
        else if(Screen.width == 1920 && Screen.height == 1080)
            Screen.SetResolution(1280, 720, true);

        if(Screen.width == 2560 && Screen.height == 1600)
            Screen.SetResolution(1280, 800, true);


        diviceInfo += string.Format("after android device res is : w = '{0}' h = '{1}'",Screen.height,Screen.width);
        Debug.Log(diviceInfo);
    }
}
