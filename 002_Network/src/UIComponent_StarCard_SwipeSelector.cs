/*
 * Shows up to three of the player's star cards as a horizontal carousel in which the selected card
 * sits in the middle slot, larger and fully opaque, and a drag or a tap moves the selection by one
 * card. Awake builds a fixed pool of three card objects and precomputes slot layouts for one to
 * three cards; ReadyAllCards then fills the pool with the player's card IDs. Input handlers only
 * change the FlowControl state. Each Update advances that state, which drives CurrentMoveRatio
 * toward -1, 0 or 1, then lerps every card between slots, adds the bounce scale to the selected
 * card and rebuilds the draw order when needed. When a move finishes, the selection index steps,
 * OnSwipeComplete fires and the ratio returns to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnityEngine.EventSystems;

[AddComponentMenu("RenneRa/UIComponent/StarCard_SwipeSelector")]
public class UIComponent_StarCard_SwipeSelector : MonoBehaviour , IBeginDragHandler , IEndDragHandler , IDragHandler , IPointerUpHandler , IPointerDownHandler
{
    /// <summary>
    /// Awake overwrites this with the first pooled card's width plus CARD_GAP, before the slot
    /// layouts are built from it. It is both the slot spacing and the drag distance that
    /// State_DRAG_OnUpdate maps to a full one-card move.
    /// </summary>
    private float CARD_WIDTH = 300.0f;      //약간의 조절 필요 StarCard폭 + Gap

    /// <summary>
    /// Every value except NONE is registered as a state in MakeFlowControl.
    /// </summary>
    private enum StateID
    {
        NONE = 0,
        READY,
        DRAG,
        DRAG_AUTO_MOVE,
        MOVE_LEFT,
        MOVE_RIGHT,

        // 좌우스왑에 의한 위치 Offset 완료
        MOVE_DONE_SWIPE,

        // 상태정보 리셋
        RESET,
    }


    /// <summary>
    /// One entry per active card, built when ControlAllCardDepth rebuilds the draw order. It holds
    /// the card's pool index and a sort key; cards with higher keys end up later in the sibling
    /// order.
    /// </summary>
    private class CardSortingData
    {
        public int CardIdx;
        public int Depth;
    }

    /// <summary>
    /// Precomputed slot layout for one card count. Each slot has a scale, a local x position and a
    /// CanvasGroup alpha, and MidIdx marks the centre slot where the selected card goes.
    /// ConvertCardIndexToCurrentMoveTransitionIndex maps cards to slots.
    /// </summary>
    private class MoveTransitionData
    {
        public Vector3[] CardMoveTransition_Scale;
        public Vector3[] CardMoveTransition_Pos;
        public float[] CardMoveTransition_Alpha;
        public int MidIdx;

        /// <summary>
        /// Lays the slots side by side, giving the middle slot the large width and the others the
        /// small width, then shifts the row so it is centred on x = 0. Example with Count 3, scales
        /// 0.8 and 1.2 and width W: MidIdx is 1 and the start offset is -1.4W. Slot 0 lands at
        /// 0.4W-1.4W = -W, slot 1 at 0.8W+0.6W-1.4W = 0, and slot 2 at 1.2W+1.2W-1.4W = +W.
        /// </summary>
        public void MakeAllArray(int Count, float NotSelectedCardScale, float SelectedCardScale, float CardWidth)
        {
            CardMoveTransition_Scale = new Vector3[Count];
            CardMoveTransition_Pos = new Vector3[Count];
            CardMoveTransition_Alpha = new float[Count];
            MidIdx = Count / 2;

            // For an even count MidIdx is the left of the two central slots. With Count 2 the
            // selected card sits at -0.4W and the other card at +0.6W.
            if (Count % 2 == 0)
            {
                MidIdx = Count / 2 - 1;
            }

            // 전체 크기는
            float TotalWidth = (CardMoveTransition_Scale.Length - 1) * NotSelectedCardScale * CardWidth + SELECTED_CARD_SCALE * CardWidth;
            // Negated half of the total row width; adding it to each left-aligned LocX centres the
            // row. With one card the single slot lands at 0.6W-0.6W = 0.
            TotalWidth *= -0.5f;            // 시작 offset;

            for (int i = 0; i < CardMoveTransition_Scale.Length; ++i)
            {
                if (i < MidIdx)
                {
                    CardMoveTransition_Scale[i] = NotSelectedCardScale * Vector3.one;
                    float LocX = i * NotSelectedCardScale * CardWidth + 0.5f * NotSelectedCardScale * CardWidth;
                    CardMoveTransition_Pos[i] = (LocX + TotalWidth) * Vector3.right;
                    // Side slots get 0.7 alpha and the middle slot full opacity;
                    // ApplyMoveTransition blends between these as cards move.
                    CardMoveTransition_Alpha[i] = 0.7f;
                }
                else if (i > MidIdx)
                {
                    CardMoveTransition_Scale[i] = NotSelectedCardScale * Vector3.one;
                    // A slot right of the middle follows i-1 small cards and one large card, plus
                    // half its own small width: (i-1)*s + S + 0.5*s, which simplifies to this.
                    float LocX = (i - 0.5f) * NotSelectedCardScale * CardWidth + SelectedCardScale * CardWidth;
                    CardMoveTransition_Pos[i] = (LocX + TotalWidth) * Vector3.right;
                    CardMoveTransition_Alpha[i] = 0.7f;
                }
                else
                {
                    CardMoveTransition_Scale[i] = SELECTED_CARD_SCALE * Vector3.one;
                    // The middle slot follows i small cards and is centred on half of its own
                    // large width.
                    float LocX = i * NotSelectedCardScale * CardWidth + 0.5f * SELECTED_CARD_SCALE * CardWidth;
                    CardMoveTransition_Pos[i] = (LocX + TotalWidth) * Vector3.right;
                    CardMoveTransition_Alpha[i] = 1.0f;
                }
            }
        }
    }

    private const float NOT_SELECTED_CARD_SCALE = 0.8f;


    private const float SELECTED_CARD_SCALE = 1.2f;


    // 선택된 카드간 간격
    private const float CARD_GAP = 6.0f;

    // [B] 최소한의 Drag 한계
    private const float CHECK_DRAG_TIME = 0.2f;

    private const float CHECK_SWIPE_TIME = 0.19f;

    // 최소 스와이프 거리
    private const float MIN_SWIPE_DISTANCE = 0.1f;

    // 자동으로 왼오른으로 이동시 이동 시간
    private const float AUTOMOVESPEED = 4.0f;

    // Drag 후 자동 이동에서 반영되는 비율
    private const float DRAG_TO_AUTO_MOVE_RATIO = 0.7f;

    // 드래그로 이동시 부드럽게 움직이는데 사용됨
    private const float DRAG_THRESHOLD = 0.05f;


    // 완료시 나오는 애니 타임
    private const float COMPLETE_ANI_LENGTH = 0.2f;
    /// <summary>
    /// Scales the bounce in State_COMPLETE_OnUpdate. With a PingPong length of 0.1 and a factor of
    /// 5, the added scale peaks at 0.075.
    /// </summary>
    private const float COMPLETE_ANI_MAX_SCALE = 0.15f;


    // 상태정보
    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();


    // UI RectTransform
    private RectTransform   HolderRect;
    private float           HolderRect_OriginHeight;
    // Swipe 동작이 끝나고 진입

    protected CallbackEmpty OnSwipeComplete;


    /// <summary>
    ///  카드를 미리 캐싱 처리
    /// </summary>
    protected UIComponent_StarCard[] CachedStarCards = new UIComponent_StarCard[3];



    /// <summary>
    /// 현재 카드수
    /// </summary>
    private int CurrentCardCount = 0;

    /// <summary>
    /// 현재 선택된 Index;  0~ CurrentCardCout
    /// </summary>
    private int CurrentSelectedCardIdx = 0;

    /// <summary>
    /// 현재 Swipe 비율 
    /// Minus 시 Preview l 이 보임
    /// Plus 시 Next Card 가 보임
    /// </summary>
    private float CurrentMoveRatio;

    // Damp 용
    float CurrentMoveRatioVel;

    // 애니
    float AUTOMOVE_FROM, AUTOMOVE_TO, AUTOMOVETIME;

    /// <summary>
    /// Swipe 완료 이펙트 시간정보
    /// </summary>
    float CompleteAniTime;

    /// <summary>
    /// 현재 선택된 카드의 Extra Scale  : 빛 받는 효과
    /// </summary>
    float SelectedCardExtraScale;

    /// <summary>
    /// Screen-space pointer positions from OnBeginDrag and OnDrag. Only their x difference is used,
    /// and OnEndDrag zeroes both.
    /// </summary>
    private Vector2 vPos_DragStarPos = Vector2.zero;
    private Vector2 vPos_Dragging = Vector2.zero;

    /// <summary>
    /// 이동 정보를 캐싱 처리
    /// </summary>
    private List<MoveTransitionData> AllMoveTransitionData = new List<MoveTransitionData>();

    /// <summary>
    /// 현재 플레이어가 가지고 있는 StarCard  InstanceID
    /// </summary>
    private List<long> _AllHoldStarCardInstances = new List<long>();

    /// <summary>
    /// Reused list, cleared before each draw-order rebuild in ControlAllCardDepth.
    /// </summary>
    private List<CardSortingData> TmpArrayCardSortData = new List<CardSortingData>();

    // Depth Control 정보  음수 양수값에 따라서 Depth 정렬 방식을 바뀐다.
    float MoveRatioSign_LastDepthControl = -1.0f;      //최초 음수에서 한번 동작후 양수로 이동
    ///////////////////////////////////////////////
    // Start...
    private void Awake()
    {
        HolderRect = GetComponent<RectTransform>();
        HolderRect_OriginHeight = HolderRect.sizeDelta.y;
        CacheAllStarcards();
        // Must run after CacheAllStarcards, because it reads the first pooled card, and before
        // MakeMoveTransition, which bakes this width into every slot position.
        CARD_WIDTH = CachedStarCards[0].GetCardWidth() + CARD_GAP;
        MakeMoveTransition();
        MakeFlowControl();
    }


    /// <summary>
    /// The selection index is a pool index rather than a screen position, so the ID is read from
    /// that pool entry.
    /// </summary>
    public long  GetCurrentSelectedStarCardID()
    {
         return   CachedStarCards[CurrentSelectedCardIdx].GetStarCardInstID();          
    }


    /// <summary>
    /// Selects the first active card whose ID matches; an unknown ID leaves the selection
    /// unchanged. Only the first CurrentCardCount pool entries are searched.
    /// </summary>
    public void  SetCurrentSelectedStarCardID(long StarCardInstID)
    {
        for (int i = 0; i < CurrentCardCount; ++i)
        {
            if (CachedStarCards[i].GetStarCardInstID() == StarCardInstID) 
            {
                CurrentSelectedCardIdx = i;
                break;
            }
        }
    }

    /// <summary>
    /// Order matters here. FlowControl first updates CurrentMoveRatio, then ApplyMoveTransition
    /// overwrites every card's scale, position and alpha. Only after that is the bounce added to
    /// the selected card, so the extra scale never builds up across frames.
    /// </summary>
    private void Update()
    {
        FlowControl.UpdateState();
        ApplyMoveTransition();
        UpdateCardSelectedScaleAni();
        ControlAllCardDepth();
    }



    public void SetSwipeCompleteHandler(CallbackEmpty handler)
    {
        OnSwipeComplete = handler;
    }

    /// <summary>
    /// 체스 말 선택을 위한 카드를 준비 처리한다.
    /// </summary>
    /// <param name="player"></param>
    /// <param name="nDefaultSelectedCardIndex"></param>
    /// <param name="handler"></param>
    public void ReadyAllCards(GamePlayer player , int nDefaultSelectedCardIndex, CallbackEmpty handler = null)
    {
        SetAllHoldStarCard(player);
        // Assigned after SetAllHoldStarCard because that call resets the selection to 0 through
        // ReadyCards.
        CurrentSelectedCardIdx = nDefaultSelectedCardIndex;
        // Replaces any handler set through SetSwipeCompleteHandler, and sets null when the
        // argument is omitted.
        OnSwipeComplete = handler;
    }



    /// <summary>
    /// 전체 카드를 준비 시킨다.
    /// </summary>
    /// <param name="nCardCount"> 보여줄 카드 수</param>
    /// <param name="nSelectCardIdx"> Default 로 보여줄 카드 인덱스</param>
    private void ReadyCards(int nCardCount , int nSelectCardIdx)
    {
        // Shows exactly the first nCardCount pool entries and hides the rest. Counts of 1 to 3
        // match the prebuilt layouts; a count of 0 leaves every card hidden and the per-frame
        // loops idle.
        CurrentCardCount = nCardCount;
        CurrentSelectedCardIdx = nSelectCardIdx;
        // PoolCount 가 CurrentCardCount 보다 크다

        for (int i = 0; i < CachedStarCards.Length; ++i)
        {
            // CurrentCardCount보다 이전 카드 들만 활성화한다.
            if (i < CurrentCardCount)
            {
                CachedStarCards[i].gameObject.SetActive(true);
            }
            else
            {
                CachedStarCards[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 최초 캐싱 처리를 한번 진행한다.
    /// </summary>
    private void CacheAllStarcards()
    {
        // Loads the prefab once and creates all three pool cards from it, hidden until ReadyCards
        // shows them.
        GameObject StarCardPrefab = UIUtility.CreateComponent_Ingame("UIComponent_StarCard");
        for (int i = 0; i < CachedStarCards.Length; ++i)
        {
            GameObject obj = GameObject.Instantiate(StarCardPrefab) as GameObject;
            CachedStarCards[i] = obj.GetComponent<UIComponent_StarCard>();
            obj.transform.localScale        = Vector3.one;
            obj.transform.localPosition     = Vector3.zero;
            // worldPositionStays false keeps the local scale and position set just above, now
            // relative to HolderRect.
            obj.transform.SetParent(HolderRect , false);
            obj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 현재 플레이어가 가지고 있는 스타카드를 Caching 처리한다.
    /// </summary>
    /// <param name="player"></param>
    private void SetAllHoldStarCard(GamePlayer player)
    {
        _AllHoldStarCardInstances.Clear();
        // The player fills the list. IDs beyond the three pooled cards are logged as errors and
        // not shown.
        player.GetAllHoldStarCardInstanceIDs(ref _AllHoldStarCardInstances);
        for (int i = 0; i < _AllHoldStarCardInstances.Count; ++i)
        {
            if (i < CachedStarCards.Length)
            {
                CachedStarCards[i].SetOwnedStarCard(player.UserID , _AllHoldStarCardInstances[i]);
            }
            else
            {
                common.log.error("************* Check Logic !!!!");
            }
        }

        // Capped at the pool size: for example, 5 held IDs give 3 visible cards, the first three
        // in the player's order.
        int TotalControlableCardCount = Mathf.Min( _AllHoldStarCardInstances.Count ,  CachedStarCards.Length);
        ReadyCards(TotalControlableCardCount  , 0);
    }



    /// <summary>
    /// 캐싱된 Transition 데이터를 활용하여 움직임을 처리한다.
    /// 
    /// </summary>
    private void ApplyMoveTransition()
    {
        //Swip 상황이 아니라면 Single 처리 
        float AbsSwipRatio      = Mathf.Abs(CurrentMoveRatio);

        // Each card starts from its slot for the current selection and is lerped toward the next
        // slot to the right (ratio > 0) or to the left (ratio < 0). Slot lookups wrap, so with 3
        // cards the rightmost card heads for the leftmost slot. Lerp clamps t to 0..1, so a drag
        // past one card width stops at the neighbouring slot.
        for (int i = 0; i < CurrentCardCount; ++i)
        {
            if (CurrentMoveRatio > 0)
            {
                CachedStarCards[i].transform.localScale = Vector3.Lerp(GetCardCurrentTr_Scale(i) , GetCardCurrentTr_Scale(i+1), AbsSwipRatio);
                CachedStarCards[i].transform.localPosition = Vector3.Lerp(GetCardCurrentTr_Pos(i), GetCardCurrentTr_Pos(i + 1), AbsSwipRatio);
                CachedStarCards[i].SelfCG.alpha = Mathf.Lerp(GetCardCurrentTr_Alpah(i), GetCardCurrentTr_Alpah(i + 1), AbsSwipRatio);
            }
            else if (CurrentMoveRatio < 0)
            {
                CachedStarCards[i].transform.localScale = Vector3.Lerp(GetCardCurrentTr_Scale(i), GetCardCurrentTr_Scale(i - 1), AbsSwipRatio);
                CachedStarCards[i].transform.localPosition = Vector3.Lerp(GetCardCurrentTr_Pos(i), GetCardCurrentTr_Pos(i - 1), AbsSwipRatio);
                CachedStarCards[i].SelfCG.alpha = Mathf.Lerp(GetCardCurrentTr_Alpah(i), GetCardCurrentTr_Alpah(i - 1), AbsSwipRatio);
            }
            else
            {
                CachedStarCards[i].transform.localScale = GetCardCurrentTr_Scale(i);
                CachedStarCards[i].transform.localPosition = GetCardCurrentTr_Pos(i);
                CachedStarCards[i].SelfCG.alpha = GetCardCurrentTr_Alpah(i);
            }
        }
    }




    /// <summary>
    /// 카드 선택에 따른  효과를 넣어보자
    /// </summary>
    private void UpdateCardSelectedScaleAni()
    {
        
        // Keeps an out-of-range selection from indexing the pool, for example before any cards are
        // readied, when the count is 0.
        if(CurrentSelectedCardIdx >= 0 && CurrentSelectedCardIdx < CurrentCardCount)
        {
            Vector3 ExtraSelectedScale = Vector3.one * SelectedCardExtraScale;
            CachedStarCards[CurrentSelectedCardIdx].transform.localScale += ExtraSelectedScale;
        }
    }
        


    /// <summary>
    /// 카드 활성 상태에 따라서 3d 와 같은 효과를 위하여 Depth 처리
    /// </summary>
    private void ControlAllCardDepth()
    {
        // 캐싱처리후 MoveRatio % 의 부호가 바뀔때에만  Depth 를 제어하기 위한 검사.

        float MoveRatioSign = 0.0f;
        // Tiny ratios count as 0, so the sign is -1, 0 or +1. The draw order is rebuilt only when
        // that sign changes. This includes the first frame, because the stored sign starts at -1
        // while the idle ratio is 0. It also includes the end of each swipe, when the ratio jumps
        // from ±1 back to 0.
        if (!Mathf.Approximately(CurrentMoveRatio, 0.0f))
        {
            MoveRatioSign = Mathf.Sign(CurrentMoveRatio);
        }

        // 비율 부호가 틀린 경우
        if (MoveRatioSign != MoveRatioSign_LastDepthControl)
        {
            MoveRatioSign_LastDepthControl = MoveRatioSign;

            TmpArrayCardSortData.Clear();
            for (int i = 0; i < CurrentCardCount; ++i)
            {
                // 이동하는 방향으로 뒤에 있는 Index 를 뒤쪽으로 배치 처리한다.
                int DepthModify = 0;
                // Cards behind the selected one in the direction of movement lose 5 from their
                // key, which puts them below the cards on the other side. A zero ratio is treated
                // as a move to the right.
                if (CurrentMoveRatio >= 0)
                {
                    if (GetCardOffsetFromSelectedCard(i) > 0)
                    {
                        DepthModify = -5;
                    }
                }
                else
                {
                    if (GetCardOffsetFromSelectedCard(i) < 0)
                    {
                        DepthModify = -5;
                    }
                }

                // 정렬 Element 추가

                CardSortingData SortingData = new CardSortingData();
                SortingData.CardIdx             = i;
                // The key drops by about 10 for each slot of distance from the centre, so the
                // selected card (offset 0, key 1000) sorts last. Example with 3 cards moving
                // right: offset -1 gives -1-10+1000 = 989, and offset +1 gives 1-10+1000-5 = 986,
                // so the order is +1, -1, 0.
                SortingData.Depth               = GetCardOffsetFromSelectedCard(i) - Mathf.Abs(GetCardOffsetFromSelectedCard(i)) * 10 + 1000 + DepthModify;

                TmpArrayCardSortData.Add(SortingData);
            }

            // 돌면서 정렬 시킨다.
            TmpArrayCardSortData.Sort((CardSortingData req1, CardSortingData req2) => 
            {
                return (req1.Depth.CompareTo(req2.Depth));
               
            });


            for (int i = 0; i < TmpArrayCardSortData.Count; ++i)
            {
              int CardIdx = TmpArrayCardSortData[i].CardIdx;
                // Sibling order follows the sorted keys. In uGUI later siblings draw on top, so
                // the selected card covers its neighbours.
                CachedStarCards[CardIdx].gameObject.transform.SetSiblingIndex(i);
            }
        }
    }


    //************************ User Input
    private bool ConvertScreenPosToLocalPos(Vector2 vPos , out Vector2 vLocalPos)
    {

        // Maps the screen point into HolderRect's local space through the in-game UI camera. A
        // false result means the point could not be mapped, and the tap is ignored.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(HolderRect, vPos, AbstractGlobalInstance<WindowInGameManager>.Get().UICamera, out vLocalPos))
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Registers each state with its enter and update handlers and a null third handler. READY
    /// idles. A drag goes through DRAG and then DRAG_AUTO_MOVE, and a tap enters MOVE_LEFT or
    /// MOVE_RIGHT. All of these moves end in MOVE_DONE_SWIPE, then RESET, which hands back to READY
    /// on its next update.
    /// </summary>
    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.READY , null , null , null);
        FlowControl.AddState(StateID.DRAG , null, State_DRAG_OnUpdate , null);
        FlowControl.AddState(StateID.MOVE_LEFT, State_MOVE_LEFT_OnEnter, State_MOVE_LEFT_OnUpdate, null);
        FlowControl.AddState(StateID.MOVE_RIGHT, State_MOVE_RIGHT_OnEnter, State_MOVE_RIGHT_OnUpdate, null);
        FlowControl.AddState(StateID.DRAG_AUTO_MOVE, State_DRAG_AUTO_MOVE_OnEnter, State_DRAG_AUTO_MOVE_OnUpdate, null);


        FlowControl.AddState(StateID.MOVE_DONE_SWIPE, State_COMPLETE_OnEnter, State_COMPLETE_OnUpdate , null);

        FlowControl.AddState(StateID.RESET, State_RESET_OnEnter, State_RESET_OnUpdate , null);


    }

    private void State_DRAG_OnUpdate()
    {
        Vector2 vDelta = vPos_Dragging - vPos_DragStarPos;
        // The target is the horizontal drag in screen pixels divided by CARD_WIDTH, smoothed by
        // SmoothDamp over 0.05 s. For example, 150 pixels right with a width of 300 aims at 0.5.
        // The ratio is not clamped here; the lerps in ApplyMoveTransition clamp it.
        CurrentMoveRatio = Mathf.SmoothDamp(CurrentMoveRatio, vDelta.x / CARD_WIDTH, ref CurrentMoveRatioVel, DRAG_THRESHOLD);

    }

    private void State_DRAG_AUTO_MOVE_OnEnter()
    {

        AUTOMOVETIME  = 0.0f;
        AUTOMOVE_FROM = CurrentMoveRatio;
        // Decides where a released drag settles. Beyond ±0.05 it finishes a one-card move in that
        // direction; otherwise it snaps back to 0. For example, releasing at 0.3 targets 1 and
        // later selects the previous card, while releasing at 0.03 targets 0 and keeps the
        // selection.
        if (CurrentMoveRatio < -0.05f)
        {
            AUTOMOVE_TO = -1.0f;
        }
        else if (CurrentMoveRatio > 0.05f)
        {
            AUTOMOVE_TO = 1.0f;
        }
        else
        {
            AUTOMOVE_TO = 0.0f;
        }
    }

    private void State_DRAG_AUTO_MOVE_OnUpdate()
    {
        AUTOMOVETIME += Time.deltaTime;

        // AUTOMOVESPEED 4 makes ProcessTime reach 1 after 0.25 s. SmoothDamp trails the eased
        // target, and at the end the ratio snaps exactly to the target before the state completes.
        float ProcessTime = AUTOMOVETIME * AUTOMOVESPEED;
        if (ProcessTime < 1.0f)
        {
            CurrentMoveRatio = Mathf.SmoothDamp(CurrentMoveRatio, MoveEase(AUTOMOVE_FROM, AUTOMOVE_TO, ProcessTime),  ref CurrentMoveRatioVel, DRAG_THRESHOLD);
        }
        else
        {
            CurrentMoveRatio = AUTOMOVE_TO;
            FlowControl.ChangeState(StateID.MOVE_DONE_SWIPE);
        }
    }

    private void State_MOVE_LEFT_OnEnter()
    {
        AUTOMOVETIME    = 0.0f;
        // Tap moves always start from 0, because OnPointerUp enters them only while the ratio is
        // exactly 0. A target of -1 shifts the cards left and leads to the next card.
        AUTOMOVE_FROM = 0.0f;
        AUTOMOVE_TO = -1.0f;

    }

    private void State_MOVE_LEFT_OnUpdate()
    {
        AUTOMOVETIME += Time.deltaTime;

        float ProcessTime = AUTOMOVETIME * AUTOMOVESPEED;
        if (ProcessTime < 1.0f)
        {
            CurrentMoveRatio = Mathf.SmoothDamp(CurrentMoveRatio, MoveEase(AUTOMOVE_FROM, AUTOMOVE_TO, ProcessTime), ref CurrentMoveRatioVel, DRAG_THRESHOLD);
        }
        else
        {
            CurrentMoveRatio = AUTOMOVE_TO;
            FlowControl.ChangeState(StateID.MOVE_DONE_SWIPE);
        }
    }

    private void State_MOVE_RIGHT_OnEnter()
    {
        AUTOMOVETIME    = 0.0f;
        AUTOMOVE_FROM   = 0.0f;
        AUTOMOVE_TO     = 1.0f;
    }

    private void State_MOVE_RIGHT_OnUpdate()
    {
        AUTOMOVETIME += Time.deltaTime;

        // Same 0.25 s eased timing as the other moves, ending with a snap to 1 and completion.
        float ProcessTime = AUTOMOVETIME * AUTOMOVESPEED;
        if (ProcessTime < 1.0f)
        {
            CurrentMoveRatio = Mathf.SmoothDamp(CurrentMoveRatio, MoveEase(AUTOMOVE_FROM, AUTOMOVE_TO, ProcessTime), ref CurrentMoveRatioVel, DRAG_THRESHOLD);
        }
        else
        {
            CurrentMoveRatio = AUTOMOVE_TO;
            FlowControl.ChangeState(StateID.MOVE_DONE_SWIPE);
        }
    }

    private void State_COMPLETE_OnEnter()
    {
        // The ratio is cleared before the index steps, so the next layout places cards directly in
        // their new slots with no jump back. A positive target (cards moved right) selects the
        // previous card and a negative one selects the next. A zero target keeps the selection but
        // still plays the sound and the bounce.
        CurrentMoveRatio = 0.0f;

        // 우선은 스와이프 후 DampEffect 적용 처리
        if (AUTOMOVE_TO > 0.0f)
        {
            SelectPreCard();
        }
        else if (AUTOMOVE_TO < 0.0f)
        {
            SelectNextCard();
        }

        CompleteAniTime = 0.0f;
        PlaySound_UI.Play(PlaySound_UI.UISoundType.SLIDE_STARCARD);
    }

    private void State_COMPLETE_OnUpdate()
    {
        // 마지막에 [Bounce] 효과처럼 Scale 을 조절하는 효과 처리
        CompleteAniTime += Time.deltaTime;

        if(CompleteAniTime >= COMPLETE_ANI_LENGTH)
        {
            // Cleared before leaving, so the selected card returns to its plain slot scale.
            SelectedCardExtraScale = 0.0f;
            FlowControl.ChangeState(StateID.RESET);
        }
        else
        {
            float PingVar = 5.0f;
            // PingPong with length 0.1 rises from 0 at t 0 to 0.1 at t 0.1 and falls back to 0 at
            // t 0.2. Multiplied by 5 and 0.15, it peaks at 0.075 of added scale. The clamp keeps t
            // inside the 0.2 s animation.
            float PingPongRatio = Mathf.PingPong(Mathf.Clamp(CompleteAniTime , 0.0f , COMPLETE_ANI_LENGTH), MIN_SWIPE_DISTANCE) * PingVar * COMPLETE_ANI_MAX_SCALE;
            SelectedCardExtraScale = PingPongRatio;
        }
    }

    private void State_RESET_OnEnter()
    {
        CurrentMoveRatio = 0.0f;
    }

    private void State_RESET_OnUpdate()
    {
        // RESET lasts a single update, so the ratio is zeroed before input returns to READY.
        FlowControl.ChangeState(StateID.READY);
    }


    /// <summary>
    /// Quadratic ease-out from start to end as val goes from 0 to 1. At 0 it returns start, at 1 it
    /// returns end, and at 0.5 it is three quarters of the way, e.g. 0 to -1 gives -0.75.
    /// </summary>
    static private float MoveEase(float start, float end, float val)
    {
        end -= start;
        return -end * val * (val - 2) + start;
    }

    /// <summary>
    /// Left empty but required: Unity's event system sends pointer-up only to an object that
    /// handled the matching pointer-down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Taps act only while the carousel rests exactly at ratio 0, so taps during a move are
        // ignored. A release left of the holder's centre moves the cards right and selects the
        // previous card, and a release right of centre selects the next. A release exactly at x 0
        // does nothing.
        if (CurrentMoveRatio == 0.0f)
        {
            Vector2 vPos = eventData.position;
            Vector2 vLocalPos;
            if (ConvertScreenPosToLocalPos(vPos, out vLocalPos))
            {
                if (vLocalPos.x < 0)
                {
                    FlowControl.ChangeState(StateID.MOVE_RIGHT);
                }
                else if (vLocalPos.x > 0)
                {
                    FlowControl.ChangeState(StateID.MOVE_LEFT);
                }

            }
        }
    }

 

    public void OnBeginDrag(PointerEventData eventData)
    {
        vPos_DragStarPos = eventData.position;

        FlowControl.ChangeState(StateID.DRAG);

    }

    public void OnDrag(PointerEventData eventData)
    {
        vPos_Dragging = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        FlowControl.ChangeState(StateID.DRAG_AUTO_MOVE);

        // Zeroed after the state change. DRAG no longer updates, so DRAG_AUTO_MOVE starts from
        // whatever ratio the drag reached.
        vPos_Dragging = Vector2.zero;
        vPos_DragStarPos = Vector2.zero;
        
    }




    /// <summary>
    /// Builds one layout for each card count 1, 2 and 3, stored at list index count-1, which the
    /// lookups below rely on.
    /// </summary>
    private void MakeMoveTransition()
    {
        //기준 전체 넓이가 600일때가 노멀.. 기준이 다르므로 작업을 해줄 필요가 있을 것
        for (int CardCount = 1; CardCount <= 3; ++CardCount)
        {
            MoveTransitionData MoveTransition = new MoveTransitionData();
            MoveTransition.MakeAllArray(CardCount, NOT_SELECTED_CARD_SCALE , SELECTED_CARD_SCALE , CARD_WIDTH);
            AllMoveTransitionData.Add(MoveTransition);
        }
    }


    /// <summary>
    /// All of these lookups pick the layout for the current card count, so CurrentCardCount must be
    /// 1 to 3 whenever they run.
    /// </summary>
    private Vector3 GetCardCurrentTr_Scale(int Idx)
    {
        MoveTransitionData CurrentMoveTransition    = AllMoveTransitionData[CurrentCardCount - 1];
        int MoveTransitionIdx                       = ConvertCardIndexToCurrentMoveTransitionIndex(CurrentMoveTransition, Idx);
        return CurrentMoveTransition.CardMoveTransition_Scale[MoveTransitionIdx];
    }

    private Vector3 GetCardCurrentTr_Pos(int Idx)
    {
        MoveTransitionData CurrentMoveTransition    = AllMoveTransitionData[CurrentCardCount - 1];
        int MoveTransitionIdx                       = ConvertCardIndexToCurrentMoveTransitionIndex(CurrentMoveTransition, Idx);
        return CurrentMoveTransition.CardMoveTransition_Pos[MoveTransitionIdx];
    }

    private float GetCardCurrentTr_Alpah(int Idx)
    {
        MoveTransitionData CurrentMoveTransition    = AllMoveTransitionData[CurrentCardCount - 1];
        int MoveTransitionIdx                       = ConvertCardIndexToCurrentMoveTransitionIndex(CurrentMoveTransition, Idx);
        return CurrentMoveTransition.CardMoveTransition_Alpha[MoveTransitionIdx];
    }


    private int ConvertCardIndexToCurrentMoveTransitionIndex(MoveTransitionData TrData, int Idx)
    {
        // Rotates card indices so the selected card lands on MidIdx and the others wrap around.
        // C#'s % keeps the sign of a negative left side, so negative results are shifted up by the
        // count. Example with 3 cards and card 2 selected: the offset is -1, card 0 maps to
        // (0-1)%3 = -1, which becomes 2; card 1 maps to 0; card 2 maps to the middle slot 1.
        int IDOffset    = TrData.MidIdx - CurrentSelectedCardIdx;
        int FinalIdx    = (Idx + IDOffset) % CurrentCardCount;
        if (FinalIdx < 0) FinalIdx = CurrentCardCount + FinalIdx;

        return FinalIdx;
    }


    //*********************  Window Management
    private void SelectNextCard()
    {
        // Wraps from the last card back to card 0, and notifies OnSwipeComplete only after the
        // index has changed.
        CurrentSelectedCardIdx = (CurrentSelectedCardIdx + 1) % CurrentCardCount;

        if (OnSwipeComplete != null) OnSwipeComplete();
    }

    private void SelectPreCard()
    {
       
        // % can give -1 here, for example from 0 with 3 cards, which the next line turns into 2,
        // the last card.
        CurrentSelectedCardIdx = (CurrentSelectedCardIdx - 1) % CurrentCardCount;

        if (CurrentSelectedCardIdx < 0) CurrentSelectedCardIdx = CurrentCardCount + CurrentSelectedCardIdx;
        if (OnSwipeComplete != null) OnSwipeComplete();
    }

    /// <summary>
    /// 선택된 카드의 오프셋만큼리턴
    /// </summary>
    /// <param name="CardIdx"></param>
    /// <returns></returns>
    private int  GetCardOffsetFromSelectedCard(int CardIdx)
    {
        // Signed slot distance of a card from the middle slot: negative to the left, positive to
        // the right and 0 for the selected card. ControlAllCardDepth uses it for the draw order.
        MoveTransitionData CurrentMoveTransition = AllMoveTransitionData[CurrentCardCount - 1];
        int MoveTransitionIdx                    = ConvertCardIndexToCurrentMoveTransitionIndex(CurrentMoveTransition , CardIdx);

        return MoveTransitionIdx - CurrentMoveTransition.MidIdx;
    }




}
