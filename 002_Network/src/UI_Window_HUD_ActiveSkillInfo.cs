/*
 * Shows a HUD marker for each block whose active skill can be used, drawing on a pool of prefab
 * instances that only ever grows. Entry i belongs to block i of the list it is given. An entry is
 * filled and shown only when the block is a BlockNation, the local player holds its star card, and
 * GameDB has a definition for that card. HideActiveSkillInfo deactivates the whole pool.
 */
using System.Collections.Generic;
using common;
using common.dto.game;
using UnityEngine;
using UnityEngine.UI;

public class UI_Window_HUD_ActiveSkillInfo : WindowInGame {
    protected List<UIComponent_HUD_ActiveSkillInfo> AllComponents_AcitveSkillInfos = new List<UIComponent_HUD_ActiveSkillInfo>();

    public UI_Window_HUD_ActiveSkillInfo() : base(RenneRa.Window.WindowID.HUD_ACTIVE_SKILL_INFO) {}
    protected override void InitWindow() {
        base.InitWindow();
    }

    public void SetWindowData(List<int> canUseActiveSkillBlock) {
        transform.localPosition = Vector3.zero;

        // The pool grows to the requested count and never shrinks; for example, 2 cached and 5
        // blocks creates 3 more.
        if (AllComponents_AcitveSkillInfos.Count < canUseActiveSkillBlock.Count) {
            int cacheCount = canUseActiveSkillBlock.Count - AllComponents_AcitveSkillInfos.Count;
            CacheComponent(cacheCount);
        }

        for (int i=0; i<canUseActiveSkillBlock.Count; i++) {
            BlockNation block = GameMapManager.Get().GetBlock(canUseActiveSkillBlock[i]) as BlockNation;
            // A skipped block leaves entry i exactly as it was, because this method does not
            // activate or deactivate that entry.
            if (block == null) {
                continue;
            }

            star_card starCard = GamePlayerManager.Get().GetMe().GetStarCard(block.CH_StarCardInstID);
            if (starCard == null) {
                continue;
            }

            GDS_ClientDefine.GDS_StarCard cardInfo = common.util.singleton<GameDB>.instance.FindStarCard(starCard.id_db);
            if (cardInfo == null) {
                continue;
            }
            
            AllComponents_AcitveSkillInfos[i].gameObject.SetActive(true);
            AllComponents_AcitveSkillInfos[i].SetActiveSkillInfo(canUseActiveSkillBlock[i], cardInfo.SkillID, starCard.grade);
        }
    }

    public void HideActiveSkillInfo() {
        for (int i=0; i<AllComponents_AcitveSkillInfos.Count; i++) {
            AllComponents_AcitveSkillInfos[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the prefab once, then instantiates Count copies under this window, each inactive until
    /// SetWindowData uses it.
    /// </summary>
    private void CacheComponent(int Count) {
        GameObject TargetPrefab = UIUtility.CreateComponent_Ingame("UIComponent_HUD_ActiveSkillInfo");
        for (int i=0; i<Count; i++) {            
            GameObject attachedObj = Instantiate(TargetPrefab) as GameObject;
            AllComponents_AcitveSkillInfos.Add(attachedObj.GetComponent<UIComponent_HUD_ActiveSkillInfo>());
            attachedObj.transform.SetParent(transform, false);
            attachedObj.SetActive(false);
        }
    }
}
