using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;

/// <summary>
/// The centre stage of a rock-paper-scissors minigame between two players for a stake.
/// </summary>
public class MapObject_CenterStage_Minigame : MapObjectBase
{
	public long Attacker { get; private set; }
	public long Defenser { get; private set; }
	public long Money { get; private set; }

	public override GDE_MapObjectType MapObjectType
	{
		get { return GDE_MapObjectType.CENTER_STAGE_MINIGAME; }
	}

	public void OpenStage(long Attacker, long Defenser, long Money)
	{
		this.Attacker = Attacker;
		this.Defenser = Defenser;
		this.Money = Money;
	}

	public bool OnStartGame_MiniGame()
	{
		common.dto.game.game_status_global global = Status.Global;
		// A non-positive attacker means no minigame is running. The stage then keeps its earlier
		// values.
		if (global.minigame_attacker <= 0)
			return false;
		OpenStage(global.minigame_attacker, global.minigame_defenser, global.minigame_money);
		return true;
	}
}
