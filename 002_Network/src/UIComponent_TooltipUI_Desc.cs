/*
 * A description tooltip that fills its text from a localization key and parameters, then lays
 * itself out. The text width is its initial width minus the left and right margins, and its height
 * is the text's preferred height at that width. The text sits at the left and top margins, and the
 * tooltip's height is the text height plus the top and bottom margins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIComponent_TooltipUI_Desc : TooltipUIBase
{
    public Text descText;

    Vector2 _textDefaultSize;

    public UIComponent_TooltipUI_Desc():base(DefineTooltip.TooltipType.Description)
    {

    }

    protected override void Initialize()
    {
        if (null != descText)
        {
            // The initial size is the base for every layout, so repeated Align calls do not keep
            // shrinking the width.
            _textDefaultSize = descText.rectTransform.sizeDelta;
        }
    }

    protected override void Clear()
    {
        
    }

    protected override void SetData(TooltipDataBase _data)
    {
        var cutscene = _data as UIComponent_TooltipData_Desc;
        SetUI(cutscene.kDesc, cutscene.paramArray);
    }

    protected override void Align()
    {
        // Order matters: the text must be sized before SetTooltipSize reads its height.
        SetTextSize();
        SetTextPos();
        SetTooltipSize();
    }

    void SetUI(string _key, params string[] _params)
    {
        if (null != descText)
        {
            descText.text = Singleton.Data.SingletonData<Localization>.Instance.GetLocalizeStr(_key, _params);
        }
    }

    void SetTooltipSize()
    {
        if (null != descText && null != rectTransform)
        {
            Vector2 size = rectTransform.sizeDelta;
            size.y = descText.rectTransform.rect.height + tooltipMargin.top + tooltipMargin.bottom;
            rectTransform.sizeDelta = size;
        }
    }

    void SetTextPos()
    {
        if (null != descText)
        {
            var position = Vector2.zero;
            position.x += tooltipMargin.left;
            // The y value is negated so the text moves down by the top margin.
            position.y -= tooltipMargin.top;
            descText.rectTransform.anchoredPosition = position;
        }
    }

    void SetTextSize()
    {
        if (null != descText)
        {
            // Example: default width 400 with 20 left and 20 right margins gives 360. The width is
            // applied first so preferredHeight is measured with wrapping at 360.
            var size = _textDefaultSize;
            size.x -= tooltipMargin.left + tooltipMargin.right;
            descText.rectTransform.sizeDelta = size;
            size.y = descText.preferredHeight;
            descText.rectTransform.sizeDelta = size;
        }
    }
}
