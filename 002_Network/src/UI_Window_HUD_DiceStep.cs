/*
 * Shows the local player, for each dice total from 2 to 12, the block that total would reach.
 * InitWindow pre-creates 11 step-info components, one per total. Content boxes, one for each land
 * and station block, are created lazily on the first ShowDiceStepInfo, from a prefab held in a
 * field. ShowDiceStepInfo walks the board's NextBlock chain from the player's current block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("RenneRa/UIWindow/HUD/DiceStep")]
public class UI_Window_HUD_DiceStep : WindowInGame {
    protected GameObject ContentBoxPrefab;
    protected List<UIComponent_HUD_DiceStepWindow_DiceStepInfo> AllComponents_DiceStepInfo = new List<UIComponent_HUD_DiceStepWindow_DiceStepInfo>();
    protected List<UIComponent_HUD_DiceStepWindow_ContentBox> AllComponents_DiceContentBox = new List<UIComponent_HUD_DiceStepWindow_ContentBox>();

    public UI_Window_HUD_DiceStep() : base(RenneRa.Window.WindowID.HUD_DICE_STEP) {}

    protected override void InitWindow() {
        AttachAllDiceStep();
        base.InitWindow();
    }

    public void ShowDiceStepInfo() {
        transform.localPosition = Vector3.zero;

        GamePlayer TargetPlayer = GamePlayerManager.Get().GetMe();
        BlockBase NowBlock = TargetPlayer.GetCurrentBlock();
        // Starts one block ahead. The loop advances before each use, so total 2 gets the block two
        // steps ahead and total 12 the block twelve steps ahead.
        BlockBase NextBlock = NowBlock.NextBlock;

        if (AllComponents_DiceContentBox.Count == 0) {
            AttachAllContentBox();
        }
        for (int i=2; i<=12; i++) {
            NextBlock = NextBlock.NextBlock;
            // Index i-2 maps totals 2..12 onto components 0..10, which matches the 11 created in
            // AttachAllDiceStep.
            AllComponents_DiceStepInfo[i-2].ShowStepInfo(i, TargetPlayer.UserID, NextBlock);
        }
    }

    public void HideDiceStepInfo() {
        for (int i=0; i<AllComponents_DiceStepInfo.Count; i++) {
            AllComponents_DiceStepInfo[i].HideStepInfo();
        }
    }

    private void AttachAllDiceStep() {
        GameObject TargetPrefab = UIUtility.CreateComponent_Ingame("UIComponent_HUD_DiceStepWindow_DiceStepInfo");
        // 11 components, one for each possible total of two dice (2 through 12).
        for (int i=0; i<11; i++) {          
            GameObject attachedObj = Instantiate(TargetPrefab) as GameObject;
            AllComponents_DiceStepInfo.Add(attachedObj.GetComponent<UIComponent_HUD_DiceStepWindow_DiceStepInfo>());
            attachedObj.transform.SetParent(transform, false);
            attachedObj.SetActive(false);
        }
    }

    private void AttachAllContentBox() {
        // Kept in a field because AttachContentBox instantiates from it, so it must be loaded
        // before the loops below.
        ContentBoxPrefab = UIUtility.CreateComponent_Ingame("UIComponent_HUD_DiceStepWindow_ContentBox");

        List<BlockBase> AllCityBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.BT_LAND);
        for (int i=0; i<AllCityBlocks.Count; i++) {
            AttachContentBox(AllCityBlocks[i].BlockID);
        }

        List<BlockBase> AllStationBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.BT_STATION);
        for (int i=0; i<AllStationBlocks.Count; i++) {
            AttachContentBox(AllStationBlocks[i].BlockID);
        }
    }

    private void AttachContentBox(int blockID) {
        GameObject attachedObj = Instantiate(ContentBoxPrefab) as GameObject;
        AllComponents_DiceContentBox.Add(attachedObj.GetComponent<UIComponent_HUD_DiceStepWindow_ContentBox>());
        attachedObj.transform.SetParent(transform, false);
        attachedObj.SetActive(false);
        UIComponent_HUD_DiceStepWindow_ContentBox comp = attachedObj.GetComponent<UIComponent_HUD_DiceStepWindow_ContentBox>();
        // Each box records the block it belongs to, found again by ID through GameMapManager.
        comp.OwnerBlock = GameMapManager.Get().GetBlock(blockID);
    }
}
