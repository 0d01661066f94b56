///=====================================================
/// UIComponent_ProgressBar
///=====================================================
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gauge that can drive an image fill, a slider and a marker line together. It can set a ratio at
/// once or animate it through coroutines.
/// </summary>
public class UIComponent_ProgressBar : MonoBehaviour
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public Slider               slider;
    public Image                gageBarImage;
    public RectTransform        gageLineRect;
    public Text                 valueText;

    /// <summary>
    /// Called from EndAni when an animation finishes. OnDisable drops it, so a listener must be set
    /// again after the object is re-enabled.
    /// </summary>
    public System.Action        eventEndAni;


    /// <summary>
    /// Rough duration of one animation run, in seconds. Each animation scales its step by
    /// Time.deltaTime divided by this value.
    /// </summary>
    [Range(0.1f, 15f)]
    [SerializeField]
    private float               AnimStitch      = 1.0f;

    //=====================================================
    // const values
    //=====================================================

    //=====================================================
    // public values
    //=====================================================

    //=====================================================
    // private values
    //=====================================================
    private RectTransform       _lineParentRect;        // slider 라인을 표시할 객체의 부모객체

    //=====================================================
    // private coroutine values
    //=====================================================
    private IEnumerator     ProcessAniBar;
    /// <summary>
    /// Both coroutine handles are kept so Clear can stop them and reset them to null. The Init_Ani
    /// and Init_AniBarAndText start checks depend on those null values.
    /// </summary>
    private IEnumerator     ProcessAniTextBar;

    #region Native UI Event

    //=====================================================
    //
    //=====================================================
    void OnDisable()
    {
        // Clear also resets the handles to null, so a later Init_Ani is not blocked by a stale
        // handle.
        Clear();

        if (null != eventEndAni)
        {
            eventEndAni = null;
        }
    }

    //=====================================================
    //
    //=====================================================
    public void Init( double _cur_value, double _max_value )
    {
        // Stops any running animation so it cannot overwrite the ratio set here.
        Clear();

        SetValueText(_cur_value, _max_value);

        // The ratio is only applied when the value fits the maximum. For example, 30 of 100 sets
        // 0.3, while 150 of 100 updates the text but leaves the bar where it was.
        if (_cur_value <= _max_value)
        {
            float _factor = (float)(_cur_value / _max_value);
            SetRatio(_factor);
        }
    }

    //=====================================================
    //
    //=====================================================
    /// <param name="_is_fill">게이지를 채우기 상태인지(false일 경우 비우기)</param>
    public void Init_Ani(double _cur_value, double _max_value, bool _is_fill = true, float _anim_stitch = 0)
    {
        Clear();

        // Only a positive argument replaces AnimStitch. It then stays in effect for later calls,
        // because the field itself is overwritten.
        AnimStitch = 0 < _anim_stitch ? _anim_stitch : AnimStitch;

        // Splits the value into full gauges plus a remainder. For example, 250 of 100 gives a
        // count of 2 and a ratio of 0.5, while 80 of 100 gives a count of 0 and a ratio of 0.8.
        int _count  = (_cur_value <= _max_value) ? (int)(0) : (int)(_cur_value / _max_value);
        float _ratio = (0 < _count) ? (float)(_cur_value % _max_value / _max_value) : (float)(_cur_value / _max_value);

        SetValueText(_cur_value, _max_value);

        if (null == ProcessAniBar)
        {
            // The fill animation gets both parts. The empty animation gets only the ratio, which
            // sets its speed.
            ProcessAniBar   = (true == _is_fill) ? OnProcess_AniBar_Fill(_count, _ratio) : OnProcess_AniBar_Empty(_ratio);
            StartCoroutine(ProcessAniBar);
        }
    }

    //=====================================================
    //
    //=====================================================
    /// <summary>
    /// 텍스트 애니메이션과 함께 바를 진행합니다.
    /// </summary>
    /// <remarks>현재 값과 추가되는 값, 최대 값을 가지고 진행</remarks>
    public void Init_AniBarAndText(double _prev_value, double _add_value, double _max_value, float _anim_stitch = 0)
    {
        // Init stops both coroutines and sets the bar to the starting value, so the check below
        // mainly requires the object to be active. StartCoroutine cannot run on an inactive
        // object.
        Init(_prev_value, _max_value);

        AnimStitch = 0 < _anim_stitch ? _anim_stitch : AnimStitch;

        if (true == this.gameObject.activeInHierarchy && null == ProcessAniTextBar)
        {
            ProcessAniTextBar = OnProcess_AniBarAndText(_prev_value, _add_value, _max_value);
            StartCoroutine(ProcessAniTextBar);
        }
    }

    #endregion

    /// <summary>
    /// Moves the bar from the previous ratio to the end ratio over about AnimStitch seconds. For
    /// example, with 30 previous, 50 added and a maximum of 100, the bar runs from 0.3 to 0.8 at
    /// 0.5 per AnimStitch.
    /// </summary>
    private IEnumerator OnProcess_AniBarAndText(double _prev_value, double _add_value, double _max_value)
    {
        double _allValue = _prev_value + _add_value;
        float _prevRatio = (float)(_prev_value / _max_value);
        // A previous value at or above the maximum restarts the bar from empty.
        _prevRatio = (1 <= _prevRatio) ? 0 : _prevRatio;

        float _endRatio = (float)(_allValue / _max_value);
        _endRatio = (1 <= _endRatio)? 1 : _endRatio;

        // When the bar has no room left to grow, the speed falls back to 1. For example, 100
        // previous plus 50 added with a maximum of 100 gives a start of 0, an end of 1 and a speed
        // of 1.
        float _ratio = (_prevRatio < _endRatio) ? _endRatio - _prevRatio : 1;

        long _prevValue = 0;

        float _factor = _prevRatio;
        while (_factor < _endRatio)
        {
            _factor += _ratio * (Time.deltaTime / AnimStitch);
            _factor = ExtendMath.Clamp01(_factor);
            // The text counts up in step with the bar; 40 prev plus 60 added at factor 0.7 shows
            // 70.
            _prevValue = (long)(_prev_value + _add_value * ((_factor - _prevRatio) / _ratio));
            SetValueText(_prevValue, _max_value);
            SetRatio(_factor);
            yield return null;
        }

        // 마지막으로 강제로 세팅
        Init(_allValue, _max_value);
        EndAni();

        yield break;
    }

    //=====================================================
    //
    //=====================================================
    private IEnumerator OnProcess_AniBar_Fill(int maxGageCount, float _ratio)
    {
        int     _maxCount   = maxGageCount;
        float   _endRatio   = GetEndRatio_Fill(_maxCount, _ratio);
        float   _factor     = 0;
        bool    _isEndAni   = false;
        SetRatio(_factor);

        while (_factor < _endRatio && false == _isEndAni)
        {
            _factor += (_ratio + maxGageCount)* (Time.deltaTime / AnimStitch);
            _factor = ExtendMath.Clamp01(_factor);
            SetRatio(_factor);

            // At each gauge end, the remaining count drops and the factor resets to 0. The bar is
            // only redrawn on the next pass, so the final pass ends showing its last drawn value.
            if (_endRatio <= _factor)
            {
                if (0 < _maxCount)
                {
                    --_maxCount;
                }
                else
                {
                    _isEndAni = true;
                }

                _endRatio = GetEndRatio_Fill(_maxCount, _ratio);
                _factor = 0;
            }

            yield return null;
        }

        EndAni();

        yield break;
    }

    //=====================================================
    //
    //=====================================================
    ///<summary>
    ///게이지를 줄이어 가는 애니메이션
    ///</summary>
    IEnumerator OnProcess_AniBar_Empty(float _ratio)
    {
        float _factor = 1f;
        bool _isEndAni = false;

        while (0 < _factor && false == _isEndAni)
        {
            _ratio = (0 >= _ratio) ? 1f : _ratio;

            _factor -= _ratio * (Time.deltaTime / AnimStitch);
            _factor = ExtendMath.Clamp01(_factor);
            SetRatio(_factor);
            yield return null;
        }

        EndAni();

        yield break;
    }

    //=====================================================
    //
    //=====================================================
    private void EndAni()
    {
        // Clear runs before the callback, so the callback can start a new animation without the
        // handle checks blocking it.
        Clear();

        if (null != eventEndAni)
        {
            eventEndAni();
        }
    }

    //=====================================================
    //
    //=====================================================
    /// <summary>
    /// 게이지 텍스트를 설정
    /// </summary>
    private void SetValueText(double _cur, double _max)
    {
        if (null != valueText)
        {
            StringBuilder _builder = new StringBuilder();
            // For example, 70 and 100 produce the text 70/100.
            _builder.AppendFormat("{0}/{1}", _cur, _max);
            valueText.text = _builder.ToString();
        }
        return;
    }

    /// <summary>
    /// Applies one ratio, in the range 0 to 1, to every bound display: the image fill, the slider
    /// and the marker line. Displays that are not bound are skipped.
    /// </summary>
    public void SetRatio(float _ratio)
    {
        if (null != gageBarImage)
        {
            Helper_UI.SetImageFillAmount(gageBarImage, _ratio);
        }

        if (null != slider)
        {
            Helper_UI.SetSliderValue(slider, _ratio);
        }

        SetLinePosition(_ratio);
    }

    //=====================================================
    //
    //=====================================================
    private void SetLinePosition(float _ratio)
    {
        if (null != gageLineRect)
        {
            // The marker is hidden at a ratio of 0 and placed at the matching fraction of its
            // parent's width otherwise.
            bool _bShow = (0 < _ratio) ? true : false;
            Helper_UI.SetActive(gageLineRect, _bShow);

            if (true == _bShow)
            {
                if (null == _lineParentRect)
                {
                    // The parent RectTransform is looked up once and then cached for later calls.
                    _lineParentRect = gageLineRect.transform.parent.GetComponent<RectTransform>();
                }

                Vector2 _vec2Pos = Vector2.zero;
                // For example, a 400-wide parent at a ratio of 0.25 puts the marker at x 100.
                _vec2Pos.x = _lineParentRect.rect.width * _ratio;
                gageLineRect.anchoredPosition = _vec2Pos;
            }
        }
    }

    //=====================================================
    //
    //=====================================================
    private float GetEndRatio_Fill(int _max_count, float _ratio)
    {
        // A whole gauge is still pending, so the pass runs to 1. The last pass stops at the
        // remainder ratio.
        return (0 < _max_count) ? 1 : _ratio;
    }

    //=====================================================
    //
    //=====================================================
    public void Clear()
    {
        if (null != ProcessAniBar)
        {
            StopCoroutine(ProcessAniBar);
            ProcessAniBar = null;
        }
        if (null != ProcessAniTextBar)
        {
            StopCoroutine(ProcessAniTextBar);
            ProcessAniTextBar = null;
        }
    }

    //=====================================================
    // protected functions
    //=====================================================

    //=====================================================
    // public functions
    //=====================================================
}
