/*
 * Keeps per-block HUD tooltips in two modes, admission and skill confirmation, each list shown or
 * hidden as a group. AttachComponent builds both lists in one pass the first time a Show call
 * finds its own list empty. Admission tooltips cover land blocks and then station blocks, while
 * skill-confirm tooltips cover land blocks only. The Hide methods only deactivate the tooltips and
 * never remove them.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("RenneRa/UIWindow/HUD/BlockToolTip")]
public class UI_Window_HUD_BlockToolTip : WindowInGame {
    protected List<UIComponent_HUD_BlockToolTipWindow_AdmissionMode> BlockAdmissionTooltipList = new List<UIComponent_HUD_BlockToolTipWindow_AdmissionMode>();
    protected List<UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode> BlockSkillConfirmTooltipList = new List<UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode>();

    public UI_Window_HUD_BlockToolTip() : base(RenneRa.Window.WindowID.BEGIN_INGAME_HUD) {}

    public void ShowAdmissionTooltips() {
        // Attaching also fills the skill-confirm list, so a later ShowSkillConfirmTooltips finds
        // it non-empty and does not attach again.
        if (BlockAdmissionTooltipList.Count == 0) {
            AttachComponent();
        }
        transform.localPosition = Vector3.zero;

        for (int i=0; i<BlockAdmissionTooltipList.Count; i++) {
            BlockAdmissionTooltipList[i].gameObject.SetActive(true);
        }
    }

    public void HideAdmissionTooltips() {
        for (int i=0; i<BlockAdmissionTooltipList.Count; i++) {
            BlockAdmissionTooltipList[i].gameObject.SetActive(false);
        }
    }

    public void ShowSkillConfirmTooltips() {
        transform.localPosition = Vector3.zero;

        if (BlockSkillConfirmTooltipList.Count == 0) {
            AttachComponent();
        }
        transform.localPosition = Vector3.zero;

        for (int i=0; i<BlockSkillConfirmTooltipList.Count; i++) {
            BlockSkillConfirmTooltipList[i].gameObject.SetActive(true);
        }
    }

    public void HideSkillConfirmTooltips() {
        for (int i=0; i<BlockSkillConfirmTooltipList.Count; i++) {
            BlockSkillConfirmTooltipList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Land blocks get one tooltip of each mode, added in step so that index i in both lists refers
    /// to CityBlocks[i].
    /// </summary>
    private void AttachComponent() {
        List<BlockBase> CityBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.BT_LAND);
        for (int i=0; i<CityBlocks.Count; i++) {
            BlockAdmissionTooltipList.Add(UIComponent_HUD_BlockToolTipWindow_AdmissionMode.CreateComponent(transform));
            BlockAdmissionTooltipList[i].InitData(CityBlocks[i].BlockID);

            BlockSkillConfirmTooltipList.Add(UIComponent_HUD_BlockToolTipWindow_SkillConfirmMode.CreateComponent(transform));
            BlockSkillConfirmTooltipList[i].InitData(CityBlocks[i].BlockID);
        }

        List<BlockBase> AllStationBlocks = GameMapManager.Get().GetAllBlocksByType(GDE_BlockType.BT_STATION);
        for (int i=0; i<AllStationBlocks.Count; i++) {
            BlockAdmissionTooltipList.Add(UIComponent_HUD_BlockToolTipWindow_AdmissionMode.CreateComponent(transform));
            // Station tooltips are appended after the land ones, so the index is offset by the
            // land count; with 20 land blocks, station 0 lands at index 20.
            BlockAdmissionTooltipList[CityBlocks.Count + i].InitData(AllStationBlocks[i].BlockID);
        }
    }

}
