using UnityEngine;
using System.Collections.Generic;

using common.logic.game;

/// <summary>
/// The player's throw: a gauge swings while the button is held and the number it stops on is the
/// throw the player aims at. A concert hall whose star card has an active skill can be picked to
/// fire with the throw.
/// </summary>
public class UI_Window_PlayerAction_RollDice : UI_Window_PlayerAction
{
	public delegate void CallbackUserChoice_RollDice(int DiceNo, int ActiveSkillBlockID);

	// The gauge runs from the lowest to the highest throw of two dice and back in this time.
	public float GaugeCycleTime = 1.0f;

	protected UILinker Linker;
	CallbackUserChoice_RollDice OnUserChoice_Handler;
	List<int> ActiveSkillBlocks = new List<int>();
	int SelectedSkillBlockID;
	float GaugeTime;

	public UI_Window_PlayerAction_RollDice() : base(RenneRa.Window.WindowID.PLAYERACTION_ROLL_DICE, false)
	{
	}

	protected override void InitWindow()
	{
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();
		base.InitWindow();
	}

	public void SetWindowData(List<int> activeSkillBlocks, CallbackUserChoice_RollDice handler)
	{
		ActiveSkillBlocks.Clear();
		ActiveSkillBlocks.AddRange(activeSkillBlocks);
		SelectedSkillBlockID = 0;
		OnUserChoice_Handler = handler;
	}

	public override void StartAction()
	{
		GaugeTime = 0f;
		ActiveSkillButton(ActiveSkillBlocks.Count > 0);
		AbstractGlobalInstance<GameMapManager>.Get().SetDiceRangeHighlight(true);
		AbstractGlobalInstance<GameUI>.Get().ShowHUD_DiceStep();
		base.StartAction();
	}

	public override void EndAction()
	{
		AbstractGlobalInstance<GameMapManager>.Get().SetDiceRangeHighlight(false);
		AbstractGlobalInstance<GameUI>.Get().HideHUD_DiceStep();
		base.EndAction();
	}

	void Update()
	{
		GaugeTime += Time.deltaTime;
	}

	// 2 at the ends of the swing, 12 at its middle.
	public int GaugeDiceNo
	{
		get
		{
			float t = Mathf.PingPong(GaugeTime * 2f / GaugeCycleTime, 1f);
			return 2 + Mathf.RoundToInt(t * 10f);
		}
	}

	public void ActiveSkillButton(bool active)
	{
		Linker.SetActiveLinkedGO("Btn_ActiveSkill", active && ActiveSkillBlocks.Count > 0);
	}

	public void OnBtnClick_ActiveSkill()
	{
		AbstractGlobalInstance<GameMapManager>.Get().SetActiveSkillHighlight(true, ActiveSkillBlocks);
		AbstractGlobalInstance<GameMapManager>.Get().SetBlockTochedHandler(delegate(int blockID)
		{
			if (ActiveSkillBlocks.Contains(blockID))
				SelectedSkillBlockID = blockID;
		});
	}

	public void OnBtnClick_RollDice()
	{
		AbstractGlobalInstance<GameMapManager>.Get().ClearBlockTouchedHandler(null);
		if (OnUserChoice_Handler != null)
		{
			CallbackUserChoice_RollDice handler = OnUserChoice_Handler;
			OnUserChoice_Handler = null;
			handler(GaugeDiceNo, SelectedSkillBlockID);
		}
	}
}
