/*
 * Pulsing reconnect overlay for a game, driven by a string-keyed state machine that Update ticks.
 * Show enters "Show", which activates the root, sets the localized LOBBY_CONNECTION_RELOAD message
 * and pulses the window's alpha. Hide enters "Hide", which fades the window out and then falls
 * back to "Ready", where the root is deactivated. CreateInstance builds a single copy under the
 * top-most canvas.
 */
using UnityEngine;
using Singleton.Data;
using UnityEngine.UI;

public class UINetwork_ReenterGame : AbstractGlobalInstance<UINetwork_ReenterGame>
{
    protected CanvasGroup _AlphaGroup;
    protected Text _MessageTxt;
    protected Transform _Root;

    protected FlowController_State FlowContoller = new FlowController_State();

    void Awake()
    {
        _Root = transform.FindChild("Root");
        _AlphaGroup = transform.FindChild("Root/Window").GetComponent<CanvasGroup>();
        _MessageTxt = transform.FindChild("Root/Window/Message").GetComponent<Text>();

        MakeFlowContoller();
    }

    void Update()
    {
        FlowContoller.UpdateState();
    }

    public void Show()
    {
        FlowContoller.ChangeState("Show");
    }

    public void Hide()
    {
        FlowContoller.ChangeState("Hide");
    }

    public static void CreateInstance()
    {
        //시작
        if (null == UINetwork_ReenterGame.Get())
        {
            Transform trans_parent = MostTopWindowRoot.CheckAndCreateMostTopWindowCanvas();
            GameObject objWindowPrefab = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "UINetwork_ReenterGame");
            GameObject obj = (GameObject)GameObject.Instantiate(objWindowPrefab);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.SetParent(trans_parent, false);
            obj.transform.localScale = Vector3.one;
        }
    }

    private float _updatetime_Show;


    void MakeFlowContoller()
    {
        FlowContoller.AddState("Ready", StateReady_OnEnter, null, null);
        FlowContoller.AddState("Show", StateShow_OnEnter, StateShow_OnUpdate, null);
        FlowContoller.AddState("Hide", null, StateHide_OnUpdate, null);
    }
    void StateReady_OnEnter()
    {
        _Root.gameObject.SetActive(false);
    }

    void StateShow_OnEnter()
    {
        _Root.gameObject.SetActive(true);
        _MessageTxt.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_CONNECTION_RELOAD");
        _AlphaGroup.alpha = 1.0f;
        // Starting the timer at 0.5 puts the first frame of the pulse at the midpoint of its curve
        // rather than the bottom.
        _updatetime_Show = 0.5f;
    }

    void StateShow_OnUpdate()
    {
        _updatetime_Show += Time.deltaTime;

        // PingPong swings 0 to 1 and back over two seconds, so alpha cycles between 0.5 and 1. For
        // example, t=0.5 gives 0.75, t=1 gives 1, and t=2 gives 0.5.
        _AlphaGroup.alpha = Mathf.PingPong(_updatetime_Show, 1.0f)*0.5f + 0.5f;
    }

    void StateHide_OnUpdate()
    {
        // Fades at one unit per second from wherever the pulse left it, so from full alpha the
        // hide takes about 0.9 s.
        _AlphaGroup.alpha -= Time.deltaTime;

        if (_AlphaGroup.alpha <= 0.1)
        {
            FlowContoller.ChangeState("Ready");
        }
    }
}
