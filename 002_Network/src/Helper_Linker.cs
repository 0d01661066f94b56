/*
 * Static, null-tolerant shortcuts for reading and changing UI parts that a UILinker holds by name:
 * texts, images, switch objects, toggles and money labels. Every public method first checks that
 * the linker is not null and the name not empty. When that check fails, getters return null, false
 * or 0 and setters do nothing. Setters also skip the write when the linker finds no part under
 * that name, so a mistyped name fails silently instead of throwing. The GetComponentIn methods
 * chain a named lookup with a GetComponent call through the private helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton;
using Singleton.Data;


public static class Helper_Linker
{
    #region inner_method_define
    /// <summary>
    /// Takes a Component so that a Text or Image found by name can be passed in directly. Unity's
    /// overloaded null comparison treats a destroyed component as null, so this returns null
    /// instead of throwing.
    /// </summary>
    private static T GetComponentImpl<T>(Component _obj) where T:Component
    {
        T rst = null;

        if( null != _obj )
        {
            rst = _obj.GetComponent<T>();
        }

        return rst;
    }

    /// <summary>
    /// GameObject overload used for switch objects, with the same null rule.
    /// </summary>
    private static T GetComponentImpl<T>(GameObject _obj) where T:Component
    {
        T rst = null;

        if( null != _obj )
        {
            rst = _obj.GetComponent<T>();
        }

        return rst;
    }
    #endregion inner_method_define


    #region any_component
    /// <summary>
    /// Returns null when the text lookup fails or when the text's object has no T component.
    /// </summary>
    public static T GetComponentInText<T>(UILinker _linker, string _obj_name) where T:Component
    {
        T rst = null;

        Text linked_text = GetText(_linker, _obj_name);
        rst = GetComponentImpl<T>( linked_text );

        return rst;
    }
    
    /// <summary>
    /// Same chain as GetComponentInText, starting from the linked Image instead.
    /// </summary>
    public static T GetComponentInImage<T>(UILinker _linker, string _obj_name) where T:Component
    {
        T rst = null;

        Image linked_image = GetImage(_linker, _obj_name);
        rst = GetComponentImpl<T>( linked_image );

        return rst;
    }
    
    /// <summary>
    /// Searches only the switch object itself, because GetComponent does not look into children.
    /// </summary>
    public static T GetComponentInSwitchObject<T>(UILinker _linker, string _obj_name) where T:Component
    {
        T rst = null;

        GameObject linked_obj = GetSwitchObject(_linker, _obj_name);
        rst = GetComponentImpl<T>( linked_obj );

        return rst;
    }
    #endregion any_Component


    #region awake_deactive_method
    public static void SetActiveLinkedGO(UILinker _linker, string _obj_name, bool _active)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            _linker.SwitchGameObject(_obj_name, _active);
        }
    }

    /// <summary>
    /// False comes back both for an inactive object and for a missing linker or name, so callers
    /// cannot tell those cases apart.
    /// </summary>
    public static bool ActiveInHierarchy(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.CheckSwitchObject(_obj_name);
        }


        return false;
    }

    /// <summary>
    /// Both names must be non-empty here; an empty tag makes the call do nothing.
    /// </summary>
    public static void ToggleLinkedObject(UILinker _linker, string _obj_name, string _tag_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) &&
            !string.IsNullOrEmpty(_tag_name) )
        {
            _linker.ToggleLinkedObject(_obj_name, _tag_name);
        }
    }

    /// <summary>
    /// Unlike ToggleLinkedObject, this overload does not check _tag_name, so a null or empty tag
    /// still reaches CheckToggleObject.
    /// </summary>
    public static bool ActiveInHierarchy(UILinker _linker, string _obj_name, string _tag_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.CheckToggleObject(_obj_name, _tag_name);
        }


        return false;
    }
    #endregion awake_deactive_method


    #region show_hide_method
    /// <summary>
    /// The text setters below repeat this lookup rather than calling GetText, so each one does its
    /// own linker and name check.
    /// </summary>
    public static Text GetText(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.GetLinked_Text(_obj_name);
        }

        return null;
    }

    public static void SetText(UILinker _linker, string _obj_name, string _text)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            Text linked_text = _linker.GetLinked_Text(_obj_name);
            if( null != linked_text )
            {
                // Null is turned into string.Empty, so passing null clears the label.
                string text = string.IsNullOrEmpty(_text) ? string.Empty : _text;
                linked_text.text = text;
            }
        }
    }

    public static void SetTextColor(UILinker _linker, string _obj_name, Color _color)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            Text linked_text = _linker.GetLinked_Text(_obj_name);
            if( null != linked_text )
            {
                linked_text.color = _color;
            }
        }
    }

    public static Image GetImage(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.GetLinked_Image(_obj_name);
        }

        return null;
    }

    public static void SetSprite(UILinker _linker, string _obj_name, Sprite _sprite)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            Image linked_image = _linker.GetLinked_Image(_obj_name);
            if( null != linked_image )
            {
                linked_image.sprite = _sprite;
            }
        }
    }

    public static void SetImageColor(UILinker _linker, string _obj_name, Color _color)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            Image linked_image = _linker.GetLinked_Image(_obj_name);
            if( null != linked_image )
            {
                linked_image.color = _color;
            }
        }
    }

    /// <summary>
    /// The image goes to Helper_UI even when the lookup returns null, so any handling of a missing
    /// image is left to Helper_UI.SetImageFillAmount.
    /// </summary>
    public static void SetImageFillAmount(UILinker _linker, string _obj_name, float _ratio)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            Helper_UI.SetImageFillAmount( _linker.GetLinked_Image(_obj_name), _ratio);
        }
    }

    /// <summary>
    /// Returns the GameObject stored as a switch object; GetComponentInSwitchObject searches this
    /// object.
    /// </summary>
    public static GameObject GetSwitchObject(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.GetLinkedSwitchObject(_obj_name);
        }

        return null;
    }

    /// <summary>
    /// A result of 0 can mean a real zero amount or a missing linker, name or money label.
    /// </summary>
    public static long GetMoney(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                return money_text.Money;
            }
        }

        return 0;
    }

    /// <summary>
    /// The long and string overloads differ only in which SetMoney overload of
    /// UIComponent_MoneyText they reach.
    /// </summary>
    public static void SetMoney(UILinker _linker, string _obj_name, long _money)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney(_money);
            }
        }
    }
    public static void SetMoney(UILinker _linker, string _obj_name, string _money)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney(_money);
            }
        }
    }

    public static void SetMoney_Notation(UILinker _linker, string _obj_name, long _money)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney_Notation(_money);
            }
        }
    }
    /// <summary>
    /// delay and duration go to the money label unchanged; if the label is not found, no animation
    /// starts.
    /// </summary>
    public static void SetMoney_Notation_WithAni(UILinker _linker, string _obj_name, long _money, float delay, float duration)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney_Notation_WithAni(_money, delay, duration);
            }
        }
    }
    /// <summary>
    /// Same as the three-argument notation call, but it also passes the price type to the label.
    /// </summary>
    public static void SetMoney_Notation(UILinker _linker, string _obj_name, long _money, GDE_PriceType _price_type)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney_Notation(_money, _price_type);
            }
        }
    }
    
    public static void SetMoney_SpecialSymbols(UILinker _linker, string _obj_name, long _money)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoney_SpecialSymbols(_money);
            }
        }
    }

    public static void SetMoneyColor(UILinker _linker, string _obj_name, Color _color)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoneyColor(_color);
            }
        }
    }

    /// <summary>
    /// Passes 0f as the extra last argument of the label's SetMoneyWithAni. When the linker, name
    /// or label is missing, _call_back is never invoked, so no follow-up step should depend on it.
    /// </summary>
    public static void SetMoneyWithAni(UILinker _linker, string _obj_name, long _dst_money, float _duration, CallbackEmpty _call_back)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                money_text.SetMoneyWithAni(_dst_money, _duration, _call_back, 0f);
            }
        }
    }

    /// <summary>
    /// Gives direct access to the money label for calls that this class does not wrap.
    /// </summary>
    public static UIComponent_MoneyText GetMoneyText(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            return _linker.GetLinked_MoneyText(_obj_name);
        }

        return null;
    }

    /// <summary>
    /// Returns the Text inside the money label, or null when any step of the lookup fails.
    /// </summary>
    public static Text GetMoneyLinkedText(UILinker _linker, string _obj_name)
    {
        if( null != _linker &&
            !string.IsNullOrEmpty(_obj_name) )
        {
            UIComponent_MoneyText money_text = _linker.GetLinked_MoneyText(_obj_name);
            if( null != money_text )
            {
                return money_text.LinkedText;
            }
        }

        return null;
    }
    #endregion show_hide_method
}
