/*
 * Overlay shown while waiting for a server reply, driven by a string-keyed state machine that
 * Update ticks. Show enters "Show" only once, with the root active but transparent, and the
 * overlay becomes visible only after more than one second. Hide leaves "Show" through "Hide",
 * which switches to "Ready" on its first update and deactivates the root.
 */
using UnityEngine;
using Singleton.Data;

public class UINetwork_WaitServerResponse : AbstractGlobalInstance<UINetwork_WaitServerResponse>
{
    protected CanvasGroup _AlphaGroup;
    protected Transform _Root;

    protected FlowController_State FlowContoller = new FlowController_State();

    void Awake()
    {
        _Root = transform.FindChild("Root");
        // The CanvasGroup sits on Root itself, so its alpha covers everything under it.
        _AlphaGroup = transform.FindChild("Root").GetComponent<CanvasGroup>();
        MakeFlowContoller();
    }

    void Update()
    {
        FlowContoller.UpdateState();
    }

    public void Show()
    {
        // Guarded so that repeated Show calls during a wait do not restart the one-second delay.
        if (false == FlowContoller.CheckState("Show"))
        {
            FlowContoller.ChangeState("Show");
        }
    }

    public void Hide()
    {
        // Only a showing overlay is hidden; other states are left alone.
        if (true == FlowContoller.CheckState("Show"))
        {
            FlowContoller.ChangeState("Hide");
        }
    }

    public static void CreateInstance()
    {
        //시작
        if (null == UINetwork_WaitServerResponse.Get())
        {
            Transform trans_parent = MostTopWindowRoot.CheckAndCreateMostTopWindowCanvas();
            GameObject objWindowPrefab = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "UINetwork_WaitServerResponse");
            GameObject obj = (GameObject)GameObject.Instantiate(objWindowPrefab);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.SetParent(trans_parent, false);
            obj.transform.localScale = Vector3.one;
        }
    }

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

    private float _updatetime_Show;
    void StateShow_OnEnter()
    {
        _Root.gameObject.SetActive(true);
        _AlphaGroup.alpha = 0.0f;
        _updatetime_Show = 0.0f;
    }

    void StateShow_OnUpdate()
    {
        _updatetime_Show += Time.deltaTime;

        // Alpha jumps from 0 to 1 with no fade, so replies that arrive within a second never make
        // the overlay visible.
        if (_updatetime_Show > 1.0f)
        {
            _AlphaGroup.alpha = 1.0f;
        }
    }

    void StateHide_OnUpdate()
    {
        FlowContoller.ChangeState("Ready");
    }
}
