using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;

/// <summary>
/// The card of one seat on the board; its seat is the tag its object is named with (..._1P).
/// </summary>
public class MapObject_PlayerCard : MapObjectBase
{
	public GameDefine.BoardPosition BoardPos { get; private set; }

	public override GDE_MapObjectType MapObjectType
	{
		get { return GDE_MapObjectType.PLAYERCARD; }
	}

	protected override void Awake()
	{
		base.Awake();
		foreach (GameDefine.BoardPosition pos in System.Enum.GetValues(typeof(GameDefine.BoardPosition)))
			if (pos != GameDefine.BoardPosition.SYSTEM && name.EndsWith("_" + GameDefine.GetBoardPosTag(pos)))
				BoardPos = pos;
	}
}
