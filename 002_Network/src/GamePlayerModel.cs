using UnityEngine;

/// <summary>
/// The character model a player plays with, made from its prefab under Resources/Character in
/// the player's team colour.
/// </summary>
public class GamePlayerModel : GamePlayerModelBase
{
	public GDE_TeamColor TeamColor { get; private set; }

	public static GamePlayerModelBase CreateGamePlayerModel(GamePlayer player, GDE_TeamColor TeamColor, string ModelName, Transform parent, int SortingOrder)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Character/" + ModelName));
		go.name = ModelName;
		go.transform.SetParent(parent, false);
		GamePlayerModel model = go.AddComponent<GamePlayerModel>();
		model.TeamColor = TeamColor;
		model.InitModel(player);
		model.ControlAllRendererDepth(SortingOrder);
		return model;
	}
}
