///=====================================================
/// UIComponent_Product_SaleType
///=====================================================

using UnityEngine;

/// <summary>
/// Shows at most one sale badge, chosen by sale type from the editor-bound array.
/// </summary>
public class UIComponent_Product_SaleType : MonoBehaviour
{
    //=====================================================
    // UnityEditor bind
    //=====================================================
    public GameObject[]     saleTypeArray;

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
    public void Init(GDE_SaleType _type)
    {
        // default off
        HideSaleIcon();

        // The enum value is shifted down by one, so value 1 uses element 0 and value 3 uses
        // element 2. A value of 0, or one past the array length, leaves every badge hidden.
        int _index = (int)_type - 1 ;
        if (0 <= _index && _index < saleTypeArray.Length)
        {
            Helper_UI.SetActive(saleTypeArray[_index], true);   
        }
    }

    /// <summary>
    /// Clears every badge first, so a tile reused with a new sale type never keeps the old badge
    /// visible.
    /// </summary>
    void HideSaleIcon()
    {
        int _count = saleTypeArray.Length;
        for (int i = 0; i < _count; ++i)
        {
            Helper_UI.SetActive(saleTypeArray[i], false);    
        }
    }

    #endregion




}
