/*
 * Represents one player on the board as a Unity component that reads almost all of its data live
 * from the GameStatus held by GameManager, looking it up by UserID on every access.
 * CreateGamePlayer builds the GameObject and its model, and registers a dice with GameDiceManager
 * under the account uid, so UserID must be set before any data property, Dice or SetBoardPos is
 * used. Each frame, Update reapplies renderer depth when the block or turn order changes and hides
 * the model once the player is bankrupt. Movement helpers walk the map's NextBlock and PreBlock
 * chain starting from the current block id.
 */
using UnityEngine;
using Core;
using common.logic.game;
using System.Collections.Generic;
using common.dto.game;

public class GamePlayer : MonoBehaviour {

    /// <summary>
    /// Last turn order received through OnTurnPlayerChanged; UpdateSortingOrder compares it with
    /// the cached value to decide whether depth must be reapplied.
    /// </summary>
    private int _LastTurnOrder = -1;

    /// <summary>
    /// Assigned by SetChangeMoneyCallback and invoked directly by OnChangeMoney, so it must be set
    /// before any money change is reported.
    /// </summary>
    protected CallbackChangeMoney ChangeMoneyCallback;

    public delegate void CallbackChangeMoney(long BeforeMoney, long AfterMoney);

    /// <summary>
    /// Cache of the block id and turn order last passed to Model.ControlRendererDepth, so depth is
    /// pushed only when one of them changes.
    /// </summary>
    private int CurrentSortingOrder_BlockID;
    private int CurrentSortingOrder_TurnOrder = -1;

    /// <summary>
    /// While true, UpdateSortingOrder does nothing, leaving depth to ControlDepthForMoving.
    /// </summary>
    private bool IsMovingPlayer = false;

    public long UserID { get; protected set; }
    /// <summary>
    /// 플레이어 모델
    /// </summary>
    public GamePlayerModelBase Model { get; set; }

    public GameDefine.BoardPosition BoardPos { get; protected set; }

    /// <summary>
    /// 플레이어 생성
    /// </summary>
    /// <param name="UserInfo">유저 정보</param>
    /// <param name="parent">UI 배치</param>
    /// <returns>생성한 플레이어</returns>
    public static GamePlayer CreateGamePlayer(common.dto.game.user_info UserInfo, Transform parent)
    {
        GameObject player_gameobject = new GameObject(UserInfo.name);

        GamePlayer player = player_gameobject.AddComponent<GamePlayer>();

        // Set first because the model, the dice lookup and every data property below find this
        // player's records by UserID.
        player.SetUserID(UserInfo.account_uid);

        GDS_ClientDefine.GDS_Character gds_character = common.util.singleton<common.GameDB>.instance.FindCharacter(UserInfo.character_id);

        player.Model = GamePlayerModel.CreateGamePlayerModel(player, UserInfo.team_color, gds_character.ModelName, player.gameObject.transform, 0);

        GDS_ClientDefine.GDS_Dice gds_dice = common.util.singleton<common.GameDB>.instance.FindDice(UserInfo.dice_id);

        // The dice is parented under the dice manager rather than the player and registered by
        // account_uid; the Dice property and SetBoardPos fetch it back through UserID.
        GameDice dice = GameDice.CreateGameDice(gds_dice.ModelName, gds_dice.ID, AbstractGlobalInstance<GameDiceManager>.Get().transform);

        AbstractGlobalInstance<GameDiceManager>.Get().AddDice(UserInfo.account_uid, dice);

        player_gameobject.transform.SetParent(parent, false);

        // The player is placed at x = -10000 in its parent's local space at creation, until Move
        // sets a world position.
        player_gameobject.transform.localPosition = new Vector3(-10000, 0, 0);

        return player;
    }

    /// <summary>
    /// Runs the sorting check before the bankruptcy check every frame; both read shared game status
    /// rather than local state.
    /// </summary>
    void Update()
    {
        UpdateSortingOrder();

        CheckBankruptcy();
    }

    public GameDice Dice
    {
        get
        {
            // The dice is not stored on the player; every access asks GameDiceManager for the
            // entry registered under UserID.
            return AbstractGlobalInstance<GameDiceManager>.Get().GetDice(UserID);
        }
    }

    public void SetUserID(long UserID)
    {
        this.UserID = UserID;
    }

    public Vector3 GetPos()
    {
        return transform.position;
    }

    #region Move
    /// <summary>
    /// 위치 이동
    /// </summary>
    /// <param name="vPos">목적지 위치</param>
    public void Move(Vector3 vPos)
    {
        transform.position = vPos;
    }

    /// <summary>
    /// 다음 블럭으로 이동
    /// </summary>
    public void MoveNextBlockID()
    {
        // Writes into the shared status entry rather than moving the transform; UpdateSortingOrder
        // picks up the new block id on the next frame unless the player is flagged as moving.
        PlayerStatus.current_block_id = GetCurrentBlock().NextBlock.BlockID;
    }

    /// <summary>
    /// 이전 블록으로 이동
    /// </summary>
    public void MovePreBlockID()
    {
        PlayerStatus.current_block_id = GetCurrentBlock().PreBlock.BlockID;
    }

    public BlockBase GetCurrentBlock()
    {
        // Resolves the block from the status entry's current_block_id, so the PlayerStatus entry
        // for this UserID must exist.
        return AbstractGlobalInstance<GameMapManager>.Get().GetBlock(current_block_id);
    }

    /// <summary>
    /// 현재 블럭에서 step만큼 이동후 블럭
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    public BlockBase GetForwardBlock(int step)
    {
        // A step of zero or less returns the current block; step 3 follows NextBlock three times.
        int forwardStep = step;

        BlockBase NowBlock = GetCurrentBlock();

        while (forwardStep > 0)
        {
            NowBlock = NowBlock.NextBlock;
            forwardStep--;
        }

        return NowBlock;
    }

    /// <summary>
    /// 목표 위치별로 걸려야하는 스텝 수
    /// </summary>
    /// <param name="DestBlockID"></param>
    /// <returns></returns>
    public int CalculateBlockStep(int DestBlockID)
    {
        // Counts NextBlock hops and returns at least 1: if the blocks after the current one are B
        // then C and C is the destination, TempBlock starts at B with 1, moves to C with 2, and 2
        // is returned.
        int forwardStep = 1;

        BlockBase TempBlock = GetCurrentBlock().NextBlock;

        if (TempBlock.BlockID != DestBlockID)
        {
            while (TempBlock.BlockID != DestBlockID)
            {
                TempBlock = TempBlock.NextBlock;
                forwardStep++;
            }
        }

        return forwardStep;
    }

    public int CalculateBlockStep_Backward(int DestBlockID)
    {
        // Same count as CalculateBlockStep but along PreBlock; the variable named forwardStep
        // holds the backward hop count.
        int forwardStep = 1;

        BlockBase TempBlock = GetCurrentBlock().PreBlock;

        if (TempBlock.BlockID != DestBlockID)
        {
            while (TempBlock.BlockID != DestBlockID)
            {
                TempBlock = TempBlock.PreBlock;
                forwardStep++;
            }
        }

        return forwardStep;
    }
    #endregion Move

    public void OnTurnPlayerChanged(int ChangedTurnOrder)
    {
        // Stored so that UpdateSortingOrder reapplies depth with the new order on the next frame;
        // only order 0 spawns the Fx_Player_MyTurn effect.
        _LastTurnOrder = ChangedTurnOrder;
        Model.OnTurnPlayerChanged(ChangedTurnOrder);
        if (ChangedTurnOrder == 0)
        {
            CreateEffect("Fx_Player_MyTurn");
        }
    }

    private void CheckBankruptcy()
    {
        // Bankruptcy is ignored before the game has started.
        if (AbstractGlobalInstance<GameManager>.Get().IsGameStarted == false)
        {
            return;
        }
        
        // The activeInHierarchy check means SetActive(false) is issued once; nothing here
        // reactivates the model.
        if (UserInfo.bankruptcy && Model.gameObject.activeInHierarchy)
        {
            Model.gameObject.SetActive(false);
        }
    }

    #region Setter
    public void SetBoardPos(GameDefine.BoardPosition BPos)
    {
        BoardPos = BPos;
        // Keeps the dice throw location in step with the board position; it requires a dice
        // registered under UserID, which CreateGamePlayer provides.
        AbstractGlobalInstance<GameDiceManager>.Get().GetDice(UserID).SetThrowLocation(BPos);
    }
    public void SetChangeMoneyCallback(CallbackChangeMoney callback)
    {
        ChangeMoneyCallback = callback;
    }
    #endregion Setter

    #region Money
    /// <summary>
    /// 돈 변경시 콜백
    /// </summary>
    /// <param name="BeforeMoney">마지막 소유 돈</param>
    /// <param name="AfterMoney">최종적으로 소유한 돈</param>
    public void OnChangeMoney(long BeforeMoney, long AfterMoney)
    {
        ChangeMoneyCallback.Invoke(BeforeMoney, AfterMoney);
    }
    #endregion Money
    #region User Data
    protected common.dto.game.user_info UserInfo
    {
        get
        {
            // Fetched anew on every access by casting GameManager's GameStatus and looking up
            // UserID, so all user-data, character and dice properties reflect current server data
            // and repeat the lookup each time.
            return ((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).GetUserInfo(UserID);
        }
    }
    public string Name
    {
        get
        {
            return UserInfo.name;
        }
    }


    public long Poly
    {
        get
        {
            return UserInfo.poly;
        }
    }

    public bool IsBankruptcy
    {
        get
        {
            return UserInfo.bankruptcy;
        }
    }

    public bool IsAutoPlay
    {
        get
        {
            return UserInfo.is_auto_play;
        }
    }

    #endregion User Data

    #region Character
    public int CharacterID
    {
        get
        {
            return UserInfo.character_id;
        }
    }

    public int CharacterExp
    {
        get
        {
            return UserInfo.account_exp;
        }
    }

    public int GetCharacterOption(GDE_Option optkey)
    {
        return option_extension.GetOptionValue(UserInfo.character_options, optkey);
    }
    #endregion Character

    #region Dice
    public int DiceID
    {
        get
        {
            return UserInfo.dice_id;
        }
    }

    public int DiceLv
    {
        get
        {
            return UserInfo.dice_lvl;
        }
    }

    public int GetDiceOption(GDE_Option optkey)
    {
        return option_extension.GetOptionValue(UserInfo.dice_options, optkey);
    }

    public int GetDiceAndCharacterOptionPoint(GDE_Option optkey)
    {
        // Sums the dice and character points for the same option key.
        return GetDiceOption(optkey) + GetCharacterOption(optkey);
    }

    /// <summary>
    /// 주사위와 캐릭터 효과 퍼센테이지계산
    /// 
    /// 주사위와 캐릭터 옵션 점수가 합산되어 그에 맞는 효과를 계산합니다.
    /// 비율에 100을 곱한 값을 반환합니다.
    /// </summary>
    /// <param name="optkey"></param>
    /// <returns></returns>
    public float GetDiceAndCharacterOptionPercent(GDE_Option optkey)
    {
        // The combined point total is converted to a rate against a per-option cap, scaled by 100,
        // then passed through AdjustRate. For example, Option_Poly with 10 dice points and 5
        // character points gives PointToRate(15, 240f) * 100. Options not listed keep a cap of 0.
        int OptionPoint = GetDiceAndCharacterOptionPoint(optkey);

        float Max_RatePoint = 0;

        switch (optkey)
        {
            case GDE_Option.Option_Money:
                Max_RatePoint = 480f;
                break;
            case GDE_Option.Option_Poly:
                Max_RatePoint = 240f;
                break;
            case GDE_Option.Option_RaceMove:
                Max_RatePoint = 0.5f;
                break;
            case GDE_Option.Option_RaceMaxMove:
                Max_RatePoint = 0.5f;
                break;
            case GDE_Option.Option_RollDice:
                Max_RatePoint = 0.25f;
                break;
            case GDE_Option.Option_ExRollDice:
                Max_RatePoint = 0.25f;
                break;
            case GDE_Option.Option_PaymentRate:
                Max_RatePoint = 0.5f;
                break;
            case GDE_Option.Option_PaymentCutRate:
                Max_RatePoint = 1.25f;
                break;
            default:
                break;
        }

        return GameFormula.AdjustRate(GameFormula.PointToRate(OptionPoint, Max_RatePoint) * 100f);
    }
    #endregion Dice

    #region Star Card
    public common.dto.game.star_card GetStarCard(long InstanceID)
    {
        // Linear search by id_instance over all_star_cards; null when no card matches.
        for (int i = 0; i < UserInfo.all_star_cards.Count; ++i)
        {
            if (UserInfo.all_star_cards[i].id_instance == InstanceID)
            {
                return UserInfo.all_star_cards[i];
            }
        }
        return null;
    }

    public int GetStarCardOptionPoint(long StarcardInstanceID, GDE_StarCardOption starCardOption)
    {
        common.dto.game.star_card scard = GetStarCard(StarcardInstanceID);

        // A missing card yields 0 points.
        if (scard != null)
        {
            return option_extension.GetStarCardOptionValue(scard.options, starCardOption);
        }
        return 0;
    }

    public float GetStarCardOptionPercent(long StarcardInstanceID, GDE_StarCardOption starCardOption)
    {
        common.dto.game.star_card scard = GetStarCard(StarcardInstanceID);
        // Same point-to-percent conversion as GetDiceAndCharacterOptionPercent, but with star card
        // caps; a missing card returns 0f and unlisted options keep a cap of 0.
        if (scard != null)
        {
            int iPoint = option_extension.GetStarCardOptionValue(scard.options, starCardOption);
            float Max_RatePoint = 0;

            switch (starCardOption)
            {
                case GDE_StarCardOption.el_move:
                    Max_RatePoint = 230f;
                    break;
                case GDE_StarCardOption.el_roll_dice:
                    Max_RatePoint = 0.2f;
                    break;
                case GDE_StarCardOption.cut_race_fate:
                    Max_RatePoint = 0.87f;
                    break;
                case GDE_StarCardOption.cut_race_rand:
                    Max_RatePoint = 0.2f;
                    break;
                case GDE_StarCardOption.star_bonus:
                    Max_RatePoint = 345f;
                    break;
                default:
                    break;
            }

            return GameFormula.AdjustRate(GameFormula.PointToRate(iPoint, Max_RatePoint) * 100f);
        }

        return 0.0f;
    }

    public int GetStarCardBackID()
    {
        return UserInfo.starcard_back_id;
    }

    #endregion Star Card

    #region GameStatusPlayer
    protected common.dto.game.game_status_player PlayerStatus
    {
        get
        {
            // Returns null when UserID has no entry in AllPlayers; the properties below
            // dereference the result directly, while UpdateSortingOrder checks for null first.
            if (((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).AllPlayers.ContainsKey(UserID))
            {
                return ((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).AllPlayers[UserID];
            }
            return null;
        }
    }

    public GDE_TeamColor TeamColor
    {
        get
        {
            return PlayerStatus.team_color;
        }
    }

    public long TotalMoney
    {
        get
        {
            return PlayerStatus.money_total;
        }
    }

    public long Money
    {
        get
        {
            return PlayerStatus.money;
        }
    }

    public int current_block_id
    {
        get
        {
            return PlayerStatus.current_block_id;
        }
    }

    public int CurrentBuffID
    {
        get
        {
            return PlayerStatus.current_buff.buff_id;
        }
    }

    public int CurrentBuffRemainTurn
    {
        get
        {
            return PlayerStatus.current_buff.remain_turn;
        }
    }

    public int HoldSMCard
    {
        get
        {
            return PlayerStatus.hold_sm_card;
        }
    }

    public int WorldTourCount
    {
        get
        {
            return PlayerStatus.world_tour_count;
        }
    }

    public void GetAllHoldStarCardInstanceIDs(ref List<long> allholdcards)
    {
        // The caller's list is reused: its previous contents are cleared before the held instance
        // ids are copied in.
        allholdcards.Clear();

        allholdcards.AddRange(PlayerStatus.hold_star_card);
    }

    /// <summary>
    /// 유저가 긁을수 있는 별카드 개수를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public int GetHoldStarCardCount()
    {
        // Capped at 3, so holding 5 cards still returns 3.
        return System.Math.Min(PlayerStatus.hold_star_card.Count, 3);
    }

    public int GetHoldStarcard_DBID_ByHoldIndex(int idx)
    {
        // An out-of-range index returns 0; otherwise the instance id at that position is resolved
        // to the card's id_db.
        if (idx < 0 || idx >= PlayerStatus.hold_star_card.Count)
            return 0;

        long instance_id = PlayerStatus.hold_star_card[idx];

        return GetStarCard(instance_id).id_db;
    }

    /// <summary>
    /// 플레이어가 소유한 버프의 필드를 반환한다.
    /// </summary>
    /// <returns>버프 필드, 없으면 null</returns>
    public GDS_ClientDefine.GDS_PlayerBuff GetCurrentBuff()
    {
        // A buff_id of zero or less means no buff, so null is returned without a table lookup.
        if (PlayerStatus.current_buff.buff_id <= 0)
            return null;

        return common.util.singleton<common.GameDB>.instance.FindPlayerBuff(PlayerStatus.current_buff.buff_id);
    }

    /// <summary>
    /// 유저의 현재 버프가 유지되어야 하는 턴 수를 반환한다.
    /// </summary>
    /// <returns>버프가 유지되어야 하는 턴 수. 버프가 없으면 0</returns>
    public int GetCurrentBuff_RemainTurn()
    {
        if (PlayerStatus.current_buff.buff_id <= 0)
            return 0;

        return PlayerStatus.current_buff.remain_turn;
    }

    public bool CheckBuff(GDE_PlayerBuffType BuffType)
    {
        GDS_ClientDefine.GDS_PlayerBuff Buff = GetCurrentBuff();
        // False when there is no buff or when its type differs.
        if (Buff != null && Buff.Type == BuffType)
        {
            return true;
        }
        return false;
    }
	
    public void OnInvokeBuffEffect(int BuffID)
    {
        Model.OnInvokeBuffEffect(BuffID);
    }
    #endregion GameStatusPlayer

    public void UpdateSortingOrder()
    {
        // Skipped while moving so that the depth set by ControlDepthForMoving is not overwritten.
        if (IsMovingPlayer)
        {
            return;
        }

        if (PlayerStatus != null)
        {
            // The model is called only when the block or the turn order differs from the cached
            // pair; for example, a move from block 4 to 5 calls ControlRendererDepth(5,
            // lastTurnOrder) once.
            if (CurrentSortingOrder_BlockID != PlayerStatus.current_block_id ||
                CurrentSortingOrder_TurnOrder != _LastTurnOrder)
            {
                CurrentSortingOrder_BlockID = PlayerStatus.current_block_id;
                CurrentSortingOrder_TurnOrder = _LastTurnOrder;

                Model.ControlRendererDepth(CurrentSortingOrder_BlockID, CurrentSortingOrder_TurnOrder);
            }
        }
    }

    public void ControlDepthForMoving(int BlockID)
    {
        // Forces turn order 0 into the cache; after SetMovingPlayer(false), any real turn order
        // other than 0 no longer matches, so UpdateSortingOrder reapplies the true depth.
        CurrentSortingOrder_BlockID = BlockID;
        CurrentSortingOrder_TurnOrder = 0;

        Model.ControlRendererDepth(CurrentSortingOrder_BlockID, CurrentSortingOrder_TurnOrder);
    }

    public void SetMovingPlayer(bool bMovingPlayer)
    {
        IsMovingPlayer = bMovingPlayer;
    }

    public void ChangeSortingLayerForMoving()
    {
        Model.ChangeSortingLayerForMoving();
    }

    public void CreateEffect(string EffectName, float Delay = 0)
    {
        Model.CreateEffect(EffectName, Delay);
    }

    public void StopEffect(string EffectName)
    {
        Model.StopEffect(EffectName);
    }

}
