using UnityEngine;

/// <summary>
/// The coupon part of the option page; its input and button live on the page's prefab.
/// </summary>
public class UIComponent_PopUp_Option_Coupon : MonoBehaviour
{
}
