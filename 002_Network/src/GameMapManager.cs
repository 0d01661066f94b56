/*
 * Builds and runs the game board. CreateMap loads a map description by file name and spawns the
 * background, blocks and map objects. It indexes blocks by ID, type and monopoly group, then links
 * the blocks into a ring ordered by BlockID. Later calls read those indexes, switch which center
 * stage is shown, dim the board and mark blocks as selectable or step-numbered for dice and skill
 * choices, and forward touches and player arrivals. AddBlockID queues block snapshots, which
 * Update takes one per frame through an off-board orthographic camera that renders a cloned block
 * into a temporary texture. Warning effects are remembered until HideBlockWarningEffects stops
 * them.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;
using GDS_StarCard = GDS_ClientDefine.GDS_StarCard;

using common;
using common.logic.game;

/// <summary>
/// Singleton manager component that CreateInstance attaches to a new object. The block and map
/// object queries below read the indexes that CreateMap fills, so they need a created map.
/// </summary>
public class GameMapManager : AbstractGlobalInstance<GameMapManager>
{
	// Constants
	//----------
	private const int snapshotTextureWidth = 512;
	/// <summary>
	/// Size in pixels of the temporary render texture each block picture is drawn into, so every
	/// picture comes back 512 by 512.
	/// </summary>
	private const int snapshotTextureHeight = 512;

	// Members
	//----------
	private Dictionary<int, BlockBase> AllBlocksByID = new Dictionary<int, BlockBase>();
	/// <summary>
	/// Blocks grouped by their DB block type, in creation order. A type with no blocks has no key,
	/// so the indexer lookups below throw KeyNotFoundException for it.
	/// </summary>
	private Dictionary<GDE_BlockType, List<BlockBase>> AllBlocksByType = new Dictionary<GDE_BlockType, List<BlockBase>>();
	/// <summary>
	/// Concert halls only, grouped by the MonopolyID in their DB entry.
	/// </summary>
	private Dictionary<int, List<BlockBase>> AllBlocksByMonopolyGroupID = new Dictionary<int, List<BlockBase>>();

	/// <summary>
	/// Map objects grouped by type, while AllMapObject keeps every object in creation order for the
	/// start and color-down broadcasts.
	/// </summary>
	private Dictionary<GDE_MapObjectType, List<MapObjectBase>> AllMapObjectsByType = new Dictionary<GDE_MapObjectType, List<MapObjectBase>>();
	private List<MapObjectBase> AllMapObject = new List<MapObjectBase>();

	/// <summary>
	/// Created on the first ShowBlockCursor under this transform and reused afterward.
	/// </summary>
	BlockCursor _BlockCursor;

	/// <summary>
	/// SpriteRenderer of the background created in CreateMap. Its color carries the dimmed or
	/// normal tint.
	/// </summary>
	SpriteRenderer BackGround_Main;

	/// <summary>
	/// Per-frame work run by Update. AddBlockID sets it while block pictures are queued.
	/// </summary>
	CallbackEmpty BlockPictureHandler;
	/// <summary>
	/// When set, this receives touched block IDs instead of the default block info window.
	/// </summary>
	CallbackInt BlockTouchedHandler;

	/// <summary>
	/// A pending snapshot request: the block to photograph and the callback that gets its texture.
	/// </summary>
	private class BlockPictureInfo
	{
		public int BlockID;
		public CallbackTexture Handler;

		public BlockPictureInfo(int BlockID, CallbackTexture Handler)
		{
			this.BlockID = BlockID;
			this.Handler = Handler;
		}
	};
	/// <summary>
	/// Touches are ignored until SetTouchEnable turns this on.
	/// </summary>
	bool TouchEnabled = false;

	// Helpers
	//--------
	readonly Vector3 vBlockPictureObjectPos = new Vector3(-10000f, 0f, 0f);
	/// <summary>
	/// The clone is placed at x = -10000 and the camera sits at the same x, 0.25 higher and 10 back
	/// on z, so the shot is taken far from the board near the origin.
	/// </summary>
	readonly Vector3 vBlockPictureCamPos = new Vector3(-10000f, 0.25f, -10f);
	Camera Cam_BlockPicture;
	/// <summary>
	/// First-in, first-out queue of snapshot requests; BlockPictureUpdate serves one per call.
	/// </summary>
	Queue<BlockPictureInfo> BlockPicures = new Queue<BlockPictureInfo>();

	// GlobalEffect
	//-------------
	protected GameEffectManager MapEffectMgr;
	/// <summary>
	/// Warnings shown by ShowBlockWarningEffects, kept so that HideBlockWarningEffects can stop
	/// their effects.
	/// </summary>
	List<BlockWarningInfo> DisplayBlockWarnings = new List<BlockWarningInfo>();

	public GameMapManager()
	{
	}

	/// <summary>
	/// Unity calls this each frame; it drives the snapshot queue through BlockPictureHandler.
	/// </summary>
	void Update()
	{
		if (BlockPictureHandler != null) {
			BlockPictureHandler.Invoke();
		}
	}

	/// <summary>
	/// Returns null for an unknown ID instead of throwing.
	/// </summary>
	public BlockBase GetBlock(int ID)
	{
		if (AllBlocksByID.ContainsKey(ID)) {
			return AllBlocksByID[ID];
		}

		return null;
	}

	public List<BlockBase> GetAllBlocksByType(GDE_BlockType block_type)
	{
		// Returns the stored index list itself, so a caller that changes it changes the index.
		return AllBlocksByType[block_type];
	}

	public BlockStartPos GetBlock_StartPos()
	{
		// Each single-block getter takes the first block of its type in creation order and casts
		// it. The map must hold at least one such block, or the lookup throws.
		return (BlockStartPos)AllBlocksByType[GDE_BlockType.START_POS][0];
	}

	public BlockTax GetBlock_Tax()
	{
		return (BlockTax)AllBlocksByType[GDE_BlockType.TAX][0];
	}

	public BlockGlobalTVStation GetBlock_GlobalTVStation()
	{
		return (BlockGlobalTVStation)AllBlocksByType[GDE_BlockType.GLOBAL_TV_STATION][0];
	}

	public BlockAward GetBlock_Award()
	{
		return (BlockAward)AllBlocksByType[GDE_BlockType.AWARD][0];
	}

	public BlockStudio GetBlock_Studio()
	{
		return (BlockStudio)AllBlocksByType[GDE_BlockType.STUDIO][0];
	}

	public BlockAirplane GetBlock_Airplane()
	{
		return (BlockAirplane)AllBlocksByType[GDE_BlockType.AIRPLANE_PORT][0];
	}

	public int GetAllUserOwnConcertHalls(Int64 userID, ref List<BlockBase> ownConcertHalls)
	{
		// Refills the caller's list with the concert halls whose owner ID equals userID and
		// returns how many there are. The list must already exist.
		ownConcertHalls.Clear();
		List<BlockBase> concertHalls = GetAllBlocksByType(GDE_BlockType.CONCERT_HALL);
		for (int i = 0; i < concertHalls.Count; ++i) {
			if (concertHalls[i].GetBlockOwnerID() == userID) {
				ownConcertHalls.Add(concertHalls[i]);
			}
		}

		return ownConcertHalls.Count;
	}

	public int GetAllTeamOwnConcertHalls(Int64 userID, ref List<BlockBase> ownConcertHalls)
	{
		ownConcertHalls.Clear();
		List<BlockBase> concertHalls = GetAllBlocksByType(GDE_BlockType.CONCERT_HALL);
		for (int i = 0; i < concertHalls.Count; ++i) {
			// Same as above, but keeps the halls whose owner IsSameTeam reports as being on
			// userID's team.
			if (AbstractGlobalInstance<GameManager>.Get().GameStatus.IsSameTeam(concertHalls[i].GetBlockOwnerID(), userID)) {
				ownConcertHalls.Add(concertHalls[i]);
			}
		}

		return ownConcertHalls.Count;
	}

	public int GetAllUserOwnVacationSpot(Int64 userID, ref List<BlockBase> ownVacationSpot)
	{
		ownVacationSpot.Clear();
		// Same filtering as the concert hall version, applied to vacation spots.
		List<BlockBase> vacationSpot = GetAllBlocksByType(GDE_BlockType.VACATION_SPOT);
		for (int i = 0; i < vacationSpot.Count; ++i) {
			if (vacationSpot[i].GetBlockOwnerID() == userID) {
				ownVacationSpot.Add(vacationSpot[i]);
			}
		}

		return ownVacationSpot.Count;
	}

	public void GetAllBlockID(ref List<int> allblockids)
	{
		allblockids.Clear();
		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			allblockids.Add(pair.Key);
		}
	}

	public void GetAllBlockID_ForAirplane(ref List<int> allblockids)
	{
		allblockids.Clear();
		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			// Lists every block ID except those of airplane port blocks.
			if (pair.Value.GetDB().BlockType != GDE_BlockType.AIRPLANE_PORT) {
				allblockids.Add(pair.Key);
			}
		}
	}

	public BlockBase GetAwardConcertHall()
	{
		BlockBase result = null;
		List<BlockBase> concertHalls = GetAllBlocksByType(GDE_BlockType.CONCERT_HALL);
		for (int i = 0; i < concertHalls.Count; ++i) {
			// Returns the first concert hall in creation order whose award_count is above zero, or
			// null if none has one.
			if (concertHalls[i].award_count > 0) {
				result = concertHalls[i];
				break;
			}
		}

		return result;
	}

	//-------------
	// UI
	//-------------

	public void ShowBlockCursor(int DestBlockID)
	{
		if (_BlockCursor == null) {
			_BlockCursor = BlockCursor.CreateBlockCursor(this.transform);
		}
		_BlockCursor.ShowBlockCursor(GetBlock(DestBlockID));
	}

	public void HideBlockCursor()
	{
		// Needs a cursor made by ShowBlockCursor first, because the field starts null.
		_BlockCursor.HideBlockCursor();
	}
	//---

	// MapObject
	//-----------

	public MapObject_PlayerCard GetMapObject_PlayerCard(GameDefine.BoardPosition BPos)
	{
		// Scans the player cards in order for the one at BPos and returns null if none matches.
		List<MapObjectBase> playercards = AllMapObjectsByType[GDE_MapObjectType.PLAYERCARD];
		for (int i = 0; i < playercards.Count; ++i) {

			MapObject_PlayerCard playercard = (MapObject_PlayerCard)(playercards[i]);

			if (playercard.BoardPos == BPos) {
				return playercard;
			}
		}
		return null;
	}

	public MapObject_CenterStage_TaxFree GetMapObject_TaxFreeStage()
	{
		// The as cast returns null if the first object of this type is a different class, while a
		// map without this type makes the lookup throw.
		return AllMapObjectsByType[GDE_MapObjectType.CENTER_STAGE_TAXFREE][0] as MapObject_CenterStage_TaxFree;
	}

	public MapObject_CenterStage_Minigame GetMapObject_MiniGameStage()
	{
		return AllMapObjectsByType[GDE_MapObjectType.CENTER_STAGE_MINIGAME][0] as MapObject_CenterStage_Minigame;
	}

	public MapObject_CenterStage_Default GetMapObject_CenterCover()
	{
		return AllMapObjectsByType[GDE_MapObjectType.CENTER_STAGE_DEFAULT][0] as MapObject_CenterStage_Default;
	}

	/// <summary>
	/// For each of the three center types, one branch makes that object active and hides the other
	/// two. Any other type leaves all three as they were.
	/// </summary>
	void ToggleCenterStage(GDE_MapObjectType CenterType)
	{
		if (CenterType == GDE_MapObjectType.CENTER_STAGE_DEFAULT) {
			GetMapObject_CenterCover().gameObject.SetActive(true);
			GetMapObject_TaxFreeStage().gameObject.SetActive(false);
			GetMapObject_MiniGameStage().gameObject.SetActive(false);
		} else if (CenterType == GDE_MapObjectType.CENTER_STAGE_TAXFREE) {
			GetMapObject_CenterCover().gameObject.SetActive(false);
			GetMapObject_TaxFreeStage().gameObject.SetActive(true);
			GetMapObject_MiniGameStage().gameObject.SetActive(false);
		} else if (CenterType == GDE_MapObjectType.CENTER_STAGE_MINIGAME) {
			GetMapObject_CenterCover().gameObject.SetActive(false);
			GetMapObject_TaxFreeStage().gameObject.SetActive(false);
			GetMapObject_MiniGameStage().gameObject.SetActive(true);
		}
	}

	public void OpenCenterStage(GameOperationID OptID, List<Int64> Params)
	{
		// The minigame branch returns early and the tax-free branch reaches the end anyway, so
		// both leave every block unselectable while their stage is up. Any other operation shows
		// the default cover and clears selection.
		if (OptID == GameOperationID.OPEN_START_MINIGAME) {
			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_MINIGAME);

			Int64 MiniGameID = 0, RouletteType = 0, Plus0 = 0;
			// The three values start at zero and are filled from Params by reference before the
			// stage opens with them.
			GameOperationParam.ParseParam_OPEN_START_MINIGAME(Params, ref MiniGameID, ref RouletteType, ref Plus0);
			GetMapObject_MiniGameStage().OpenStage(MiniGameID, RouletteType, Plus0);
			AbstractGlobalInstance<GameMapManager>.Get().AllNotSelectableBlocks();

			return;
		} else if (OptID == GameOperationID.OPEN_TAX_FREE_CHANCE) {
			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_TAXFREE);

			int BuyCount = 0;
			Int64 lastExp = 0;
			GameOperationParam.ParseParam_OPEN_TAX_FREE_CHANCE(Params, ref BuyCount, ref lastExp);
			GetMapObject_TaxFreeStage().OpenStage(BuyCount);
			AbstractGlobalInstance<GameMapManager>.Get().AllNotSelectableBlocks();
		} else {
			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_DEFAULT);
			AbstractGlobalInstance<GameMapManager>.Get().ClearSelectableBlocks();
		}
	}

	public void CloseCenterStage()
	{
		// Clearing the selection also restores the background tint, before the default cover is
		// shown.
		AbstractGlobalInstance<GameMapManager>.Get().ClearSelectableBlocks();
		ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_DEFAULT);
	}

	public void OnStartGame_MapObjects()
	{
		// The tax-free stage is checked first, so when it returns true, OnStartGame_MiniGame is
		// never called and tax-free takes the center.
		if (GetMapObject_TaxFreeStage().OnStartGame_TaxFree()) {

			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_TAXFREE);

		} else if (GetMapObject_MiniGameStage().OnStartGame_MiniGame()) {
			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_MINIGAME);
		} else {
			ToggleCenterStage(GDE_MapObjectType.CENTER_STAGE_DEFAULT);
			// The default cover gets its start call only when neither special stage claimed the
			// center.
			GetMapObject_CenterCover().OnStartGame_DefaultCover();
		}
	}

	// GameScene 에서만 처리
	// ReadyScene 에서는 Map 생성 이전에 호출되므로 BlockInfo 를 처리할수 없기 때문

	public void OnStartGame()
	{
		// The order matters: map objects start before the center stage is chosen, and blocks start
		// last.
		for (int i = 0; i < AllMapObject.Count; i++) {
			AllMapObject[i].OnStartGame();
		}

		OnStartGame_MapObjects();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.OnStartGame();
		}
	}

	public void OnReStartGame()
	{
		// A restart mirrors OnStartGame with the restart callbacks, in the same order.
		for (int i = 0; i < AllMapObject.Count; i++) {
			AllMapObject[i].OnReStartGame();
		}

		OnStartGame_MapObjects();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.OnRestartGame();
		}
	}

	public void GetAllStepWarningBlocks(ref List<int> StepWarningBlocks)
	{
		StepWarningBlocks.Clear();
		GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();
		BlockBase playerBlock = player.GetCurrentBlock();
		// playerBlock.NextBlock is one step ahead, and each loop pass advances once more before
		// checking, so the loop covers steps 2 through 12 and never checks step 1.
		BlockBase next = playerBlock.NextBlock;
		for (int i = 2; i <= 12; ++i) {
			next = next.NextBlock;
			// Only owned concert halls count. The star card the owner placed on the hall gives the
			// template ID used to find its DB entry.
			if (next.HasOwner() && next.GetDB().BlockType == GDE_BlockType.CONCERT_HALL) {
				int CardTemplateID = next.Owner.GetStarCard(next.CH_StarCardInstID).id_db;
				GDS_StarCard starcarddb = GameDB.instance.FindStarCard(CardTemplateID);
				if (starcarddb.CardType == GDE_StarCardType.SKILL) {
					// TriggerType WHITCH
					GDS_ClientDefine.GDS_StarCardSkill friendlyMoveMeStareCardSkill = GameDB.instance.FindStarCardSkill(starcarddb.SkillID, GDE_SCSK_TriggerType.TRIG_MOVE_FRIENDLY_CHAR);
					GDS_ClientDefine.GDS_StarCardSkill friendlyMoveOtherStareCardSkill = null;
					GDS_ClientDefine.GDS_StarCardSkill enemyMoveMeStareCardSkill = null;
					GDS_ClientDefine.GDS_StarCardSkill enemyMoveOtherStareCardSkill = null;
					// For an owner on the viewer's team, the friendly-character, friendly-other
					// and enemy-other move triggers are looked up. Otherwise, the first lookup is
					// replaced by the enemy-character trigger and the any-move trigger is looked
					// up.
					if (AbstractGlobalInstance<GameManager>.Get().GameStatus.IsSameTeam(next.OwnerID, player.UserID)) {
						friendlyMoveOtherStareCardSkill = GameDB.instance.FindStarCardSkill(starcarddb.SkillID, GDE_SCSK_TriggerType.TRIG_MOVE_FRIENDLY_OTHER);
						enemyMoveOtherStareCardSkill = GameDB.instance.FindStarCardSkill(starcarddb.SkillID, GDE_SCSK_TriggerType.TRIG_MOVE_ENEMY_OTHER);
					}
					else {
						friendlyMoveMeStareCardSkill = GameDB.instance.FindStarCardSkill(starcarddb.SkillID, GDE_SCSK_TriggerType.TRIG_MOVE_ENEMY_CHAR);
						enemyMoveOtherStareCardSkill = GameDB.instance.FindStarCardSkill(starcarddb.SkillID, GDE_SCSK_TriggerType.TRIG_MOVE_ANY);
					}
					if (friendlyMoveMeStareCardSkill != null || friendlyMoveOtherStareCardSkill != null || enemyMoveMeStareCardSkill != null || enemyMoveOtherStareCardSkill != null) {
						// Any trigger found adds the hall. On a ring shorter than 12 blocks, a
						// hall reached at two step counts is added twice.
						StepWarningBlocks.Add(next.BlockID);
					}
				}
			}
		}
	}

	public void SetDiceRangeHighlight(bool bSet)
	{
		// Setting dims the board, then marks each block with its step distance from the player, or
		// 0 if it is out of reach.
		if (bSet) {
			ColorDown_Background();

			List<int> MoveRange = new List<int>();

			GamePlayer player = AbstractGlobalInstance<GamePlayerManager>.Get().GetMe();
			BlockBase playerBlock = player.GetCurrentBlock();
			BlockBase next = playerBlock.NextBlock;

			for (int i = 2; i <= 12; ++i) {
				next = next.NextBlock;
				// MoveRange[k] holds the block k + 2 steps ahead, using the same walk as
				// GetAllStepWarningBlocks.
				MoveRange.Add(next.BlockID);
			}

			foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
				if (MoveRange.Contains(pair.Key)) {
					// FindIndex returns the first match, so the step is the index + 2: a block at
					// index 3 is 5 steps away. On a ring shorter than 12, a repeated block keeps
					// its smallest step.
					int MoveStep = MoveRange.FindIndex(delegate(int BlockID) { 
						return BlockID == pair.Key; 
					}) + 2;

					pair.Value.SetDiceStepHighlight(MoveStep, false);
				} else {
					pair.Value.SetDiceStepHighlight(0, false);
				}
			}
		} else {
			// Clearing restores the background through ClearSelectableBlocks and then drops the
			// step numbers.
			ClearSelectableBlocks();
			foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
				pair.Value.ClearDiceStepHighlight();
			}
		}
	}

	public void SetActiveSkillHighlight(bool isActive, List<int> ActiveSkillBlocks = null)
	{
		if (isActive) {
			// A null or empty list only dims the board and leaves the block selection flags as
			// they were.
			if (ActiveSkillBlocks != null && ActiveSkillBlocks.Count > 0) {
				SetSelectableBlocks(ActiveSkillBlocks);
			}
			else {
				ColorDown_Background();
			}
		}
		else {
			ClearSelectableBlocks();
			foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
				pair.Value.ClearDiceStepHighlight();
			}
		}
	}

	public void SetSelectableBlocks(List<int> SelectableBlocks)
	{
		// Dims everything, then flags the listed IDs as selectable and all others as not. IDs that
		// match no block are ignored.
		ColorDown_Background();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			if (SelectableBlocks.Contains(pair.Key)) {
				pair.Value.SetSelectable(true);
			} else {
				pair.Value.SetSelectable(false);
			}
		}
	}

	public void AllNotSelectableBlocks()
	{
		// Marks every block unselectable without changing the background tint.
		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.SetSelectable(false);
		}
	}

	public void ClearSelectableBlocks()
	{
		// Undoes both the dimming and the flags, calling ClearSelectable rather than
		// SetSelectable(false).
		ClearColorDown_BackGround();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.ClearSelectable();
		}
	}

	public void ColorDown_MapObject()
	{
		// The same steps as SetSelectableBlocks with an empty list.
		ColorDown_Background();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.SetSelectable(false);
		}
	}

	public void ClearColorDown_MapObject()
	{
		// The same steps as ClearSelectableBlocks.
		ClearColorDown_BackGround();

		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.ClearSelectable();
		}
	}

	void ColorDown_Background()
	{
		// The background takes a fixed hex tint at full alpha, and each map object applies its own
		// color-down.
		BackGround_Main.color = UIUtility.HexToColor("545454", 1f);

		foreach (MapObjectBase mapObject in AllMapObject) {
			mapObject.SetColorDown();
		}
	}

	void ClearColorDown_BackGround()
	{
		// Color.white leaves the sprite's own colors unchanged, which undoes the tint.
		BackGround_Main.color = Color.white;

		foreach (MapObjectBase mapObject in AllMapObject) {
			mapObject.ReleaseColorDown();
		}
	}

	public void SetBlockTochedHandler(CallbackInt handler)
	{
		BlockTouchedHandler = handler;
	}

	public void ClearBlockTouchedHandler(CallbackInt handler)
	{
		// Removes whatever handler is set, so touches fall back to the block info window.
		BlockTouchedHandler = null;
	}

	public void SetTouchEnable()
	{
		TouchEnabled = true;
	}

	// BlockTouch
	//-----------
	public void OnBlockTouched(int BlockID)
	{
		// Before SetTouchEnable, touches play no sound and reach no handler.
		if (TouchEnabled) {
			PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_BLOCK_TOUCH, false);
			// 캐쉬 구입등에 대한 BlockTouch Event 를 처리하기 않기위해 분리함
			if (BlockTouchedHandler != null) {
				BlockTouchedHandler(BlockID);
			} else {

				AbstractGlobalInstance<GameUI>.Get().ShowInformationWindow_BlockInfo(BlockID);
			}
		}
	}
	
	//-------
	// Map Creation
	//-------
	public void CreateMap(string filename)
	{
		// Collects the blocks in creation order so they can be sorted and linked once all of them
		// exist.
		List<BlockBase> lstCreatedBlocks = new List<BlockBase>();

		// Map InfoCreate
		MapInfo mapInfo = new MapInfo();
		// Only the bare file name is passed, so any folder and extension in filename are dropped.
		MapInfoXml.LoadMapInfo(Path.GetFileNameWithoutExtension(filename), ref mapInfo);

		// Map BackGround Create

		GameObject _bg = MapFactory.CreateMapBackground(mapInfo.BGInfo.ImageName, this.gameObject, mapInfo.BGInfo.Pos.x, mapInfo.BGInfo.Pos.y);
		// The background goes on the BackGround layer, and its position is also handed to the game
		// camera.
		_bg.layer = LayerMask.NameToLayer("BackGround");

		BackGround_Main = _bg.GetComponent<SpriteRenderer>();
		AbstractGlobalInstance<GameCamera>.Get().SetBackgroundPos(mapInfo.BGInfo.Pos.x, mapInfo.BGInfo.Pos.y);

		// block create
		for (int i = 0; i < mapInfo.Blocks.Count; ++i) {
			GameObject _block = MapFactory.CreateBlock(mapInfo.Blocks[i].BlockID, this.gameObject, mapInfo.Blocks[i].Pos.x, mapInfo.Blocks[i].Pos.y);
			if (_block == null) {
				common.log.error("Could Not Create Block id = {0}", mapInfo.Blocks[i].BlockID);
			}
 
			BlockBase created_block = _block.GetComponent<BlockBase>();

			// Each block is indexed as soon as it is created, before any links exist.
			AddBlock(created_block);
			lstCreatedBlocks.Add(created_block);
		}

		// MapObject create
		for (int i = 0; i < mapInfo.MapObjects.Count; ++i) {

			GameObject _mapObject = MapFactory.CreateMapObject(mapInfo.MapObjects[i].PrefabName, this.gameObject, mapInfo.MapObjects[i].Pos.x, mapInfo.MapObjects[i].Pos.y);
			MapObjectBase createdMapObject = _mapObject.GetComponent<MapObjectBase>();

			// Map objects are indexed by type and kept in creation order for the broadcasts.
			AddMapObject(createdMapObject);
		}

		// sort
		lstCreatedBlocks.Sort(delegate(BlockBase lhs, BlockBase rhs) {
			return lhs.BlockID.CompareTo(rhs.BlockID);
		});

		// connect between blocks
		for(int i = 0; i < lstCreatedBlocks.Count; ++i) {
			// Links the blocks into a closed ring. With IDs 1, 2 and 3, block 1 gets front 3 and
			// next 2, and block 3 gets next 1. A single block links to itself both ways.
			int index_front = i - 1;
			if(index_front < 0) {
				index_front = lstCreatedBlocks.Count - 1;
			}

			int index_next = i + 1;
			if(index_next >= lstCreatedBlocks.Count) {
				index_next = 0;
			}

			lstCreatedBlocks[i].LinkBlocks(lstCreatedBlocks[index_front], lstCreatedBlocks[index_next]);
		}

		// OnMapCreated runs only after every block is linked, so all front and next links are set
		// when it runs.
		foreach (KeyValuePair<int, BlockBase> pair in AllBlocksByID) {
			pair.Value.OnMapCreated();
		}
	}

	void AddBlock(BlockBase block)
	{
		// Dictionary.Add throws on a duplicate BlockID, so block IDs within a map must be unique.
		AllBlocksByID.Add(block.BlockID, block);

		GDE_BlockType blockType = block.GetDB().BlockType;
		if (!AllBlocksByType.ContainsKey(blockType)) {
			List<BlockBase> blocks = new List<BlockBase>();
			blocks.Add(block);
			AllBlocksByType.Add(blockType, blocks);
		} else {
			AllBlocksByType[blockType].Add(block);
		}

		if (blockType == GDE_BlockType.CONCERT_HALL) {
			// Concert halls are also grouped by MonopolyID, and the first hall of a group creates
			// its list.
			if (!AllBlocksByMonopolyGroupID.ContainsKey(block.GetDB().MonopolyID)) {
				List<BlockBase> groupblocks = new List<BlockBase>();
				groupblocks.Add(block);
				AllBlocksByMonopolyGroupID.Add(block.GetDB().MonopolyID, groupblocks);
			} else {
				AllBlocksByMonopolyGroupID[block.GetDB().MonopolyID].Add(block);
			}
		}
	}

	void AddMapObject(MapObjectBase mapobj)
	{
		// by type
		GDE_MapObjectType _MapObjectType = mapobj.MapObjectType;
		if (!AllMapObjectsByType.ContainsKey(_MapObjectType)) {
			List<MapObjectBase> mapObjs = new List<MapObjectBase>();
			mapObjs.Add(mapobj);
			AllMapObjectsByType.Add(_MapObjectType, mapObjs);
		} else {
			AllMapObjectsByType[_MapObjectType].Add(mapobj);
		}

		// all
		AllMapObject.Add(mapobj);
	}

	public static void CreateInstance()
	{
		// Does nothing if an instance already exists. Otherwise it makes a manager object at the
		// origin and adds this component.
		if (AbstractGlobalInstance<GameMapManager>.Get() == null) {
			GameObject MapMgrObject = new GameObject("__MANAGER_MAP");
			MapMgrObject.transform.position = new Vector3(0, 0, 0);

			GameMapManager mapMgr = MapMgrObject.AddComponent<GameMapManager>();
		}
	}

	//--------------------------------------
	public void OnPlayerArriveBlock(int BlockID, Int64 Who)
	{
		GDE_BlockType BlockType = GetBlock(BlockID).GetDB().BlockType;

		// Only studio and airplane port blocks react here. The event goes to the first block of
		// that type from GetBlock_Studio or GetBlock_Airplane, not to the block found by BlockID.
		if (BlockType == GDE_BlockType.STUDIO) {
			OnPlayerArriveBlock_Studio(Who);
		} else if (BlockType == GDE_BlockType.AIRPLANE_PORT) {
			OnPlayerArriveBlock_Airplane(Who);
		}
	}

	public void OnPlayerLeaveBlock(int BlockID, Int64 Who)
	{
		GDE_BlockType BlockType = GetBlock(BlockID).GetDB().BlockType;

		// Leaving mirrors arrival, with the same routing to the first studio or airplane port
		// block.
		if (BlockType == GDE_BlockType.STUDIO) {
			OnPlayerLeaveBlock_Studio(Who);
		} else if (BlockType == GDE_BlockType.AIRPLANE_PORT) {
			OnPlayerLeaveBlock_Airplane(Who);
		}
	}

	void OnPlayerArriveBlock_Studio(Int64 Who)
	{
		GetBlock_Studio().OnPlayerArriveStudio(Who);
	}

	void OnPlayerLeaveBlock_Studio(Int64 Who)
	{
		GetBlock_Studio().OnPlayerLeaveStudio(Who);
	}

	void OnPlayerArriveBlock_Airplane(Int64 Who)
	{
		GetBlock_Airplane().OnPlayerArriveAirplane(Who);
	}

	void OnPlayerLeaveBlock_Airplane(Int64 Who)
	{
		GetBlock_Airplane().OnPlayerLeaveAirplane(Who);
	}

	//--------------------------------------
	void BlockPictureUpdate()
	{
		// Serves at most one request per call, so Update spreads a queue over frames. Each
		// callback receives its texture before the next request is looked at.
		if (BlockPicures.Count > 0) {
			// The camera's targetTexture is cleared after each shot once the temporary texture
			// is released, so this condition holds again for the next queued request.
			if (Cam_BlockPicture == null || Cam_BlockPicture.targetTexture == null) {
				// 이전 픽쳐 작업이 완료되지 않았거나 요청이 다른 큐잉 해야됨
				BlockPictureInfo info = BlockPicures.Dequeue();

				int BlockID = info.BlockID;
				info.Handler(TakeBlockPicture(BlockID));

				// Once the queue empties, the handler is dropped so Update does no work until
				// AddBlockID sets it again.
				if (BlockPicures.Count == 0) {
					ClearBlockPictureHandler();
				}
			}
		}
	}

	public void AddBlockID(int blockID, CallbackTexture Complete)
	{
		BlockPicures.Enqueue(new BlockPictureInfo(blockID, Complete));
		// SetBlockPictureHandler keeps an existing handler, so repeated requests share the single
		// BlockPictureUpdate.
		SetBlockPictureHandler(BlockPictureUpdate);
	}

	//--------------------------------------
	void PrepareBlockPictureCamera()
	{
		GameObject block_picture_cam_obj = new GameObject("__GAMECAMERA_BLOCK_PICTURE");
		block_picture_cam_obj.transform.position = vBlockPictureCamPos;
		block_picture_cam_obj.layer = LayerMask.NameToLayer("BlockPicture");

		Cam_BlockPicture = block_picture_cam_obj.AddComponent<Camera>();
		// The camera clears to a solid color and sees only the BlockPicture layer. An
		// orthographicSize of 1 makes its view two world units tall.
		Cam_BlockPicture.clearFlags = CameraClearFlags.SolidColor;
		Cam_BlockPicture.orthographic = true;
		Cam_BlockPicture.orthographicSize = 1;
		Cam_BlockPicture.depth = 0;
		Cam_BlockPicture.cullingMask = LayerMask.GetMask("BlockPicture");
	}

	Texture TakeBlockPicture(int BlockID)
	{
		// CreateCamera
		if (Cam_BlockPicture == null) {
			PrepareBlockPictureCamera();
		}
		// The camera is enabled only for the shot and disabled afterward.
		Cam_BlockPicture.enabled = true;

		// CreateBlock Clone
		GameObject clone_Block = MakeClonePictureObject(GetBlock(BlockID).gameObject);
		// A copy of the block's visible renderers is shot instead of the block itself. The copy is
		// placed at the off-board spot with identity rotation and unit scale.
		clone_Block.transform.position = vBlockPictureObjectPos;
		clone_Block.transform.localRotation = Quaternion.identity;
		clone_Block.transform.localScale = Vector3.one;

		ChangeLayersRecursively_PictureBlock(clone_Block.transform);

		// Take pictuer
		Cam_BlockPicture.targetTexture = RenderTexture.GetTemporary(snapshotTextureWidth, snapshotTextureHeight, 24);
		// Render draws once into a temporary 512 by 512 texture with a 24-bit depth buffer.
		// ReadPixels then copies from the active render texture into a new Texture2D, and Apply
		// uploads it.
		Cam_BlockPicture.Render();

		RenderTexture.active = Cam_BlockPicture.targetTexture;
		Texture2D textureResult = new Texture2D(Cam_BlockPicture.targetTexture.width, Cam_BlockPicture.targetTexture.height);
		textureResult.ReadPixels(new Rect(0, 0, Cam_BlockPicture.targetTexture.width, Cam_BlockPicture.targetTexture.height), 0, 0);
		textureResult.Apply();
		RenderTexture.ReleaseTemporary(Cam_BlockPicture.targetTexture);
		Cam_BlockPicture.targetTexture = null;

		// The clone is destroyed after the read, so each shot builds and removes its own copy.
		Destroy(clone_Block);

		// Release Camera
		Cam_BlockPicture.enabled = false;

		return textureResult;
	}

	void ChangeLayersRecursively_PictureBlock(Transform trans)
	{
        // Subtrees whose name contains ATTACHPOS_FX stay off the BlockPicture layer, and the
        // camera's culling mask holds only that layer, so they do not appear in the picture.
        if(trans.name.IndexOf("ATTACHPOS_FX") != -1) {
            return;
        }

		trans.gameObject.layer = LayerMask.NameToLayer("BlockPicture");
		foreach (Transform child in trans) {

			ChangeLayersRecursively_PictureBlock(child);
		}
	}

	GameObject MakeClonePictureObject(GameObject TargetObject)
	{
		return MakeClonePictureObject_Recursively(null, TargetObject.transform);
	}

	GameObject MakeClonePictureObject_Recursively(Transform DestParent, Transform Src)
	{
		// An inactive object is skipped along with all its children. Copies get only the sprite,
		// mesh filter and mesh renderer settings, not scripts or other components.
		if (Src.gameObject.activeInHierarchy) {
			GameObject destObject = new GameObject();
			destObject.name = Src.gameObject.name;

			SpriteRenderer srcSpriteRenderer = Src.gameObject.GetComponent<SpriteRenderer>();
			if (srcSpriteRenderer != null) {
				SpriteRenderer dstSpriteRenderer = destObject.AddComponent<SpriteRenderer>();
				dstSpriteRenderer.color = srcSpriteRenderer.color;
				dstSpriteRenderer.flipX = srcSpriteRenderer.flipX;
				dstSpriteRenderer.flipY = srcSpriteRenderer.flipY;
				dstSpriteRenderer.sprite = srcSpriteRenderer.sprite;
                dstSpriteRenderer.sortingLayerID = srcSpriteRenderer.sortingLayerID;
                dstSpriteRenderer.sortingLayerName = srcSpriteRenderer.sortingLayerName;
                dstSpriteRenderer.sortingOrder = srcSpriteRenderer.sortingOrder; 
            }

			MeshFilter srcMeshFilter = Src.gameObject.GetComponent<MeshFilter>();
			if (srcMeshFilter != null) {
				MeshFilter dstMeshFilter = destObject.AddComponent<MeshFilter>();
				dstMeshFilter.mesh = srcMeshFilter.mesh;
			}

			MeshRenderer srcMeshRenderer = Src.gameObject.GetComponent<MeshRenderer>();
			if (srcMeshRenderer != null) {
				MeshRenderer dstMeshRenderer = destObject.AddComponent<MeshRenderer>();

				dstMeshRenderer.material = srcMeshRenderer.material;
				dstMeshRenderer.sharedMaterial = srcMeshRenderer.sharedMaterial;
                dstMeshRenderer.sortingLayerID = srcMeshRenderer.sortingLayerID;
                dstMeshRenderer.sortingLayerName = srcMeshRenderer.sortingLayerName;
                dstMeshRenderer.sortingOrder = srcMeshRenderer.sortingOrder;
            }

			// The local transform values are set before SetParent with worldPositionStays false,
			// so the copy keeps them relative to its new parent. A root call passes a null parent.
			destObject.transform.localPosition = Src.localPosition;
			destObject.transform.localRotation = Src.localRotation;
			destObject.transform.localScale = Src.localScale;

			destObject.transform.SetParent(DestParent, false);

			foreach (Transform child in Src) {
				MakeClonePictureObject_Recursively(destObject.transform, child);
			}

			return destObject;
		}

		return null;
	}

	public void SetBlockPictureHandler(CallbackEmpty handler)
	{
		// Only the first handler sticks until ClearBlockPictureHandler runs.
		if (BlockPictureHandler == null) {
			BlockPictureHandler = handler;
		}
	}

	public void ClearBlockPictureHandler()
	{
		if (BlockPictureHandler != null) {
			BlockPictureHandler = null;
		}
	}

	//--------------------------------------
	public void CreateEffect(string EffectName)
	{
		CheckAndCreateMapEffectManager();
		MapEffectMgr.CreateEffect(EffectName, 0f);
	}

	void CheckAndCreateMapEffectManager()
	{
		if (MapEffectMgr == null) {
			// The effect manager is added to this object on first use and reused afterward.
			MapEffectMgr = gameObject.AddComponent<GameEffectManager>();
		}
	}

	public void ShowBlockWarningEffects(List<BlockWarningInfo> blockwarnings)
	{
		for (int i = 0; i < blockwarnings.Count; ++i) {

			// check same team
			if (AbstractGlobalInstance<GameManager>.Get().GameStatus.IsSameTeam(blockwarnings[i].Who, AbstractGlobalInstance<GameManager>.Get().MyID)) {
				GetBlock(blockwarnings[i].Block).CreateEffect("Fx_Block_Warning_MyTeam", 0f);
			} else {
				GetBlock(blockwarnings[i].Block).CreateEffect("Fx_Block_Warning_Enemy", 0f);
			}
		}

		// Warnings are appended rather than replacing earlier ones, so a later hide stops all of
		// them.
		DisplayBlockWarnings.AddRange(blockwarnings);

		AbstractGlobalInstance<GameUI>.Get().ShowHUD_BlockWarning(blockwarnings);
	}

	public void HideBlockWarningEffects()
	{
		for (int i = 0; i < DisplayBlockWarnings.Count; ++i) {
			// Both effect names are stopped because the stored warnings do not record which one
			// each block got.
			GetBlock(DisplayBlockWarnings[i].Block).StopEffect("Fx_Block_Warning_MyTeam");
			GetBlock(DisplayBlockWarnings[i].Block).StopEffect("Fx_Block_Warning_Enemy");
		}

		DisplayBlockWarnings.Clear();

		AbstractGlobalInstance<GameUI>.Get().HideHUD_BlockWarning();
	}
}
