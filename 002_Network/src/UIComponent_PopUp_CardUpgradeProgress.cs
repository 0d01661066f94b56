/*
 * Shows how far a star card's owned stack has come toward its upgrade count, using one of two
 * bars: fullGage once the stack reaches the count, defaultGage before that. The two Init overloads
 * draw a static bar; the second draws it as it stood before _add_count cards were added.
 * Init_AniText animates the addition. When the added cards cross the count, it animates
 * defaultGage up to the count first, and the end callback OnProgress_EndAni switches to fullGage
 * and animates the rest. The private fields carry state between those two steps and are reset in
 * OnDisable.
 */
using UnityEngine;

public class UIComponent_PopUp_CardUpgradeProgress : MonoBehaviour
{
    public UIComponent_ProgressBar fullGage;
    public UIComponent_ProgressBar defaultGage;

    /// <summary>
    /// Set only when a two-step animation was started, so OnProgress_EndAni ignores end events from
    /// single-step animations.
    /// </summary>
    private bool _isChangeGage;
    private int _defaultAddCount;
    private int _addCount;

    private int _starCardID;
    /// <summary>
    /// _defaultAnimStitch keeps the value given to Init_AniText; _animStitch is the part passed to
    /// the first step, and the second step gets the difference.
    /// </summary>
    private float _animStitch;
    private float _defaultAnimStitch;

    //--------------------------------------------------------------
    private void OnDisable()
    {
        // After this reset a late end callback is a no-op until Init_AniText sets _isChangeGage
        // again; _defaultAnimStitch is not reset.
        _animStitch = 0.0f;
        _addCount = 0;
        _starCardID = 0;
        _defaultAddCount = 0;
        _isChangeGage = false;
    }
    //--------------------------------------------------------------
    public void Init(int _star_card_id)
    {
        if (_star_card_id <= 0)
        {
            return;
        }

        if (null == fullGage || null == defaultGage)
        {
            return;
        }

        var ownStack = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedStarCardStack(_star_card_id);
        int max_count = UIUtility.GetStarCardUpgredCount(_star_card_id);

        // Reaching the count exactly counts as upgradeable: with count 10 and stack 10, fullGage
        // is shown.
        bool is_upgrade = max_count <= ownStack;

        Helper_UI.SetActive(fullGage, is_upgrade);
        Helper_UI.SetActive(defaultGage, !is_upgrade);

        UIComponent_ProgressBar progress = (is_upgrade) ? fullGage : defaultGage;

        progress.Init(ownStack, max_count);
    }

    public void Init(int _star_card_id, int _add_count)
    {
        if (_star_card_id <= 0)
        {
            return;
        }

        if (null == fullGage || null == defaultGage)
        {
            return;
        }

        var ownStack = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedStarCardStack(_star_card_id);
        int max_count = UIUtility.GetStarCardUpgredCount(_star_card_id);

        // Subtracting the added cards gives the stack as it was before them, e.g. 13 owned with 5
        // added draws 8.
        int current_stack = ownStack - _add_count;

        bool is_upgrade = max_count <= current_stack;

        Helper_UI.SetActive(fullGage, is_upgrade);
        Helper_UI.SetActive(defaultGage, !is_upgrade);

        UIComponent_ProgressBar progress = (is_upgrade) ? fullGage : defaultGage;

        progress.Init(current_stack, max_count);
    }

    public void Init_AniText(int _star_card_id, int _add_count, float _anim_Stitch)
    {
        if (_star_card_id <= 0)
        {
            return;
        }

        if (null == fullGage || null == defaultGage)
        {
            return;
        }

        _addCount = _add_count;
        _starCardID = _star_card_id;

        _defaultAnimStitch = _anim_Stitch;

        var ownStack = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetOwnedStarCardStack(_starCardID);
        int max_count = UIUtility.GetStarCardUpgredCount(_starCardID);
        
        int current_stack = ownStack - _addCount;

        bool is_upgrade = max_count <= current_stack;

        SetActiveGage(is_upgrade);

        UIComponent_ProgressBar progress = (is_upgrade) ? fullGage : defaultGage;

        // Example with count 10, owned 13, added 5: current_stack is 8, not upgradeable, and 10 <
        // 13, so step one animates 2 cards (10 - 8) on defaultGage and step two animates the other
        // 3 on fullGage. The strict < matters: owned 10 with 2 added takes the else branch and
        // fills defaultGage to 10 with no switch.
        if (!is_upgrade && max_count < ownStack)
        {
            _defaultAddCount = max_count - current_stack;

            // Inside this branch _addCount is always positive, since current_stack < max_count <
            // ownStack. With the numbers above and a passed value of 1.0, _animStitch = 1.0 - 2/5
            // = 0.6 and step two gets 0.4.
            _animStitch = _defaultAnimStitch - (float)_defaultAddCount / (float)_addCount;
            _isChangeGage = true;

            // Only defaultGage gets this callback, so the switch happens once its animation ends.
            progress.eventEndAni = OnProgress_EndAni;

            progress.Init_AniBarAndText(current_stack, _defaultAddCount, max_count, _animStitch);
        }
        else
        {
            // Covers a stack that was already upgradeable (fullGage) and an addition ending at or
            // below the count (defaultGage), both in one animation.
            progress.Init_AniBarAndText(current_stack, _add_count, max_count, 0.0f);
        }

    }

    //--------------------------------------------------------------
    private void SetActiveGage(bool _is_upgrade)
    {
        Helper_UI.SetActive(fullGage, _is_upgrade);
        Helper_UI.SetActive(defaultGage, !_is_upgrade);
    }

    private void OnProgress_EndAni()
    {
        if (!_isChangeGage)
        {
            return;
        }

        SetActiveGage(true);

        if (null != fullGage)
        {
            // fullGage's end event is cleared before it is started, so nothing is chained after
            // step two.
            fullGage.eventEndAni = null;

            // The count is read again from _starCardID because it is not kept. Step two starts at
            // the count and adds what step one left over.
            int max_count = UIUtility.GetStarCardUpgredCount(_starCardID);
            int add_count = _addCount - _defaultAddCount;

            fullGage.Init_AniBarAndText(max_count, add_count, max_count, (_defaultAnimStitch - _animStitch));
        }
    }
}
