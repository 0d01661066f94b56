/*
 * Lays out up to five card views as a horizontal carousel centred on a selected card, and lets a
 * touch drag step the selection one card left or right with wrap-around. Awake builds the card
 * views, measures their width and precomputes one slot table per possible card count. Each frame,
 * Update ticks a small state machine that drives CurrentMoveRatio. It then places every card by
 * blending between its own slot and a neighbour's slot, adds a bounce to the selected card and
 * reorders siblings so the cards overlap correctly. ReadyAllCards must run before any card is
 * shown: until then CurrentCardCount is zero and the per-frame layout touches no card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using common;
using common.util;
using GDS_ClientDefine;

public class UIComponent_BlackCard_SwipeSelector : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	/// <summary>
	/// Sort key that pairs a card with its draw depth; lower depths end up earlier among the
	/// holder's children.
	/// </summary>
	private class CardSortingData
	{
		public int Depth;
		public int CardIndex;
	}
	/// <summary>
	/// Precomputed layout for one card count: a scale, a local x position and an alpha per slot.
	/// MidIndex is the centre slot, where the selected card sits.
	/// </summary>
	private class MoveTransitionData
	{
		public Vector3[] CardMoveTransition_Scale;
		public Vector3[] CardMoveTransition_Pos;
		public float[] CardMoveTransition_Alpha;
		public int MidIndex;
		public void MakeAllArray(int count, float notSelectedCardScale, float selectedCardScale, float cardWidth)
		{
			// Even counts gain a slot so there is a single centre. For example, 4 cards get 5
			// slots with MidIndex 2, so the tables can be longer than the number of cards.
			if (count % 2 == 0)
			{
				count++;
			}
			this.CardMoveTransition_Scale = new Vector3[count];
			this.CardMoveTransition_Pos = new Vector3[count];
			this.CardMoveTransition_Alpha = new float[count];
			this.MidIndex = count / 2;
			if (count % 2 == 0)
			{
				this.MidIndex = count / 2 - 1;
			}
			// Full row width is every slot but the centre at the narrow width, plus the centre at
			// SELECTED_CARD_SCALE; it is halved and negated next so the row is centred on x = 0.
			// Example with 3 slots, scale 0.8 and width 300: 2*240 + 330 = 810, startOffset -405,
			// giving x = -285, 0 and 285 with alpha 0.7, 1 and 0.7.
			float startOffset = (this.CardMoveTransition_Scale.Length - 1) * notSelectedCardScale * cardWidth + SELECTED_CARD_SCALE * cardWidth;
			startOffset *= -0.5f;
			for (int i = 0; i < count; i++)
			{
				if (i < this.MidIndex)
				{
					this.CardMoveTransition_Scale[i] = notSelectedCardScale * Vector3.one;
					// Left of centre, each narrow card's centre lies half a narrow width past the
					// narrow cards before it.
					float locX = (i + 0.5f) * notSelectedCardScale * cardWidth;
					this.CardMoveTransition_Pos[i] = (locX + startOffset) * Vector3.right;
					this.CardMoveTransition_Alpha[i] = 0.7f;
				}
				else if (i > this.MidIndex)
				{
					this.CardMoveTransition_Scale[i] = notSelectedCardScale * Vector3.one;
					// Right of centre, the cards before slot i include the wide centre card, so
					// one narrow width is replaced by the selected width.
					float locX = (i - 0.5f) * notSelectedCardScale * cardWidth + selectedCardScale * cardWidth;
					this.CardMoveTransition_Pos[i] = (locX + startOffset) * Vector3.right;
					this.CardMoveTransition_Alpha[i] = 0.7f;
				}
				else
				{
					this.CardMoveTransition_Scale[i] = SELECTED_CARD_SCALE * Vector3.one;
					// The middle card's position is the width of the narrow cards before it plus
					// half its own width. This uses selectedCardScale, while the scale set on the
					// line above is the constant SELECTED_CARD_SCALE.
					float locX = i * notSelectedCardScale * cardWidth + 0.5f * selectedCardScale * cardWidth;
					this.CardMoveTransition_Pos[i] = (locX + startOffset) * Vector3.right;
					this.CardMoveTransition_Alpha[i] = 1f;
				}
			}
		}
	}
	/// <summary>
	/// Added to the card view's own width in Awake to form CARD_WIDTH, the unit that all slot
	/// positions and drag distances are measured in.
	/// </summary>
	private const float CARD_GAP = 1f;
	private const float SELECTED_CARD_SCALE = 1.1f;
	private const float NOT_SELECTED_CARD_SCALE = 0.8f;
	private const float CHECK_DRAG_TIME = 0.2f;
	private const float CHECK_SWIPE_TIME = 0.19f;
	private const float MIN_SWIPE_DISTANCE = 0.1f;
	/// <summary>
	/// Multiplier on elapsed time for automatic moves, so each one lasts 1 / 4 = 0.25 s.
	/// </summary>
	private const float AUTOMOVESPEED = 4f;
	private const float DRAG_TO_AUTO_MOVE_RATIO = 0.7f;
	private const float DRAG_THRESHOLD = 0.35f;
	/// <summary>
	/// Length in seconds of the bounce played on the selected card after a step;
	/// COMPLETE_ANI_MAX_SCALE scales its height.
	/// </summary>
	private const float COMPLETE_ANI_LENGTH = 0.2f;
	private const float COMPLETE_ANI_MAX_SCALE = 0.15f;
	protected RectTransform HolderRect;
	/// <summary>
	/// Fixed pool of five card views. Its length caps how many cards can be shown and matches the
	/// five tables built in MakeMoveTransition.
	/// </summary>
	protected UIComponent_StarCard_L[] CachedBlackCardList = new UIComponent_StarCard_L[5];
	private float CARD_WIDTH = 300f;
	private float HolderRect_OriginHeight;
	private int CurrentCardCount;
	private int CurrentSelectedCardIdx;
	/// <summary>
	/// Drag progress in card widths: 0 is at rest. At +1 every card has moved into the slot of the
	/// card after it, which ends with the previous card selected; -1 is the reverse.
	/// </summary>
	private float CurrentMoveRatio;
	/// <summary>
	/// Extra uniform scale added on top of the selected card's slot scale during the COMPLETE
	/// bounce.
	/// </summary>
	private float SelectedCardExtraScale;
	protected CallbackEmpty OnSwipeComplete;
	private List<int> _AllPromotionBlackCardList = new List<int>();
	/// <summary>
	/// Reused buffer for ControlAllCardDepth, cleared each time depths are recomputed.
	/// </summary>
	private List<UIComponent_BlackCard_SwipeSelector.CardSortingData> TmpArrayCardSortData = new List<UIComponent_BlackCard_SwipeSelector.CardSortingData>();
	/// <summary>
	/// Sign of CurrentMoveRatio (-1, 0 or 1) when depths were last applied. Starting at -1 makes
	/// the first frame at rest recompute them.
	/// </summary>
	private float MoveRatioSign_LastDepthControl = -1f;
	private bool IsPressed;
	private float StartPressedTime;
	private Vector3 CurrentPointDownPos = Vector3.zero;
	/// <summary>
	/// Latest touch position seen while dragging; SWIPE compares against it to find the direction
	/// of the last movement.
	/// </summary>
	private Vector3 JustBeforeDragPos = Vector3.zero;
	private FlowController_State FlowControl = new FlowController_State();
	/// <summary>
	/// Velocity state shared by every SmoothDamp call on CurrentMoveRatio.
	/// </summary>
	private float CurrentMoveRatioVel;
	/// <summary>
	/// Start and target ratio of the current automatic move. AUTOMOVE_TO also tells COMPLETE and
	/// OnPointerDown which way to step: positive selects the previous card, negative the next, zero
	/// neither.
	/// </summary>
	private float AUTOMOVE_FROM;
	private float AUTOMOVE_TO;
	private float AUTOMOVETIME;
	private float CompleteAniTime;
	/// <summary>
	/// One slot table per card count from 1 to 5, read as AllMoveTransitionData[CurrentCardCount -
	/// 1].
	/// </summary>
	private List<UIComponent_BlackCard_SwipeSelector.MoveTransitionData> AllMoveTransitionData = new List<UIComponent_BlackCard_SwipeSelector.MoveTransitionData>();
	/// <summary>
	/// Order matters here. The cards must exist before their width is read, and CARD_WIDTH must be
	/// final before the slot tables, which bake it into positions, are built.
	/// </summary>
	private void Awake()
	{
		this.HolderRect = base.GetComponent<RectTransform>();
		this.HolderRect_OriginHeight = this.HolderRect.sizeDelta.y;
		this.CacheAllStarcards();
		this.CARD_WIDTH = this.CachedBlackCardList[0].GetStarCardWidth() + CARD_GAP;
		this.MakeMoveTransition();
		this.MakeFlowControl();
	}
	/// <summary>
	/// ApplyMoveTransition resets each card's scale every frame, so UpdateCardSelectedScaleAni must
	/// run after it; its += then never accumulates across frames.
	/// </summary>
	private void Update()
	{
		this.FlowControl.UpdateState();
		this.ApplyMoveTransition();
		this.UpdateCardSelectedScaleAni();
		this.ControlAllCardDepth();
	}
	public void SetEventHandler(CallbackEmpty handler)
	{
		this.OnSwipeComplete = handler;
	}
	/// <summary>
	/// Searches only the active cards; if none matches, the selection stays as it was.
	/// </summary>
	public void SetCurrentSelectedStarCardID(long StarCardInstID)
	{
		for (int i = 0; i < this.CurrentCardCount; i++)
		{
			if (this.CachedBlackCardList[i].GetStarCardInstID() == StarCardInstID)
			{
				this.CurrentSelectedCardIdx = i;
				break;
			}
		}
	}
	public int GetCurrentSelectedStarCardID()
	{
		return this.CachedBlackCardList[this.CurrentSelectedCardIdx].GetStarCardInstID();
	}
	public void ReadyAllCards(int starcardID)
	{
		this.SetAllPromotionBlackCard(starcardID);
	}
	/// <summary>
	/// Activates the first cardCount pooled cards and hides the rest; cardCount must not exceed the
	/// pool size of five.
	/// </summary>
	private void ReadyCards(int cardCount, int selectCardIndex)
	{
		this.CurrentCardCount = cardCount;
		this.CurrentSelectedCardIdx = selectCardIndex;
		for (int i = 0; i < this.CachedBlackCardList.Length; i++)
		{
			if (i < this.CurrentCardCount)
			{
				this.CachedBlackCardList[i].gameObject.SetActive(true);
			}
			else
			{
				this.CachedBlackCardList[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Creates five hidden copies of the card prefab under the holder; passing false to SetParent
	/// keeps the zeroed local position and unit scale.
	/// </summary>
	private void CacheAllStarcards()
	{
		GameObject prefab = UIUtility.CreateComponent_OutGame("UIComponent_StarCard_L");
		for (int i = 0; i < this.CachedBlackCardList.Length; i++)
		{
			GameObject cardObject = UnityEngine.Object.Instantiate(prefab);
			this.CachedBlackCardList[i] = cardObject.GetComponent<UIComponent_StarCard_L>();
			cardObject.transform.localScale = Vector3.one;
			cardObject.transform.localPosition = Vector3.zero;
			cardObject.transform.SetParent(this.HolderRect, false);
			cardObject.SetActive(false);
		}
	}
	/// <summary>
	/// If GameDB has no such card, nothing changes. Otherwise each card ID of its evolve chain
	/// fills the pool in order as a not-owned, grade-01 card, entries beyond five are only logged,
	/// and the first card becomes selected. Example: a chain of 7 fills all five views, logs twice
	/// and shows five cards.
	/// </summary>
	private void SetAllPromotionBlackCard(int starcardID)
	{
		GDS_StarCard starCard = singleton<GameDB>.instance.FindStarCard(starcardID);
		if (starCard != null)
		{
			List<GDS_StarCardEvolve> evolveList = new List<GDS_StarCardEvolve>();
			evolveList = singleton<GameDB>.instance.FindStarCardEvolve(starCard.EvolveID);
			this._AllPromotionBlackCardList.Clear();
			for (int i = 0; i < evolveList.Count; i++)
			{
				this._AllPromotionBlackCardList.Add(evolveList[i].StarCardID);
			}
			for (int j = 0; j < this._AllPromotionBlackCardList.Count; j++)
			{
				if (j < this.CachedBlackCardList.Length)
				{
					this.CachedBlackCardList[j].SetNotOwnedStarCard(this._AllPromotionBlackCardList[j], GDE_StarCardGrade.GDE_STARCARD_GRADE_01);
				}
				else
				{
					log.error("************* Check Logic !!!!");
				}
			}
			int cardCount = Mathf.Min(this._AllPromotionBlackCardList.Count, this.CachedBlackCardList.Length);
			this.ReadyCards(cardCount, 0);
		}
	}
	/// <summary>
	/// Each card is placed by blending by |ratio| between its own slot and the slot of the card
	/// after it (ratio &gt; 0) or before it (ratio &lt; 0). Slot lookups wrap, so the last card
	/// blends toward the first card's slot. Example: at ratio 0.5, the card just before the
	/// selected one is halfway between its left slot and the centre.
	/// </summary>
	private void ApplyMoveTransition()
	{
		float t = Mathf.Abs(this.CurrentMoveRatio);
		for (int i = 0; i < this.CurrentCardCount; i++)
		{
			if (this.CurrentMoveRatio > 0f)
			{
				this.CachedBlackCardList[i].transform.localScale = Vector3.Lerp(this.GetCardCurrentTr_Scale(i), this.GetCardCurrentTr_Scale(i + 1), t);
				this.CachedBlackCardList[i].transform.localPosition = Vector3.Lerp(this.GetCardCurrentTr_Pos(i), this.GetCardCurrentTr_Pos(i + 1), t);
				this.CachedBlackCardList[i].GetStarCardCanvasGroup().alpha = Mathf.Lerp(this.GetCardCurrentTr_Alpah(i), this.GetCardCurrentTr_Alpah(i + 1), t);
			}
			else if (this.CurrentMoveRatio < 0f)
			{
				this.CachedBlackCardList[i].transform.localScale = Vector3.Lerp(this.GetCardCurrentTr_Scale(i), this.GetCardCurrentTr_Scale(i - 1), t);
				this.CachedBlackCardList[i].transform.localPosition = Vector3.Lerp(this.GetCardCurrentTr_Pos(i), this.GetCardCurrentTr_Pos(i - 1), t);
				this.CachedBlackCardList[i].GetStarCardCanvasGroup().alpha = Mathf.Lerp(this.GetCardCurrentTr_Alpah(i), this.GetCardCurrentTr_Alpah(i - 1), t);
			}
			else
			{
				this.CachedBlackCardList[i].transform.localScale = this.GetCardCurrentTr_Scale(i);
				this.CachedBlackCardList[i].transform.localPosition = this.GetCardCurrentTr_Pos(i);
				this.CachedBlackCardList[i].GetStarCardCanvasGroup().alpha = this.GetCardCurrentTr_Alpah(i);
			}
		}
	}
	private void UpdateCardSelectedScaleAni()
	{
		if (this.CurrentSelectedCardIdx >= 0 && this.CurrentSelectedCardIdx < this.CurrentCardCount)
		{
			this.CachedBlackCardList[this.CurrentSelectedCardIdx].transform.localScale += Vector3.one * this.SelectedCardExtraScale;
		}
	}
	/// <summary>
	/// Depths are recomputed only when the sign of CurrentMoveRatio changes. Depth falls by 10 per
	/// step away from the selected card, so the centre card sorts last and draws on top. The offset
	/// itself breaks ties, and the -5 bias sinks the cards on the side the row moves toward.
	/// Example at ratio &gt; 0: offsets 0, -1 and +1 give 1000, 989 and 986, so the left neighbour
	/// entering the centre draws above the right one.
	/// </summary>
	private void ControlAllCardDepth()
	{
		float moveRatioSign = 0f;
		if (!Mathf.Approximately(this.CurrentMoveRatio, 0f))
		{
			moveRatioSign = Mathf.Sign(this.CurrentMoveRatio);
		}
		if (moveRatioSign != this.MoveRatioSign_LastDepthControl)
		{
			this.MoveRatioSign_LastDepthControl = moveRatioSign;
			this.TmpArrayCardSortData.Clear();
			for (int i = 0; i < this.CurrentCardCount; i++)
			{
				int depthBias = 0;
				if (this.CurrentMoveRatio >= 0f)
				{
					if (this.GetCardOffsetFromSelectedCard(i) > 0)
					{
						depthBias = -5;
					}
				}
				else if (this.GetCardOffsetFromSelectedCard(i) < 0)
				{
					depthBias = -5;
				}
				UIComponent_BlackCard_SwipeSelector.CardSortingData item = new UIComponent_BlackCard_SwipeSelector.CardSortingData
				{
					CardIndex = i,
					Depth = this.GetCardOffsetFromSelectedCard(i) - Mathf.Abs(this.GetCardOffsetFromSelectedCard(i)) * 10 + 1000 + depthBias
				};
				this.TmpArrayCardSortData.Add(item);
			}
			this.TmpArrayCardSortData.Sort((UIComponent_BlackCard_SwipeSelector.CardSortingData lhs, UIComponent_BlackCard_SwipeSelector.CardSortingData rhs) => lhs.Depth.CompareTo(rhs.Depth));
			for (int j = 0; j < this.TmpArrayCardSortData.Count; j++)
			{
				int cardIndex = this.TmpArrayCardSortData[j].CardIndex;
				this.CachedBlackCardList[cardIndex].gameObject.transform.SetSiblingIndex(j);
			}
		}
	}
	/// <summary>
	/// READY waits for a press and DRAG follows the finger. DRAG_AUTO_MOVE and SWIPE ease to a
	/// target ratio, COMPLETE commits the step and plays the bounce, and RESET clears input state
	/// and returns to READY.
	/// </summary>
	private void MakeFlowControl()
	{
		this.FlowControl.AddState("READY", null, delegate
		{
			this.State_READY_OnUpdate();
		}, null);
		this.FlowControl.AddState("DRAG", null, delegate
		{
			this.State_DRAG_OnUpdate();
		}, null);
		this.FlowControl.AddState("DRAG_AUTO_MOVE", delegate
		{
			this.State_DRAG_AUTO_MOVE_OnEnter();
		}, delegate
		{
			this.State_DRAG_AUTO_MOVE_OnUpdate();
		}, null);
		this.FlowControl.AddState("SWIPE", delegate
		{
			this.State_SWIPE_OnEnter();
		}, delegate
		{
			this.State_SWIPE_OnUpdate();
		}, null);
		this.FlowControl.AddState("COMPLETE", delegate
		{
			this.State_COMPLETE_OnEnter();
		}, delegate
		{
			this.State_COMPLETE_OnUpdate();
		}, null);
		this.FlowControl.AddState("RESET", delegate
		{
			this.State_RESET_OnEnter();
		}, null, null);
	}
	private void State_READY_OnUpdate()
	{
		if (this.IsPressed)
		{
			this.FlowControl.ChangeState("DRAG");
		}
	}
	/// <summary>
	/// Follows the finger with 0.05 s smoothing toward its offset in card widths. The drag is
	/// handed to auto-move once it passes 0.7 of a card, or when the finger lifts. Example: a
	/// finger 150 units right with CARD_WIDTH 300 targets 0.5.
	/// </summary>
	private void State_DRAG_OnUpdate()
	{
		if (this.IsPressed)
		{
			Vector3 dragDelta = this.GetInputPos() - this.CurrentPointDownPos;
			this.JustBeforeDragPos = this.GetInputPos();
			this.CurrentMoveRatio = Mathf.SmoothDamp(this.CurrentMoveRatio, dragDelta.x / this.CARD_WIDTH, ref this.CurrentMoveRatioVel, 0.05f);
			if (Mathf.Abs(this.CurrentMoveRatio) >= 0.7f)
			{
				this.FlowControl.ChangeState("DRAG_AUTO_MOVE");
			}
		}
		else
		{
			this.FlowControl.ChangeState("DRAG_AUTO_MOVE");
		}
	}
	/// <summary>
	/// Past 0.35 of a card in either direction the move completes to ±1; otherwise it snaps back to
	/// 0. For example, a release at 0.4 goes to 1, and one at 0.3 returns to 0.
	/// </summary>
	private void State_DRAG_AUTO_MOVE_OnEnter()
	{
		this.AUTOMOVETIME = 0f;
		this.AUTOMOVE_FROM = this.CurrentMoveRatio;
		if (this.CurrentMoveRatio < -0.35f)
		{
			this.AUTOMOVE_TO = -1f;
		}
		else if (this.CurrentMoveRatio > 0.35f)
		{
			this.AUTOMOVE_TO = 1f;
		}
		else
		{
			this.AUTOMOVE_TO = 0f;
		}
	}
	/// <summary>
	/// Eases from AUTOMOVE_FROM to AUTOMOVE_TO over 0.25 s through the same SmoothDamp; the last
	/// frame sets the target exactly and enters COMPLETE.
	/// </summary>
	private void State_DRAG_AUTO_MOVE_OnUpdate()
	{
		this.AUTOMOVETIME += Time.deltaTime;
		float processTime = this.AUTOMOVETIME * AUTOMOVESPEED;
		if (processTime < 1f)
		{
			this.CurrentMoveRatio = Mathf.SmoothDamp(this.CurrentMoveRatio, UIComponent_BlackCard_SwipeSelector.MoveEase(this.AUTOMOVE_FROM, this.AUTOMOVE_TO, processTime), ref this.CurrentMoveRatioVel, 0.05f);
		}
		else
		{
			this.CurrentMoveRatio = this.AUTOMOVE_TO;
			this.FlowControl.ChangeState("COMPLETE");
		}
	}
	/// <summary>
	/// Aims for a full step in the direction the finger moved since the last DRAG frame; zero
	/// movement counts as rightward.
	/// </summary>
	private void State_SWIPE_OnEnter()
	{
		this.AUTOMOVETIME = 0f;
		this.AUTOMOVE_FROM = this.CurrentMoveRatio;
		float flickDeltaX = (this.GetInputPos() - this.JustBeforeDragPos).x;
		if (flickDeltaX < 0f)
		{
			this.AUTOMOVE_TO = -1f;
		}
		else
		{
			this.AUTOMOVE_TO = 1f;
		}
	}
	private void State_SWIPE_OnUpdate()
	{
		this.AUTOMOVETIME += Time.deltaTime;
		float processTime = this.AUTOMOVETIME * AUTOMOVESPEED;
		if (processTime < 1f)
		{
			this.CurrentMoveRatio = Mathf.SmoothDamp(this.CurrentMoveRatio, UIComponent_BlackCard_SwipeSelector.MoveEase(this.AUTOMOVE_FROM, this.AUTOMOVE_TO, processTime), ref this.CurrentMoveRatioVel, 0.05f);
		}
		else
		{
			this.CurrentMoveRatio = this.AUTOMOVE_TO;
			this.FlowControl.ChangeState("COMPLETE");
		}
	}
	/// <summary>
	/// At ratio ±1 every card already sits in its neighbour's slot, so zeroing the ratio and
	/// shifting the selection by one leaves the picture unchanged. With a target of 0 no step is
	/// taken, but the sound and bounce still play.
	/// </summary>
	private void State_COMPLETE_OnEnter()
	{
		this.CurrentMoveRatio = 0f;
		if (this.AUTOMOVE_TO > 0f)
		{
			this.SelectPreCard();
		}
		else if (this.AUTOMOVE_TO < 0f)
		{
			this.SelectNextCard();
		}
		this.CompleteAniTime = 0f;
		PlaySound_UI.Play(PlaySound_UI.UISoundType.SLIDE_STARCARD, false);
	}
	/// <summary>
	/// PingPong over 0.1 rises and then falls back, so the extra scale peaks at 0.1 * 5 * 0.15 =
	/// 0.075 at 0.1 s and returns to 0 at 0.2 s.
	/// </summary>
	private void State_COMPLETE_OnUpdate()
	{
		this.CompleteAniTime += Time.deltaTime;
		if (this.CompleteAniTime >= COMPLETE_ANI_LENGTH)
		{
			this.SelectedCardExtraScale = 0f;
			this.FlowControl.ChangeState("RESET");
		}
		else
		{
			float pingScale = 5f;
			this.SelectedCardExtraScale = Mathf.PingPong(Mathf.Clamp(this.CompleteAniTime, 0f, COMPLETE_ANI_LENGTH), 0.1f) * pingScale * COMPLETE_ANI_MAX_SCALE;
		}
	}
	/// <summary>
	/// Entering RESET passes straight on to READY.
	/// </summary>
	private void State_RESET_OnEnter()
	{
		this.IsPressed = false;
		this.CurrentPointDownPos = Vector3.zero;
		this.StartPressedTime = 0f;
		this.CurrentMoveRatio = 0f;
		this.FlowControl.ChangeState("READY");
	}
	/// <summary>
	/// Quadratic ease-out: start + (end - start) * val * (2 - val). For example, val 0.5 gives 75%
	/// of the way.
	/// </summary>
	private static float MoveEase(float start, float end, float val)
	{
		end -= start;
		return -end * val * (val - 2f) + start;
	}
	/// <summary>
	/// A press during an unfinished movement ends it at once: the ratio is zeroed, the step implied
	/// by AUTOMOVE_TO is applied, and the machine returns to READY. On the next frame, READY sees
	/// the press and starts a new drag.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		this.IsPressed = true;
		this.CurrentPointDownPos = this.GetInputPos();
		this.StartPressedTime = Time.realtimeSinceStartup;
		if (!Mathf.Approximately(this.CurrentMoveRatio, 0f))
		{
			this.CurrentMoveRatio = 0f;
			this.SelectedCardExtraScale = 0f;
			if (this.AUTOMOVE_TO > 0f)
			{
				this.SelectPreCard();
			}
			else if (this.AUTOMOVE_TO < 0f)
			{
				this.SelectNextCard();
			}
			this.FlowControl.ChangeState("READY");
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		this.IsPressed = false;
	}
	/// <summary>
	/// Screen position of the first touch; mouse input is not read here.
	/// </summary>
	private Vector3 GetInputPos()
	{
		return Input.GetTouch(0).position;
	}
	private void MakeMoveTransition()
	{
		for (int i = 1; i <= 5; i++)
		{
			UIComponent_BlackCard_SwipeSelector.MoveTransitionData moveTransitionData = new UIComponent_BlackCard_SwipeSelector.MoveTransitionData();
			moveTransitionData.MakeAllArray(i, NOT_SELECTED_CARD_SCALE, SELECTED_CARD_SCALE, this.CARD_WIDTH);
			this.AllMoveTransitionData.Add(moveTransitionData);
		}
	}
	private Vector3 GetCardCurrentTr_Scale(int index)
	{
		UIComponent_BlackCard_SwipeSelector.MoveTransitionData moveTransitionData = this.AllMoveTransitionData[this.CurrentCardCount - 1];
		int transitionIndex = this.ConvertCardIndexToCurrentMoveTransitionIndex(moveTransitionData, index);
		return moveTransitionData.CardMoveTransition_Scale[transitionIndex];
	}
	private Vector3 GetCardCurrentTr_Pos(int index)
	{
		UIComponent_BlackCard_SwipeSelector.MoveTransitionData moveTransitionData = this.AllMoveTransitionData[this.CurrentCardCount - 1];
		int transitionIndex = this.ConvertCardIndexToCurrentMoveTransitionIndex(moveTransitionData, index);
		return moveTransitionData.CardMoveTransition_Pos[transitionIndex];
	}
	private float GetCardCurrentTr_Alpah(int index)
	{
		UIComponent_BlackCard_SwipeSelector.MoveTransitionData moveTransitionData = this.AllMoveTransitionData[this.CurrentCardCount - 1];
		int transitionIndex = this.ConvertCardIndexToCurrentMoveTransitionIndex(moveTransitionData, index);
		return moveTransitionData.CardMoveTransition_Alpha[transitionIndex];
	}
	/// <summary>
	/// Rotates card indices so the selected card lands on MidIndex, wrapping with a non-negative
	/// modulo. Example with 5 cards, MidIndex 2 and card 4 selected: card 4 maps to slot 2, and
	/// card 0 maps to (0 - 2) % 5 = -2, corrected to 3.
	/// </summary>
	private int ConvertCardIndexToCurrentMoveTransitionIndex(UIComponent_BlackCard_SwipeSelector.MoveTransitionData transitionData, int index)
	{
		int indexShift = transitionData.MidIndex - this.CurrentSelectedCardIdx;
		int transitionIndex = (index + indexShift) % this.CurrentCardCount;
		if (transitionIndex < 0)
		{
			transitionIndex = this.CurrentCardCount + transitionIndex;
		}
		return transitionIndex;
	}
	/// <summary>
	/// Both step methods wrap the index and then call the handler set through SetEventHandler.
	/// </summary>
	private void SelectNextCard()
	{
		this.CurrentSelectedCardIdx = (this.CurrentSelectedCardIdx + 1) % this.CurrentCardCount;
		if (this.OnSwipeComplete != null)
		{
			this.OnSwipeComplete();
		}
	}
	private void SelectPreCard()
	{
		// C# % keeps the sign, so -1 is folded back to the last card below.
		this.CurrentSelectedCardIdx = (this.CurrentSelectedCardIdx - 1) % this.CurrentCardCount;
		if (this.CurrentSelectedCardIdx < 0)
		{
			this.CurrentSelectedCardIdx = this.CurrentCardCount + this.CurrentSelectedCardIdx;
		}
		if (this.OnSwipeComplete != null)
		{
			this.OnSwipeComplete();
		}
	}
	/// <summary>
	/// Signed slot distance from the centre: negative left of the selected card, positive right of
	/// it.
	/// </summary>
	private int GetCardOffsetFromSelectedCard(int cardIndex)
	{
		UIComponent_BlackCard_SwipeSelector.MoveTransitionData moveTransitionData = this.AllMoveTransitionData[this.CurrentCardCount - 1];
		int transitionIndex = this.ConvertCardIndexToCurrentMoveTransitionIndex(moveTransitionData, cardIndex);
		return transitionIndex - moveTransitionData.MidIndex;
	}
}
