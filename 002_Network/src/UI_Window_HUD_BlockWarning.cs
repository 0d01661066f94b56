/*
 * Shows warning markers on a requested set of blocks, using a pool of components that grows to fit
 * the largest request. Each call fills and activates the first N components and hides the rest.
 * HideBlockWarning ends and hides every component.
 */
using UnityEngine;
using System.Collections.Generic;
using common.logic.game;

[AddComponentMenu("RenneRa/UIWindow/HUD/BlockWarning")]
public class UI_Window_HUD_BlockWarning : WindowInGame {
    protected List<UIComponent_HUD_BlockWarning> CompBlockWarnings = new List<UIComponent_HUD_BlockWarning>();

    public UI_Window_HUD_BlockWarning() : base(RenneRa.Window.WindowID.HUD_BLOCKWARNING) {}

    public void ShowBlockWarning(List<BlockWarningInfo> TargetBlocks) {
        // The pool never shrinks; new components start inactive until the loop below assigns them.
        if (CompBlockWarnings.Count < TargetBlocks.Count) {
            int createCount = TargetBlocks.Count - CompBlockWarnings.Count;
            for (int i=0; i<createCount; i++) {
                UIComponent_HUD_BlockWarning newComp = UIComponent_HUD_BlockWarning.CreateComponent(transform);
                newComp.gameObject.SetActive(false);
                CompBlockWarnings.Add(newComp);
            }
        }

        for (int i=0; i<CompBlockWarnings.Count; i++) {
            // For example, with 5 pooled and 3 targets, components 0 to 2 get the block and
            // warning type and are shown, while 3 and 4 are hidden.
            if (i < TargetBlocks.Count) {
                CompBlockWarnings[i].SetWarningType(TargetBlocks[i].Block, TargetBlocks[i].Warning);
                CompBlockWarnings[i].gameObject.SetActive(true);
            }
            else {
                CompBlockWarnings[i].gameObject.SetActive(false);
            }
        }
    }

    public void HideBlockWarning() {
        for (int i=0; i<CompBlockWarnings.Count; i++) {
            // Each component's warning is ended before it is deactivated.
            CompBlockWarnings[i].EndWarning();
            CompBlockWarnings[i].gameObject.SetActive(false);
        }
    }
}
