using GDE_MapObjectType = GDS_ClientDefine.GDE_MapObjectType;

/// <summary>
/// The cover over the board's centre while neither the tax-free chance nor a minigame is open.
/// </summary>
public class MapObject_CenterStage_Default : MapObjectBase
{
	public override GDE_MapObjectType MapObjectType
	{
		get { return GDE_MapObjectType.CENTER_STAGE_DEFAULT; }
	}

	public void OnStartGame_DefaultCover()
	{
		AnimationUtil.PlayAnimation(GetComponent<UnityEngine.Animation>(), "CenterStage_Default_Loop", UnityEngine.WrapMode.Loop);
	}
}
