/*
 * Edit-mode tester for recorded dice-rolling clips. Awake finds or adds an Animation component and
 * sorts its clip names into four lists by corner prefix. Each Space release in Update picks a
 * random corner and then a random clip from that corner's list. While a clip plays,
 * ControlAnimSpeed rewrites its speed every frame so the clip slows as it progresses.
 */
using System.Collections.Generic;

using UnityEngine;

[ExecuteInEditMode]
public class DiceAnimationTester : MonoBehaviour
{
    private Animation _Animation = null;

    public bool LoadAnimations = false;

    private List<string> _DiceRollingAnimNames_LT = new List<string>();
    private List<string> _DiceRollingAnimNames_RT = new List<string>();
    private List<string> _DiceRollingAnimNames_LB = new List<string>();
    private List<string> _DiceRollingAnimNames_RB = new List<string>();

    public float AnimSpeed = 2.0f;

    private string CurrentAnimName;

    /// <summary>
    /// The four lists are filled only here, from the states present at Awake, so clips added to the
    /// component later are never picked.
    /// </summary>
    void Awake()
    {
        _Animation = GetComponent<Animation>();
        if (_Animation == null)
        {
            _Animation = transform.gameObject.AddComponent<Animation>();
        }

        AddAllClips();
        SetupAllRollingAnimationNames();
    }

    /// <summary>
    /// Buckets each state by its DiceRolling_ corner prefix; names matching none of the four
    /// prefixes are ignored.
    /// </summary>
    private void SetupAllRollingAnimationNames()
    {
        foreach (AnimationState as1 in _Animation)
        {
            string animName = as1.name;
            if (animName.StartsWith("DiceRolling_LT")) _DiceRollingAnimNames_LT.Add(animName);
            else if (animName.StartsWith("DiceRolling_RT")) _DiceRollingAnimNames_RT.Add(animName);
            else if (animName.StartsWith("DiceRolling_RB")) _DiceRollingAnimNames_RB.Add(animName);
            else if (animName.StartsWith("DiceRolling_LB")) _DiceRollingAnimNames_LB.Add(animName);
        }
    }

    private void AddAllClips()
    {
        if (LoadAnimations == false) return;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            // Integer Random.Range excludes its upper bound, so 0 to 3 selects one of the four
            // corners with equal chance; each corner list is expected to hold at least one name.
            int randidx2 = UnityEngine.Random.Range(0, 4);
            if (randidx2 == 0)
            {
                int randidx = UnityEngine.Random.Range(0, _DiceRollingAnimNames_LT.Count);
                CurrentAnimName = _DiceRollingAnimNames_LT[randidx];
            }
            else if (randidx2 == 1)
            {
                int randidx = UnityEngine.Random.Range(0, _DiceRollingAnimNames_RT.Count);
                CurrentAnimName = _DiceRollingAnimNames_RT[randidx];
            }
            else if (randidx2 == 2)
            {
                int randidx = UnityEngine.Random.Range(0, _DiceRollingAnimNames_LB.Count);
                CurrentAnimName = _DiceRollingAnimNames_LB[randidx];
            }
            else if (randidx2 == 3)
            {
                int randidx = UnityEngine.Random.Range(0, _DiceRollingAnimNames_RB.Count);
                CurrentAnimName = _DiceRollingAnimNames_RB[randidx];
            }
            
            AnimationUtil.PlayAnimation(_Animation, CurrentAnimName, WrapMode.Once, AnimSpeed);
        }

        ControlAnimSpeed();
    }

    void ControlAnimSpeed()
    {
        if (_Animation.isPlaying)
        {
            // Speed falls linearly from 4 at the start to 1 at the end; halfway, normalizedTime
            // 0.5 gives 4 - 1.5 = 2.5. Once the clip reports playing, this replaces the AnimSpeed
            // passed at play time, in the same Update.
            _Animation[CurrentAnimName].speed = 4f - 3f * _Animation[CurrentAnimName].normalizedTime;
        } 
    }
}
