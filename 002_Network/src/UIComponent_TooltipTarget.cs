/*
 * On pointer down, reads a TooltipDataBase from the same object and lazily creates the tooltip UI
 * for the data's type under the scene's UI canvas. It fills and shows that UI, then places it
 * below the target, shifted back inside the canvas size when it would overflow. Pointer up hides
 * it only when isPointerUp_Hide is set. The tooltip UI is static, so one instance serves every
 * target.
 */
using DefineTooltip;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIComponent_TooltipTarget : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public bool isUseTooltip = true;

    public Vector2 offset;
    public bool isPointerUp_Hide = false;

    /// <summary>
    /// Instantiated only while null, so the first tooltip created is reused by every later target,
    /// whatever that target's tooltip type.
    /// </summary>
    static TooltipUIBase _tooltipUI = null;

    TooltipDataBase _tooltipData = null;
    Canvas _uiCanvas = null;
    RectTransform _targetRectTrans = null;
    /// <summary>
    /// Taken from the canvas size only while a component is zero or negative, so it is read once
    /// and then kept.
    /// </summary>
    Vector2 _defaultViewSize = Vector2.zero;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isUseTooltip == false)
        {
            return;
        }

        InitValue();

        // Without a data component on this object, pointer down shows nothing.
        if (null != _tooltipData)
        {
            ShowTooltip();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isPointerUp_Hide)
        {
            HideTooltip();
        }
    }

    void ShowTooltip()
    {
        CreateTooltipUI();
        if (null != _tooltipUI)
        {
            // Show depends on InitData succeeding, but the positioning below runs either way.
            if (_tooltipUI.InitData(_tooltipData))
            {
                _tooltipUI.Show();
            }

            var parentTrans = transform.parent;
            var siblingIndex = transform.GetSiblingIndex();
            // The target is moved under the canvas so its anchoredPosition is in canvas space
            // while it is copied. The original parent and sibling index are then restored, and the
            // world position is kept each time.
            transform.SetParent(_uiCanvas.transform);
            SetTooltipPosition();
            transform.SetParent(parentTrans);
            transform.SetSiblingIndex(siblingIndex);
        }
    }

    void SetTooltipPosition()
    {
        if (null != _targetRectTrans && null != _tooltipUI)
        {
            _tooltipUI.rectTransform.anchoredPosition = _targetRectTrans.anchoredPosition;

            var position = _tooltipUI.rectTransform.anchoredPosition;
            var tooltipSize = _tooltipUI.rectTransform.sizeDelta;
            var targetSize = _targetRectTrans.sizeDelta;

            var checkPos = Vector2.zero;
            // Example: view 1280x720, tooltip 300x100, target at (1100,-650) size 80x80, offset
            // (0,10). x check 1400 exceeds 1280, so x becomes 980. y check 650+100+10+80=840
            // exceeds 720, so y becomes -(720-100-80-10) = -530; without overflow y would be
            // -650-90 = -740.
            checkPos.x = position.x + tooltipSize.x + offset.x;
            checkPos.y = Mathf.Abs(position.y) + tooltipSize.y + offset.y + targetSize.y;

            var overSize = Vector2.zero;
            if (_defaultViewSize.x < checkPos.x)
            {
                overSize.x = checkPos.x - _defaultViewSize.x;
            }
            if (_defaultViewSize.y < checkPos.y)
            {
                overSize.y = checkPos.y - _defaultViewSize.y;
            }

            if (0.0f < overSize.x)
            {
                position.x = _defaultViewSize.x - tooltipSize.x - offset.x;
            }
            else
            {
                position.x += offset.x;
            }

            if (0.0f < overSize.y)
            {
                position.y = (_defaultViewSize.y - tooltipSize.y - targetSize.y - offset.y) * -1.0f;
            }
            else
            {
                position.y += (targetSize.y + offset.y) * -1.0f;
            }
            _tooltipUI.rectTransform.anchoredPosition = position;
        }
    }

    void CreateTooltipUI()
    {
        if (null == _tooltipUI)
        {
            // Types without a prefab name yield null, so no UI is created and ShowTooltip does
            // nothing.
            var resName = GetTooltipPrefabName(_tooltipData.tooltipType);
            if (false == string.IsNullOrEmpty(resName))
            {
                var prefab = UIUtility.CreateComponent_Common(resName);
                var instance = Instantiate(prefab);
                instance.transform.SetParent(_uiCanvas.transform);
                // The scale is reset after reparenting, since SetParent keeps the world transform.
                instance.transform.localScale = Vector3.one;
                _tooltipUI = instance.GetComponent<TooltipUIBase>();
            }
        }
    }

    void InitValue()
    {
        if (null == _tooltipData)
        {
            _tooltipData = GetComponent<TooltipDataBase>();
        }

        if (null == _targetRectTrans)
        {
            _targetRectTrans = GetComponent<RectTransform>();
        }

        // Picks the out-game window manager's canvas in the lobby scene and the in-game one
        // otherwise.
        _uiCanvas = Singleton.Data.SingletonData<SceneSharedData>.Instance.IsLobbyScene ? AbstractGlobalInstance<WindowOutGameManager>.Get().UICanvas : AbstractGlobalInstance<WindowInGameManager>.Get().UICanvas;
        if (null != _uiCanvas)
        {
            var rTransform = _uiCanvas.GetComponent<RectTransform>();
            if (_defaultViewSize.x <= 0.0f)
            {
                _defaultViewSize.x = rTransform.sizeDelta.x;
            }
            if (_defaultViewSize.y <= 0.0f)
            {
                _defaultViewSize.y = rTransform.sizeDelta.y;
            }
        }
    }

    public static void HideTooltip()
    {
        // Static, so any caller can hide the one shared tooltip; it is hidden only while it is
        // active.
        if (null != _tooltipUI && true == _tooltipUI.isActive)
        {
            _tooltipUI.Hide();
        }
    }

    string GetTooltipPrefabName(TooltipType _type)
    {
        switch (_type)
        {
            case TooltipType.Description: return "UIComponent_TooltipUI_Desc";
        }
        return null;
    }
}
