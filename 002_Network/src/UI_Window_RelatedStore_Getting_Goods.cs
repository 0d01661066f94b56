/*
 * Plays the goods-received effect after a gold or dia purchase. PlayAni moves the window to a
 * given point, shows the shop item's icon and starts a state flow that Update advances once per
 * frame. The flow fades the frame out over 2 seconds and spawns one icon that moves toward the
 * lobby gold or gem counter. After a 2-second timer it destroys the spawned icons, returns to
 * READY and hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Window;
using common;
using common.net.msg.web.request;
using common.net.msg.web.response;
using Network.Web.Client;

/// <summary>
///  코인/재화 구매할 때 여러 연출 보여주는 창.
/// </summary>
public class UI_Window_RelatedStore_Getting_Goods : WindowOutGame
{
	private enum StateID
	{
		/// <summary>
		/// NONE has no registered handlers; READY is registered with none and serves as the idle
		/// state.
		/// </summary>
		NONE = 0,
		READY = 1,
		MAKE_MOVING_OBJS,
		CHECK_ALL_ARRIVED,
		COMPLETE
	}

	// get, set ---------------------------------------------
	public GameObject Prefab_Gold;
	public GameObject Prefab_Gem;

	protected UILinker Linker;
	protected Transform	trFromPos;
	protected Transform	trMovingObjRoot;

	protected GDE_GoodsType GoodsType;
	protected CanvasGroup WindowFrame;

	// local ------------------------------------------------
	private FlowController_State<StateID> FlowControl	= new FlowController_State<StateID>();
	private float WaitTime;

	// ------------------------------------------------------------
	// init
	// ------------------------------------------------------------
	public UI_Window_RelatedStore_Getting_Goods() : base(WindowID.RELATED_STORE_WINDOW_GETTING_GOODS, true)
	{ }

	protected override void InitWindow()
	{
		Linker = this.GetComponent<UILinker>();
		Linker.LinkAllComponent();

		// Spawned icons start at the position of the Goods image.
		trFromPos		= Linker.GetLinked_Image("Goods").transform;
		trMovingObjRoot	= this.transform.FindChild("MovingObjects").transform;

		WindowFrame		= this.transform.FindChild("Window_Frame").GetComponent<CanvasGroup>();

		MakeFlowState();
	}

	// FlowControl ------------------------------------------
	public void Update()
	{
		FlowControl.UpdateState();
	}

	public void PlayAni(int ShopID, long Amount, Vector3 vPos)
	{
		// The icon root and the frame are both moved to the given point, so the effect starts
		// there.
		trMovingObjRoot.position	= vPos;
		WindowFrame.transform.position = vPos;

		// 샵 정보 찾기.
		var script = common.GameDB.instance.FindShop(ShopID);
        // Only dia and gold start the flow; any other type logs an error and leaves the state
        // unchanged.
        if (GDE_GoodsType.DIA == script.GoodsType || GDE_GoodsType.GOLD == script.GoodsType)
		{
			// goods image 출력.
			Sprite buyGoodsSprite 	= Singleton.Data.SingletonData<ResourceMgr>.Instance.Load<Sprite>(ResourceMgr.ResType.UI_ATLAS_OUTGAME_STORE,script.Icon);
			Helper_Linker.SetSprite(Linker,"Goods",buyGoodsSprite);

			GoodsType	= script.GoodsType;
			FlowControl.ChangeState(StateID.MAKE_MOVING_OBJS);
		}
		else
			common.log.error("UI_Window_RelatedStore_Getting_Goods.PlayUIAni() ==> Use Only Gold or Gem !!");
	}
	
	// option -----------------------------------------------
	void MakeMovingObject()
	{
		Vector3	TargetPos;
		{
			// 타겟을 찾을 수 없으면 위.
			TargetPos	= transform.position + Vector3.up * 3000.0f;
			if (GDE_GoodsType.GOLD == GoodsType) {
				TransfromRef trRef = TransfromRef.Find("Lobby_Gold");
				if (null != trRef) {
					TargetPos = trRef.transform.position;
				}
			}
			else if (GDE_GoodsType.DIA == GoodsType) {
				TransfromRef trRef	= TransfromRef.Find("Lobby_Gem");
				if (null != trRef) {
					TargetPos = trRef.transform.position;
				}
			}
		}

		// 이미지 Instance화.
		GameObject	PFb	= (GDE_GoodsType.GOLD == GoodsType) ? Prefab_Gold : Prefab_Gem;
		GameObject	pObj		= GameObject.Instantiate(PFb);
		
		// The scale is set to one before reparenting with false, so the icon keeps scale one
		// relative to its new parent.
		pObj.transform.localScale	= Vector3.one;
        // Passing false keeps the local scale; the world position is set after the reparenting, so
        // the icon starts on the goods image.
        pObj.transform.SetParent(trMovingObjRoot, false);
		pObj.transform.position		= trFromPos.position;
		
		// 목표 설정해주기.
		GraphicComponent_PaticleMoveTarget MoveTarget	= pObj.GetComponent<GraphicComponent_PaticleMoveTarget>();
		// The component on the prefab moves the icon toward this point.
		MoveTarget.SetTargetPos(TargetPos);
	}

	void	MakeFlowState()
	{
		// The flow needs these registrations before any ChangeState call, so InitWindow builds
		// them.
		FlowControl.AddState(StateID.READY,null,null,null);
		FlowControl.AddState(StateID.MAKE_MOVING_OBJS,StateMakeMovingObjs_OnEnter,StateMakeMovingObjs_OnUpdate,null);
		FlowControl.AddState(StateID.CHECK_ALL_ARRIVED,StateCheckAllArrived_OnEnter,StateCheckAllArrived_OnUpdate,null);
		FlowControl.AddState(StateID.COMPLETE,StateComplete_OnEnter,null,null);
	}

	void StateMakeMovingObjs_OnEnter()
	{
		// Window_Frame Canvas Alpha 값을 1.0 -> 0.0으로 빠르지 않게 만들어 주기~
		WindowFrame.alpha	= 1.0f;
		// This 2-second fade matches the 2-second wait in CHECK_ALL_ARRIVED, so the frame is fully
		// faded when cleanup runs.
		LeanTween.alphaCanvasGroup(WindowFrame.gameObject,0.0f,2.0f);

		MakeMovingObject();
	}

	void StateMakeMovingObjs_OnUpdate()
	{
		// Spawning happens once on enter; the next update moves straight on.
		FlowControl.ChangeState(StateID.CHECK_ALL_ARRIVED);
	}

	void StateCheckAllArrived_OnEnter()
	{
		// The timer counts down a fixed 2 seconds rather than tracking actual arrival.
		WaitTime	= 2.0f;
	}
	void StateCheckAllArrived_OnUpdate()
	{
		WaitTime	-= Time.deltaTime;
		// For example, at 60 frames per second roughly 121 updates pass before the timer drops
		// below zero.
		if(WaitTime < 0.0f)
		{
			FlowControl.ChangeState(StateID.COMPLETE);
		}
	}

	void StateComplete_OnEnter()
	{
		// Clear MovingObjects
		for(int i=trMovingObjRoot.childCount-1;i>=0;--i)
			Destroy(trMovingObjRoot.GetChild(i).gameObject);

		// The flow returns to READY before hiding, so the next PlayAni starts from the idle state.
		FlowControl.ChangeState(StateID.READY);
		HideWindow(true);
	}
}
