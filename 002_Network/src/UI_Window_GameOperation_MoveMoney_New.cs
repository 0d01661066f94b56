/*
 * Plays the money-transfer animation for a give, take or take-and-give game operation, then hides
 * the window when it ends. ParseParamAndStartAni decodes the parameters into from and to lists of
 * TakeGiveMoneyInfo. When the operation lists only one side, it fills the other side with a single
 * summed entry. It then picks a money stack by the total and hands both lists, the money text and
 * this window to the stack's MoveMoney, with OnAniComplete as the callback. InitWindow must run
 * first, because it fills the stack and pile dictionaries and links the money text that this path
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;

using GDS_ClientDefine;

using common.logic.game;

public class UI_Window_GameOperation_MoveMoney_New : UI_Window_GameOperation
{
    /// <summary>
    /// Stack chosen for the current operation; it is set in ParseParamAndStartAni and stays visible
    /// until OnAniComplete hides every stack.
    /// </summary>
    protected GameMoneyStack CurStack;
    /// <summary>
    /// One stack per amount type, filled from the GameMoneyStacks child at init; when two children
    /// share a type, the first one found is kept.
    /// </summary>
    protected Dictionary<GameMoneyStack.MoneyAmountType, GameMoneyStack> GameMoneyStacks = new Dictionary<GameMoneyStack.MoneyAmountType, GameMoneyStack>();

    /// <summary>
    /// Piles keyed by board position, filled from MoneyPileHolder; if positions repeat, only the
    /// first pile is kept.
    /// </summary>
    protected Dictionary<GameDefine.BoardPosition, UIComponent_GameOperation_MoveMoneyWindow_MoneyPile> MoneyPiles = new Dictionary<GameDefine.BoardPosition, UIComponent_GameOperation_MoveMoneyWindow_MoneyPile>();

    protected UILinker CompLinker;
    public GameObject Go_MoneyTextParent;
    protected UIComponent_MoneyText MoneyText;

    /// <summary>
    /// Source and destination entries of the current transfer; both are cleared at the start of
    /// every operation, so entries never carry over.
    /// </summary>
    private List<TakeGiveMoneyInfo> MoneyInfo_From = new List<TakeGiveMoneyInfo>();
    private List<TakeGiveMoneyInfo> MoneyInfo_To = new List<TakeGiveMoneyInfo>();
    private WhatMoney MoneyReason;
       
    public UI_Window_GameOperation_MoveMoney_New()
        : base(RenneRa.Window.WindowID.GAMEOPERATION_MOVE_MONEY)
    {
    }

    protected override void ParseParamAndStartAni(List<long> Params)
    {
        MoneyInfo_From.Clear();
        MoneyInfo_To.Clear();
        
        // For GIVE_MONEY only the recipients arrive, so the source becomes one entry holding their
        // sum; for example, recipients of 100 and 250 give a source entry of 350.
        if (OptID == GameOperationID.GIVE_MONEY)
        {
            GameOperationParam.ParseParam_GIVE_MONEY(Params, ref MoneyReason, ref MoneyInfo_To);
            long amount = 0;
            for (int i = 0; i < MoneyInfo_To.Count; ++i)
            {
                amount += MoneyInfo_To[i].Amount;
            }
            MoneyInfo_From.Add(new TakeGiveMoneyInfo(0, amount, 0, 0));
        }
        else if (OptID == GameOperationID.TAKE_MONEY)
        {
            // TAKE_MONEY mirrors GIVE_MONEY: the payers are parsed, and the single destination
            // entry carries their summed amount.
            GameOperationParam.ParseParam_TAKE_MONEY(Params, ref MoneyReason, ref MoneyInfo_From);
            long amount = 0;
            for (int i = 0; i < MoneyInfo_From.Count; ++i)
            {
                amount += MoneyInfo_From[i].Amount;
            }
            MoneyInfo_To.Add(new TakeGiveMoneyInfo(0, amount, 0, 0));
        }
        else if (OptID == GameOperationID.TAKEGIVE_MONEY)
        {
            // TAKEGIVE_MONEY supplies both sides explicitly, so no aggregate entry is built.
            GameOperationParam.ParseParam_TAKEGIVE_MONEY(Params, ref MoneyReason, ref MoneyInfo_From, ref MoneyInfo_To);
        }
        
       // The total is summed from the source side, which for GIVE and TAKE equals the aggregate
       // built above; an OptID matching none of the branches leaves both lists empty and the total
       // at zero.
       long total_amount = 0;
        for (int i = 0; i < MoneyInfo_From.Count; ++i)
        {
            total_amount += MoneyInfo_From[i].Amount;
        }
        // GetMoneyType yields VERY_BIG for any amount, so a VERY_BIG stack must be registered;
        // GetStack indexes the dictionary directly and throws KeyNotFoundException when that key
        // is absent.
        CurStack = GetStack(GetMoneyType(total_amount));
        CurStack.gameObject.SetActive(true);
        
        // The money text parent starts hidden; its transform and the money text are passed to
        // MoveMoney together with both lists.
        Go_MoneyTextParent.SetActive(false);
        CurStack.MoveMoney(OptID, OnAniComplete, Go_MoneyTextParent.transform, MoneyText, this, MoneyInfo_From, MoneyInfo_To);
        // The money message shows while the animation plays and is hidden again in OnAniComplete.
        AbstractGlobalInstance<GameUI>.Get().InformationUI_ShowMoneyMessage(MoneyReason, total_amount);
    }

    /// <summary>
    /// Callback given to MoveMoney: it ends the animation, hides all stacks so the next operation
    /// shows only its own, closes the window and hides the money message.
    /// </summary>
    private void OnAniComplete()
    {
        OnEndAnim();
        
        DeactiveAllStack();
        AbstractGlobalInstance<WindowInGameManager>.Get().HideWindowInGame(WndID);

        AbstractGlobalInstance<GameUI>.Get().InformationUI_HideMoneyMessage();
    }

    private GameMoneyStack GetStack(GameMoneyStack.MoneyAmountType Type)
    {
        return GameMoneyStacks[Type];
    }

    /// <summary>
    /// Returns VERY_BIG regardless of Amount.
    /// </summary>
    private GameMoneyStack.MoneyAmountType GetMoneyType(long Amount)
    {
        return GameMoneyStack.MoneyAmountType.VERY_BIG;
    }

    private void DeactiveAllStack()
    {
        foreach (KeyValuePair<GameMoneyStack.MoneyAmountType, GameMoneyStack> pair in GameMoneyStacks)
        {
            pair.Value.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Requires a child named GameMoneyStacks; only its direct children that carry a GameMoneyStack
    /// component are registered.
    /// </summary>
    private void InitGameMoneyStacks()
    {
        Transform GameMoneyStackParent = transform.FindChild("GameMoneyStacks");
        for (int i = 0; i < GameMoneyStackParent.childCount; ++i)
        {
            GameMoneyStack stack = GameMoneyStackParent.GetChild(i).GetComponent<GameMoneyStack>();
            if (stack != null)
            {
                AddGameMoneyStack(stack);
            }
        }
    }

    private void AddGameMoneyStack(GameMoneyStack stack)
    {
        if (!GameMoneyStacks.ContainsKey(stack.AmountType))
        {
            GameMoneyStacks.Add(stack.AmountType, stack);
        }
    }

    /// <summary>
    /// Per-item put and get animation time in seconds by amount type: 0.08 for BIG, 0.06 for
    /// VERY_BIG and 0.1 for any other type.
    /// </summary>
    private float PutGetAniTime(GameMoneyStack.MoneyAmountType amount_type)
    {
        if (amount_type == GameMoneyStack.MoneyAmountType.BIG)
        {
            return 0.08f;
        }
        else if (amount_type == GameMoneyStack.MoneyAmountType.VERY_BIG)
        {
            return 0.06f;
        }

        return 0.1f;
    }

    /// <summary>
    /// Requires a child named MoneyPileHolder; each direct child with a pile component is
    /// registered under its BoardPos.
    /// </summary>
    private void InitMoneyPile()
    {
        Transform MoneyPileHolder = transform.FindChild("MoneyPileHolder");

        for (int i = 0; i < MoneyPileHolder.childCount; ++i)
        {
            UIComponent_GameOperation_MoveMoneyWindow_MoneyPile pile = MoneyPileHolder.GetChild(i).GetComponent<UIComponent_GameOperation_MoveMoneyWindow_MoneyPile>();
            if (pile != null && !MoneyPiles.ContainsKey(pile.BoardPos))
            {
                MoneyPiles.Add(pile.BoardPos, pile);
            }
        }
    }

    /// <summary>
    /// Returns the pile at the player's board position, or null when the player manager returns no
    /// player for WhoID; a position with no registered pile throws KeyNotFoundException.
    /// </summary>
    public UIComponent_GameOperation_MoveMoneyWindow_MoneyPile GetMoneyPile(long WhoID)
    {
        GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetPlayer(WhoID);
        if (player != null)
        {
            return MoneyPiles[player.BoardPos];
        }

        return null;
    }

    /// <summary>
    /// Stacks are registered and hidden before the piles and the linker; MoneyText is resolved by
    /// the name Money from the linked components, so LinkAllComponent has to run before it.
    /// </summary>
    protected override void InitWindow()
    {
        InitGameMoneyStacks();
        DeactiveAllStack();
        
        InitMoneyPile();

        CompLinker = GetComponent<UILinker>();
        CompLinker.LinkAllComponent();

        MoneyText = Helper_Linker.GetMoneyText(CompLinker, "Money");

        base.InitWindow();
    }

    /// <summary>
    /// Plays the incentive system voice for INCENTIVE; every other reason plays nothing.
    /// </summary>
    private void SayMoney(WhatMoney why)
    {
        switch (why)
        {
            case WhatMoney.INCENTIVE:
            {
                PlaySound_Voice.Play_SystemVoice(PlaySound_Voice.VoiceType.SYSTEM_STARTPOS_GET_INCENTIVE);
                break;
            }
        }
    }

}
