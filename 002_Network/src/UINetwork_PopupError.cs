/*
 * Holds references for a network error popup: its root, linker, retry callback and retry button.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;

public class UINetwork_PopupError : AbstractGlobalInstance<UINetwork_PopupError>
{
    protected Transform _Root;
    protected UILinker _UILinker;

    protected CallbackEmpty _OnRetry;

    protected Button _BtnRetry;
}
