/*
 * Wraps the Toast game analytics plugin in a single persistent object. The Instance getter creates
 * a GameObject that is kept across scene loads and adds this component. Its Awake adds a child
 * carrying the plugin controller and initializes the SDK, and OnDestroy removes that child.
 * OnPause reports activation and deactivation, and Purchase reports a purchase after checking it
 * against the lobby's product data.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Toast.Analytics;
using GDS_ClientDefine;

//--------------------------------------------------------------------------------
//
// TCAnalyticsを使用するために必要なスクリプト
//
//--------------------------------------------------------------------------------

public class TCAnalyticsMgr : MonoBehaviour
{
    public const bool useAnalytics = true;
    private const string APP_KEY = "YOUR_APP_KEY";
    private const string COMPANY_ID = "YOUR_COMPANY_ID";

    private GameAnalyticsUnityPluginController _tcaController;

    public static void CreateInstance()
    {
        // Reading Instance is enough to create the object; the value itself is unused.
        var tmp = Instance;
    }

    private static TCAnalyticsMgr _instance = null;
    public static TCAnalyticsMgr Instance
    {
        get
        {
            // The singleton field is set only here, so a TCAnalyticsMgr added some other way does
            // not become Instance.
            if( null == _instance )
            {
                GameObject go = new GameObject();
                go.name = "TCAnalyticsMgr";
                GameObject.DontDestroyOnLoad( go );
                _instance = go.AddComponent<TCAnalyticsMgr>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // GameObjextがNullだったら(急な処理中止対策)
        if ( null == _tcaController )
        {
            GameObject go = new GameObject();
            go.transform.SetParent( this.transform );

            _tcaController = go.AddComponent<GameAnalyticsUnityPluginController>();
            // Initialization happens only on the path that creates the controller, so it runs once
            // per component instance.
            InitializeSDK();
        }
    }

    void OnDestroy()
    {
        if ( null != _tcaController )
        {
            GameObject .Destroy( _tcaController.gameObject );
            _tcaController = null;
        }
    }

    ///<summary>
    ///Call initializeSdk to init the Tca plugin library.
    /// Return: Success (0), Not exist information (1), Unknown error (some minus value)
    ///</summary>
    static private void InitializeSDK()
    {
        GameAnalytics.setDebugMode(false);

        bool isUseGuardService = false;
        int result = GameAnalytics.initializeSdk(APP_KEY, COMPANY_ID, AppInfo.RunTime.curGameVersion, isUseGuardService);
        // Any nonzero result ends initialization after logging, so activation is not traced.
        if ( result != 0 )
        {
            string msg = string.Format("TCAnalyticsMgr::InitializeSDK() fail. result = '{0}'", result);
            ExceptionHandler.Instance.SendLog(msg);
            return;
        }
        Debug.Log("[TCAnalyticsMgr] Initialize success.");

        GameAnalytics.traceActivation();
    }
    public static void OnPause( bool isPaused )
    {
        // Paused maps to a deactivation trace, resumed to an activation trace.
        if ( isPaused ) GameAnalytics.traceDeactivation();
        else GameAnalytics.traceActivation();
    }

    public void Purchase(ProductInfo _info)
    {
        if( null == _info )
        {
            ExceptionHandler.Instance.SendLog( "TCAnalyticsMgr::Purchase() invalid product info" );
            return;
        }

        // The product is looked up by its name and must also carry a billing code equal to that
        // name; otherwise nothing is traced and the mismatch is logged.
        var selectProduct = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetProduct_ID( _info.productName );
        if(null != selectProduct && selectProduct.BillingCode.Equals( _info.productName ) )
        {
            string itemId = _info.productName;
            float priceInLocalCurrency = selectProduct.Price;
            string currency = "KRW";

            // The same local price fills both price arguments, and the currency is always KRW.
            Toast.Analytics.GameAnalytics.tracePurchase(itemId, priceInLocalCurrency, priceInLocalCurrency, currency, 0);
        }
        else
        {
            string msg = string.Format( "TCAnalyticsMgr::Purchase() Not found GDS_Shop. product name is '{0}'", _info.productName );
            ExceptionHandler.Instance.SendLog( msg );
        }
    }
}
