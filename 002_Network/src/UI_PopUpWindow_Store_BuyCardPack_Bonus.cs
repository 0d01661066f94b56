/*
 * Fills the card pack bonus popup from a gacha random list. Each entry gets an image and a
 * localized label slot, and unused slots are blanked and disabled. The summed entry probabilities
 * go into a localized description together with the product name.
 */
using Singleton.Data;
using RenneRa.Window;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_PopUpWindow_Store_BuyCardPack_Bonus : UI_PopUpWindow_Base
{
    public Text bonusDescText                  = null;
    [SerializeField]
    public Image[] bonusImage                  = null;
    [SerializeField]
    public Text[] bonusText                    = null;

    public UI_PopUpWindow_Store_BuyCardPack_Bonus()
        : base(WindowID.POPUP_WINDOW_STORE_BUY_CARD_PACK_BONUS, true)
    {

    }

    public void Init(string _product_name, int _random_list_id)
    {
        List<GDS_ClientDefine.GDS_GachaRandomList> randomList = common.util.singleton<common.GameDB>.instance.FindGachaRandomList(_random_list_id);

        // A missing or empty list leaves every slot and the description unchanged.
        if (null == randomList || 0 >= randomList.Count)
        {
            return;
        }

        float _sum              = 0f;
        int _count              = randomList.Count;

        // Slots are filled only when both arrays can hold every entry; otherwise the slots stay as
        // they were and _sum stays 0.
        if (0 < bonusImage.Length && _count <= bonusImage.Length
         && 0 < bonusText.Length && _count <= bonusText.Length)
        {
            for(int _i = 0; _i < _count; ++_i)
            {
                _sum                        += randomList[_i].Prob;

                bonusImage[_i].sprite       = UIUtility.LoadSprite_GoodsType(randomList[_i].GoodsType);
                bonusText[_i].text          = SingletonData<Localization>.Instance.GetLocalizeStr(randomList[_i].LocalKey);
                bonusImage[_i].enabled      = true;
                bonusText[_i].enabled       = true;
            }

            // Slots past the entry count are cleared so entries from an earlier, longer list don't
            // linger.
            for(int _i = _count; _i < bonusImage.Length; ++_i)
            {
                bonusImage[_i].sprite       = null;
                bonusImage[_i].enabled      = false;
            }

            for(int _i = _count; _i < bonusText.Length; ++_i)
            {
                bonusText[_i].text          = string.Empty;
                bonusText[_i].enabled       = false;
            }
        }

        if(null != bonusDescText)
        {
            // The summed Prob values are divided by 100; entries with Prob 10 and 15 give 0.25.
            float prob              = _sum / 100f;

            string productName      = UIUtility.GetProduct_Name_LK(_product_name);

            bonusDescText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_SHOP_BOXBONUS_DESC", productName, prob.ToString());
        }
    }
}
