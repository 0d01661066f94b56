///=====================================================
/// UIComponent_Reward
///=====================================================

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one reward as an icon and a value text.
/// </summary>
public class UIComponent_Reward : MonoBehaviour
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public Image        rewardIcon;
    public Text         valueText;

    //=====================================================
    // const values
    //=====================================================

    //=====================================================
    // public values
    //=====================================================

    //=====================================================
    // private values
    //=====================================================

    #region Native UI Event

    //=====================================================
    //
    //=====================================================
    public void Init(GDE_RewardType _type, int _count, int _value = 0, int _value1 = 0)
    {
        // The icon choice uses the type plus the two extra values, which default to 0. The text
        // shows the count formatted as a money string for that type.
        SetIcon(_type, _value, _value1);

        if (null != valueText)
        {
            Helper_UI.SetText(valueText, UIUtility.Util_MakeMoneyString(_type, _count));
        }
    }

    //=====================================================
    //
    //=====================================================
    public void Init_RewardName(GDE_RewardType _type, int _count, int _value = 0, int _value1 = 0)
    {
        // Same icon as Init, but the text is the localized reward name built from the type, the
        // count and both extra values.
        SetIcon(_type, _value, _value1);

        if (null != valueText)
        {
            Helper_UI.SetText(valueText, UIUtility.GetRewardType_Local(_type, _count, _value, _value1));
        }
    }

    //=====================================================
    //
    //=====================================================
    void SetIcon(GDE_RewardType _type, int _value, int _value1)
    {
        // When no icon is bound, the text is still set by the caller.
        if( null != rewardIcon)
        {
            rewardIcon.sprite   = UIUtility.LoadSprite_RewardType(_type, _value, _value1);
        }
    }

    #endregion
}
