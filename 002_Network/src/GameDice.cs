using UnityEngine;

/// <summary>
/// A player's pair of dice. Roll_Double shows two faces where the player throws from.
/// </summary>
public class GameDice : MonoBehaviour
{
	public GDS_ClientDefine.GDS_Dice DB { get; private set; }
	public GameDefine.BoardPosition ThrowLocation { get; private set; }
	public int Dice1 { get; private set; }
	public int Dice2 { get; private set; }

	public static GameDice CreateGameDice(string ModelName, int DiceID, Transform parent)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Dice/" + ModelName));
		go.name = ModelName;
		go.transform.SetParent(parent, false);
		GameDice dice = go.AddComponent<GameDice>();
		// The dice data is looked up by DiceID. The object stays hidden until the first roll.
		dice.DB = common.util.singleton<common.GameDB>.instance.FindDice(DiceID);
		go.SetActive(false);
		return dice;
	}

	public void SetThrowLocation(GameDefine.BoardPosition BPos)
	{
		ThrowLocation = BPos;
	}

	public void Roll_Double(int Dice1, int Dice2)
	{
		this.Dice1 = Dice1;
		this.Dice2 = Dice2;
		gameObject.SetActive(true);
		// The clip name is built from both faces, so each pair needs its own clip. Example: 3 and
		// 5 play "Dice_Roll_3_5".
		AnimationUtil.PlayAnimation(GetComponent<Animation>(), "Dice_Roll_" + Dice1 + "_" + Dice2, WrapMode.Once);
	}

	public void HideDice()
	{
		gameObject.SetActive(false);
	}
}
