/*
 * Shows a mission reward popup. Init looks up the mission by id, writes its localized name, fills
 * the reward group with the clear reward type and amount, and plays a gain sound chosen by the
 * reward type.
 */
using Singleton.Data;
using RenneRa.Window;
using UnityEngine;

public class UI_PopupWindow_Missin_Reward : UI_PopUpWindow_Base
{
    public UIComponent_RewardGroup rewardGroup = null;

    private UILinker Linker;

    public UI_PopupWindow_Missin_Reward()
        : base(WindowID.POPUP_WINDOW_MISSION_REWARD, true)
    { }

    protected override void InitWindow()
    {
        Linker = GetComponent<UILinker>();
        Linker.LinkAllComponent();

        base.InitWindow();
    }

    public void Init(int _mission_id)
    {
        var missionData                         = common.util.singleton<common.GameDB>.instance.GetMissionByID(_mission_id);

        if (null != missionData)
        {
            // The localization key is MISSION_NAME_ followed by the mission's InName.
            Helper_Linker.SetText(Linker, "Mission_Name_Text", SingletonData<Localization>.Instance.GetLocalizeStr("MISSION_NAME_" + missionData.InName));

            if(null != rewardGroup)
            {
                rewardGroup.Init(0, missionData.ClearRewardType, missionData.ClearReward);
                
                // The sound plays only when rewardGroup is set.
                SetSound(missionData.ClearRewardType);
            }
        }
    }

    private void SetSound(GDE_RewardType _reward_type)
    {
        // Dev_Cash and both star card types share one gain sound, Gold and Poly each have their
        // own, and any other reward type plays nothing.
        switch (_reward_type)
        {
            case GDE_RewardType.Dev_Cash:
            case GDE_RewardType.StarCard_N:
            case GDE_RewardType.StarCard_R:
                PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_DIA_GAIN);
                break;
            case GDE_RewardType.Gold:
                PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_GOLD_GAIN);
                break;
            case GDE_RewardType.Poly:
                PlaySound_UI.Play(PlaySound_UI.UISoundType.LOBBY_POLY_GAIN);
                break;
        }
    }
}
