/// <summary>
/// Plays a rewarded video ad through Unity Ads and passes the outcome to a single stored callback
/// as an int from ADS_SHOW_RESULT. Show stores the callback and starts the ad with HandleShowResult
/// as its result handler. That handler maps the library result, invokes the callback, then clears
/// it.
/// </summary>
public class AdvertisementMgr
{
    public enum ADS_SHOW_RESULT
    {
        FAILED = 0,
        FINISHIED = 1, //需要发放奖励.
        SKIPPED = 2,   //玩家主动放弃
    }
    /// <summary>
    /// Holds only the latest callback, so calling Show again before a result arrives replaces the
    /// earlier one.
    /// </summary>
    private static CallbackInt _OnResult;
    public AdvertisementMgr()
    {

    }

    public void Initialize()
    {
        
    }
    public static bool IsReady()
    {
        return UnityEngine.Advertisements.Advertisement.IsReady();
    }
    public static void Show(CallbackInt OnResult)
    {
        _OnResult = OnResult;
        var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
    }

    static void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        if(_OnResult != null)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    _OnResult.Invoke((int)AdvertisementMgr.ADS_SHOW_RESULT.FINISHIED);
                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:
                    //玩家主动放弃
                    _OnResult.Invoke((int)AdvertisementMgr.ADS_SHOW_RESULT.SKIPPED);
                    break;
                // A result outside these three cases invokes nothing, but the callback is still
                // cleared below.
                case UnityEngine.Advertisements.ShowResult.Failed:
                    _OnResult.Invoke((int)AdvertisementMgr.ADS_SHOW_RESULT.FAILED);
                    break;
            }
        }
        _OnResult = null;
    }
}
