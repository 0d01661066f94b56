///=====================================================
/// UIComponent_RewardGroup
///=====================================================

using UnityEngine;

/// <summary>
/// Fixed set of editor-bound reward slots, filled one index at a time.
/// </summary>
public class UIComponent_RewardGroup : MonoBehaviour
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public UIComponent_Reward[] rewardArray;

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
    public void Init(int _index, GDE_RewardType _type, int _count)
    {
        // An out-of-range index is ignored. A NONE type still runs Init on the slot and then hides
        // it.
        if (0 <= _index && _index < rewardArray.Length)
        {
            rewardArray[_index].Init(_type, _count);
            rewardArray[_index].gameObject.SetActive(GDE_RewardType.NONE != _type);
        }
    }


    //=====================================================
    //
    //=====================================================
    public void HideRewardArray()
    {
        // Init changes only one slot, so slots from an earlier use stay visible until this hides
        // them all.
        int _count = rewardArray.Length;
        for (int i = 0; i < _count; ++i)
        {
            rewardArray[i].gameObject.SetActive(false);
        }
    }

    #endregion
}
