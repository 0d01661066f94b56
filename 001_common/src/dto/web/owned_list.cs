using System.Collections.Generic;
using System.Linq;
using common;
using common.dto.web;

/// <summary>
/// Lookups over the owned lists. The class is in the global namespace because the client calls
/// them from files that import no common namespace.
/// </summary>
public static class owned_list_extension
{
    public static List<CHARACTER_ITEM> equip_item_get_list(this List<CHARACTER_ITEM> list, long character_uid)
    {
        return list.FindAll(item => item.EQUIP_CHARACTER_UID == character_uid);
    }

    /// <summary>
    /// The deck's star card UIDs in slot order, empty slots as 0, so an index is a slot; an
    /// unknown deck gives an empty list.
    /// </summary>
    public static List<long> deck_in_starcard_get_list(this List<DECK> list, byte deck_num)
    {
        var deck = list.Find(d => d.DECK_NUM == deck_num);
        if (deck == null)
            return new List<long>();
        return new List<long> { deck.DECK_SLOT_1, deck.DECK_SLOT_2, deck.DECK_SLOT_3, deck.DECK_SLOT_4, deck.DECK_SLOT_5, deck.DECK_SLOT_6, deck.DECK_SLOT_7, deck.DECK_SLOT_8 };
    }

    /// <summary>
    /// For every collection, by its group id: true when the player owns all of its star cards
    /// (not used up as material) and has not yet taken its reward.
    /// </summary>
    public static List<KeyValuePair<int, bool>> check_collection_reward_list(this List<STARCARD> owned, List<COLLECTION_REWARD> rewarded)
    {
        var result = new List<KeyValuePair<int, bool>>();
        foreach (var group in GameDB.instance.GetCollectionList().GroupBy(row => row.GroupID).OrderBy(g => g.Key))
        {
            bool complete = group.All(row => owned.Exists(card => card.STARCARD_ID == row.StarCardID && card.DESTROY == 0));
            bool taken = rewarded.Exists(reward => reward.COLLECTION_ID == group.Key);
            result.Add(new KeyValuePair<int, bool>(group.Key, complete && !taken));
        }
        return result;
    }
}
