/*
 * Keeps the client-side copy of a player's owned items, offices, star cards, decks and card backs,
 * and answers UI questions about them by combining that owned data with static definitions from
 * the GameDB singleton. Login, dev login and relogin responses replace whole lists through the
 * SetData_ overloads, while later server replies merge single entries or lists by matching UID or
 * ID, replacing in place or appending. Upgrade and evolution checks each find the owned entry
 * again, look up its definition, then compare stack counts or account gold against table values,
 * returning false or 0 when any lookup misses. Card back changes go out as HTTP requests whose
 * success callbacks merge the returned entries and refresh the card back popup if it is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public partial class ClientLobbyStatus
{
    // remove item
    #region FUNCTION ITEM DELETE
    public void RemoveItem(long itemUID)
    {
        // Only the first entry with a matching UID is removed. The break right after RemoveAt
        // matters because Count was cached before the loop and the list is now one shorter. An
        // unknown UID leaves the list unchanged.
        int Count = this.OwnedItemList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (this.OwnedItemList[i].ITEM_UID == itemUID)
            {
                this.OwnedItemList.RemoveAt(i);
                break;
            }
        }
    }
    #endregion

    // check item status
    #region FUNCTION ITEM QUERY
    // do you own this item?
    public bool IsOwnedItem(long ItemUID)
    {
        // Ownership here means only that FindItemByItemUID returned a non-null entry.
        common.dto.web.CHARACTER_ITEM OwnedItem = this.FindItemByItemUID(ItemUID);
        if (OwnedItem != null)
            return true;
        return false;
    }

    // is the item inventory full?
    public bool IsFullItemInven()
    {
        // An absent or empty list counts as not full without reading the constant. With
        // MaxInvenCount_Item at 100, 100 owned items gives true and 99 gives false.
        if (this.OwnedItemList != null && this.OwnedItemList.Count > 0)
        {
            int MaxInvenCount = common.util.singleton<common.GameDB>.instance.FindConstance("MaxInvenCount_Item");
            return (this.OwnedItemList.Count >= MaxInvenCount);
        }
        return false;
    }

    // is item level up possible?
    public bool IsItemAnUpgradebleCondition(long ItemUID)
    {
        // Ownership is checked and then the entry is fetched again. Grades 0 to 3 pass and grade 4
        // or above returns false, so a grade 3 item is upgradable and a grade 4 item is not.
        if (this.IsOwnedItem(ItemUID))
        {
            common.dto.web.CHARACTER_ITEM OwnedItem = this.FindItemByItemUID(ItemUID);
            if (OwnedItem != null)
                return (OwnedItem.GRADE < 4);
        }
        return false;
    }

    // can you afford it?
    public bool IsItemAnUpgradebleMoney(long ItemUID)
    {
        if (this.IsOwnedItem(ItemUID))
        {
            common.dto.web.CHARACTER_ITEM OwnedItem = this.FindItemByItemUID(ItemUID);
            if (OwnedItem != null)
            {
                // The definition row is keyed by item ID and the item's current grade cast to
                // GDE_ItemGrade, so EvolvePrice is the price for leaving that grade. Gold equal to
                // the price counts as affordable.
                GDS_ClientDefine.GDS_CharacterItem itemdata = common.util.singleton<common.GameDB>.instance.FindItem(OwnedItem.ITEM_ID, (GDE_ItemGrade)OwnedItem.GRADE);
                if (itemdata != null)
                    return (this.GetAccountGold() >= itemdata.EvolvePrice);
            }
        }
        return false;
    }

    // get item level up cost
    public int GetItemUpgradeCost(long ItemUID)
    {
        if (this.IsOwnedItem(ItemUID))
        {
            common.dto.web.CHARACTER_ITEM OwnedItem = this.FindItemByItemUID(ItemUID);
            if (OwnedItem != null)
            {
                // This uses the same lookup as IsItemAnUpgradebleMoney. It returns 0 when the item
                // is not owned or has no row, so a 0 result cannot be told apart from a missing
                // row.
                GDS_ClientDefine.GDS_CharacterItem itemdata = common.util.singleton<common.GameDB>.instance.FindItem(OwnedItem.ITEM_ID, (GDE_ItemGrade)OwnedItem.GRADE);
                if (itemdata != null)
                    return itemdata.EvolvePrice;
            }
        }
        return 0;
    }
    #endregion

    // sorting
    #region FUNCTION ITEM SORT
    public void SortOwnedItemList(ref List<common.dto.web.CHARACTER_ITEM> List, common.logic.game.SortType SortType)
    {
        // Sorts the caller's list in place with an OwnedItemSort comparer built from SortType. The
        // ref parameter itself is never reassigned.
        List.Sort(new OwnedItemSort(SortType));
    }
    #endregion

    // setup office
    #region FUNCTION OFFICE SETTING
    // Setup Client Office data.
    private void SetData_Office(common.net.msg.web.response.account_login response)
    {
        // The three SetData_Office overloads differ only in the response type, and each replaces
        // the owned office list wholesale.
        SetOwnedOfficeList(response.office_list);
    }

    private void SetData_Office(common.net.msg.web.response.account_login_dev response)
    {
        SetOwnedOfficeList(response.office_list);
    }

    private void SetData_Office(common.net.msg.web.response.account_relogin response)
    {
        SetOwnedOfficeList(response.office_list);
    }

    // set all office list
    public void SetAllOfficeList()
    {
        // Loads every office definition from GameDB into AllOfficeList through the ref argument.
        common.util.singleton<common.GameDB>.instance.GetAllOffice(ref this.AllOfficeList);
    }

    // all office list call
    public List<GDS_ClientDefine.GDS_Office> GetAllOfficeList()
    {
        // Returns the live field, so a caller that changes this list changes the stored state.
        return this.AllOfficeList;
    }

    // Office_Data
    // ownership office list setting
    public void SetOwnedOfficeList(List<common.dto.web.OFFICE> List)
    {
        // Clear followed by AddRange keeps the same list object, so references handed out by
        // GetOwnedOfficeList see the new contents. A null argument makes AddRange throw after the
        // old contents are already gone.
        OwnedOfficeList.Clear();
        OwnedOfficeList.AddRange(List);
    }

    // Slot Set
    public void SetRenewalSlotList(Dictionary<int, bool> List)
    {
        // The old dictionary, unless it is the one passed in, is cleared before the reference is
        // swapped, so anyone still holding it from GetRenewalSlotList sees it empty. After this,
        // the caller's dictionary itself is stored, not a copy.
        if (!ReferenceEquals(RenewalSlotList, List))
            RenewalSlotList.Clear();
        RenewalSlotList = List;
    }

    // ownership office list call
    public List<common.dto.web.OFFICE> GetOwnedOfficeList()
    {
        // Returns the live list, not a copy.
        return this.OwnedOfficeList;
    }

    public Dictionary<int, bool> GetRenewalSlotList()
    {
        return RenewalSlotList;
    }

    /// <summary>
    /// Empties the dictionary in place. Every holder of it sees it emptied, including the caller
    /// whose own dictionary was stored by SetRenewalSlotList.
    /// </summary>
    public void ClearRenewalSlotList()
    {
        RenewalSlotList.Clear();
    }

    public common.dto.web.OFFICE GetInUseOffice()
    {
        // Returns the first office whose ISUSE_OFFICE is exactly 1, or null when none is marked.
        int Count = OwnedOfficeList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (OwnedOfficeList[i].ISUSE_OFFICE == 1)
                return OwnedOfficeList[i];
        }
        return null;
    }

    // get office deployment list
    public List<int> GetOfficeSlotList(int OfficeID)
    {
        // Returns the get_office_slot_list result of the first owned office with this ID. It
        // returns null when the office is not owned, and SetOfficeDeployCharIDList then stores
        // that null.
        int Count = this.OwnedOfficeList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (this.OwnedOfficeList[i].OFFICE_ID == OfficeID)
                return OwnedOfficeList[i].get_office_slot_list();
        }
        return null;
    }

    // Find office by office ID
    public common.dto.web.OFFICE FindOfficeByOfficeID(int OfficeID)
    {
        int Count = this.OwnedOfficeList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (OwnedOfficeList[i].OFFICE_ID == OfficeID)
                return OwnedOfficeList[i];
        }
        return null;
    }

    // add office
    public void AddOffice(common.dto.web.OFFICE Office)
    {
        // Null offices and IDs of zero or below are ignored. An office already held under the same
        // ID is replaced at its position, and only an unseen ID is appended.
        if (Office == null || Office.OFFICE_ID <= 0)
            return;

        int Count = this.OwnedOfficeList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (OwnedOfficeList[i].OFFICE_ID == Office.OFFICE_ID)
            {
                OwnedOfficeList[i] = Office;
                return;
            }
        }
        OwnedOfficeList.Add(Office);
    }

    // renewal office
    public void RenewalOffice(common.dto.web.OFFICE Office)
    {
        // Replace-only: an office whose ID is not already owned is dropped without being added.
        if (Office == null || Office.OFFICE_ID <= 0)
            return;

        int Count = this.OwnedOfficeList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (OwnedOfficeList[i].OFFICE_ID == Office.OFFICE_ID)
            {
                OwnedOfficeList[i] = Office;
                return;
            }
        }
    }

    public void RenewalOfficeList(List<common.dto.web.OFFICE> OfficeList)
    {
        // Merges each incoming office: it replaces the first owned office with the same ID,
        // otherwise it is appended. Owned [1,2] plus incoming [2,3] gives [1,2',3]. The owned
        // Count is read again for each incoming entry, so incoming [3,3] appends 3 once and then
        // overwrites it with the second copy.
        int NeedCount = OfficeList.Count;
        for (int i = 0; i < NeedCount; i++)
        {
            bool bRenewal = false;
            int Count = this.OwnedOfficeList.Count;
            for (int j = 0; j < Count; ++j)
            {
                if (OwnedOfficeList[j].OFFICE_ID == OfficeList[i].OFFICE_ID)
                {
                    bRenewal = true;
                    OwnedOfficeList[j] = OfficeList[i];
                    break;
                }
            }

            if (!bRenewal)
                OwnedOfficeList.Add(OfficeList[i]);

        }
    }

    // get character list for deployment
    public void SetOfficeDeployCharIDList(int OfficeID)
    {
        // Stores the slot list of the given office. This is null when the player does not own that
        // office.
        OfficeDeployCharIDList = GetOfficeSlotList(OfficeID);
    }

    public void ClearOfficeDeployCharIDList()
    {
        // Each slot is set to -1 rather than removed, so the slot count and indexes stay the same.
        // The counting below treats only positive IDs as occupied.
        int Count = OfficeDeployCharIDList.Count;
        for (int i = 0; i < Count; ++i)
        {
            OfficeDeployCharIDList[i] = -1;
        }
    }

    // get list of character IDs for deployment
    public List<int> GetOfficeDeployCharIDList()
    {
        return OfficeDeployCharIDList;
    }

    public int GetOfficeDeployCharCount()
    {
        // A slot counts only when its ID is positive and GameDB has a definition for it. Slots
        // [5,-1,0,7] with both 5 and 7 defined give 2, and an ID missing from GameDB is not
        // counted.
        int iCount = 0;
        for (int i = 0; i < OfficeDeployCharIDList.Count; ++i)
        {
            if (OfficeDeployCharIDList[i] > 0)
            {
                GDS_ClientDefine.GDS_Character gc = common.util.singleton<common.GameDB>.instance.FindCharacter(OfficeDeployCharIDList[i]);
                if (gc != null)
                    ++iCount;
            }
        }
        return iCount;
    }

    // update character ID for deployment
    public void RenewalOfficeDeployCharID(int Index, int CharacterID)
    {
        // An index outside 0 to Count-1 is ignored without error.
        if (Index >= 0 && Index < OfficeDeployCharIDList.Count)
        {
            OfficeDeployCharIDList[Index] = CharacterID;
        }
    }

    // Office slot deployment confirmation
    public bool IsOfficeDeployCharID(long CharacterUID)
    {
        // The UID is resolved to the owned character, and its CHARACTER_ID is then compared
        // against the slots. Deployment is therefore matched by character definition ID, not by
        // UID.
        if (IsOwnedCharacter(CharacterUID))
        {
            common.dto.web.CHARACTER OwnedCharacter = this.FindCharacterFromCharacterUID(CharacterUID);
            if (OwnedCharacter != null)
            {
                int Count = OfficeDeployCharIDList.Count;
                for (int i = 0; i < Count; ++i)
                {
                    if (OfficeDeployCharIDList[i] == OwnedCharacter.CHARACTER_ID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    // check if you own your office
    public bool IsOwnedOffice(int OfficeID)
    {
        // True exactly when FindOfficeByOfficeID finds the office in the owned list.
        common.dto.web.OFFICE OwnedOffice = this.FindOfficeByOfficeID(OfficeID);
        if (OwnedOffice != null)
            return true;
        return false;
    }

    // can you afford to buy the office?
    public bool IsPurchaseOffice(int OfficeID)
    {
        // An office with no definition row cannot be bought.
        GDS_ClientDefine.GDS_Office GDSOffice = common.util.singleton<common.GameDB>.instance.FindOffice(OfficeID);
        if (GDSOffice == null)
            return false;

        // The price type picks the balance: CASH compares the account cash sum and GOLD compares
        // gold, and a balance equal to the price passes. With Price 500 and gold 500 the result is
        // true. Any other price type returns false.
        if (GDSOffice.PriceType == GDE_PriceType.CASH)
        {
            return (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountCashSum() >= GDSOffice.Price);
        }
        else if (GDSOffice.PriceType == GDE_PriceType.GOLD)
        {
            return (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountGold() >= GDSOffice.Price);
        }

        return false;
    }
    #endregion

    // sorting
    #region FUNCTION OFFICE SORT
    public void SortOfficeList(ref List<GDS_ClientDefine.GDS_Office> List)
    {
        // Sorts the given definition list in place with the OfficeSort comparer.
        List.Sort(new OfficeSort());
    }
    #endregion

    // setup starcard
    #region FUNCTION STARCARD SETTING
    // Setup Client StarCard data.
    private void SetData_StarCard(common.net.msg.web.response.account_login response)
    {
        // Owned cards are set first because SetOwnedStarCardList also runs InitClient_StarCard.
        // Decks and card backs follow, and the relogin and dev overloads use the same order.
        SetOwnedStarCardList(response.starcard_list);
        SetUseCardDeckList(response.deck_list);
        SetOwnedStarCardBackList(response.starcard_back_list);
    }

    private void SetData_StarCard(common.net.msg.web.response.account_login_dev response)
    {
        SetOwnedStarCardList(response.starcard_list);
        SetUseCardDeckList(response.deck_list);
        SetOwnedStarCardBackList(response.starcard_back_list);
    }

    private void SetData_StarCard(common.net.msg.web.response.account_relogin response)
    {
        SetOwnedStarCardList(response.starcard_list);
        SetUseCardDeckList(response.deck_list);
        SetOwnedStarCardBackList(response.starcard_back_list);
    }

    // set all starcard list
    public void SetAllStarCardList()
    {
        // Loads every star card definition from GameDB into AllStarCardList through the ref
        // argument.
        common.util.singleton<common.GameDB>.instance.GetAllStarCard(ref this.AllStarCardList);
    }

    // all starcard list call
    public List<GDS_ClientDefine.GDS_StarCard> GetAllStarCardList()
    {
        return this.AllStarCardList;
    }

    public int GetAllStarCardCount()
    {
        // Counts definitions, not the cards the player owns.
        return AllStarCardList.Count;
    }

    // ownership starcard list setting
    public void SetOwnedStarCardList(List<common.dto.web.STARCARD> List)
    {
        // The list keeps its identity across the reset, and InitClient_StarCard runs only after it
        // has been refilled.
        OwnedStarCardList.Clear();
        OwnedStarCardList.AddRange(List);
        InitClient_StarCard();
    }

    // ownership starcard list call
    public List<common.dto.web.STARCARD> GetOwnedStarCardList()
    {
        return this.OwnedStarCardList;
    }

    public int GetOwnedStarCardListCount()
    {
        return OwnedStarCardList.Count;
    }

    // starcard owned stack check
    public int GetOwnedStarCardStack(int StarCardID)
    {
        // Returns STACK_COUNT of the first owned card with this definition ID, or 0 when none is
        // owned. If several owned cards share the ID, only the first one's stack is reported.
        common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardID(StarCardID);
        if (OwnedCard != null)
            return OwnedCard.STACK_COUNT;
        return 0;
    }

    // Find starcard by starcard ID
    public common.dto.web.STARCARD FindStarCardFromStarCardID(int StarCardID)
    {
        // Returns null for a null or empty list. Otherwise List.Find returns null when no card
        // matches.
        if (OwnedStarCardList != null && OwnedStarCardList.Count > 0)
        {
            return OwnedStarCardList.Find(data => data.STARCARD_ID == StarCardID);
        }
        return null;
    }

    // Find starcard by starcard single ID
    public common.dto.web.STARCARD FindStarCardFromStarCardUID(long StarCardUID)
    {
        if (OwnedStarCardList != null && OwnedStarCardList.Count > 0)
        {
            return OwnedStarCardList.Find(data => data.STARCARD_UID == StarCardUID);
        }
        return null;
    }

    // check if you own a starcard
    public bool HasOwnedStarCard(int StarCardID)
    {
        // Checks by definition ID, whereas IsOwnedStarCard checks by UID.
        return (null != this.FindStarCardFromStarCardID(StarCardID));
    }

    // add starcard
    public void AddStarCard(common.dto.web.STARCARD StarCard)
    {
        // Merges by UID: a card already held is replaced at its position, and any other card is
        // appended.
        int count = this.OwnedStarCardList.Count;
        for (int i = 0; i < count; i++)
        {
            if (OwnedStarCardList[i].STARCARD_UID == StarCard.STARCARD_UID)
            {
                OwnedStarCardList[i] = StarCard;
                return;
            }
        }
        OwnedStarCardList.Add(StarCard);
    }

    /// <summary>
    /// Removes the matching entry only when the passed card has DESTROY equal to 1. For any other
    /// DESTROY value the list stays unchanged.
    /// </summary>
    public void RemoveStarCard(common.dto.web.STARCARD StarCard)
    {
        int count = this.OwnedStarCardList.Count;
        for (int i = 0; i < count; i++)
        {
            if (OwnedStarCardList[i].STARCARD_UID == StarCard.STARCARD_UID && StarCard.DESTROY == 1)
            {
                OwnedStarCardList.RemoveAt(i);
                break;
            }
        }
    }

    // renewal starcard
    public void RenewalStarCard(common.dto.web.STARCARD StarCard)
    {
        // Replaces every owned entry with the same UID and never appends, so a card not already
        // held is ignored.
        int count = this.OwnedStarCardList.Count;
        for (int i = 0; i < count; i++)
        {
            if (OwnedStarCardList[i].STARCARD_UID == StarCard.STARCARD_UID)
            {
                OwnedStarCardList[i] = StarCard;
            }
        }
    }

    // renewal starcard list
    public void RenewalStarCardList(List<common.dto.web.STARCARD> List)
    {
        // An empty list returns at once. Otherwise each card is merged by UID, so owned UIDs
        // [10,11] plus incoming [11,12] give [10,11',12].
        if (List.Count <= 0)
            return;

        bool bRenewal = false;
        int NeedCount = List.Count;
        for (int i = 0; i < NeedCount; i++)
        {
            bRenewal = false;
            int Count = this.OwnedStarCardList.Count;
            for (int j = 0; j < Count; ++j)
            {
                if (List[i].STARCARD_UID == OwnedStarCardList[j].STARCARD_UID)
                {
                    bRenewal = true;
                    OwnedStarCardList[j] = List[i];
                    break;
                }
            }

            if (!bRenewal)
                OwnedStarCardList.Add(List[i]);

        }
    }

    // set up deck list
    public void SetUseCardDeckList(List<common.dto.web.DECK> List)
    {
        // Replaces all decks with the server's list while keeping the same list object.
        UseDeckList.Clear();        
        UseDeckList.AddRange(List);
    }

    // usedeck call
    public common.dto.web.DECK GetUseCardDeck()
    {
        // The deck with DECK_NUM 1 is treated as the one in use. The method returns null if no
        // deck has that number.
        int Count = UseDeckList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (UseDeckList[i].DECK_NUM == 1)
                return UseDeckList[i];
        }
        return null;
    }
    // usedeck starcard UID list
    public List<long> GetUseCardDeckList()
    {
        List<long> deckList = UseDeckList.deck_in_starcard_get_list(1);
        return deckList;
    }

    // own card list minus deck card list
    public List<common.dto.web.STARCARD> GetOwnedCardDeckList()
    {
        // Works on a copy so OwnedStarCardList is left untouched. The loop walks backwards so
        // RemoveAt does not shift entries that have not been checked yet. Owned UIDs [10,11,12]
        // with deck [11] give [10,12].
        List<common.dto.web.STARCARD> OwnedTempList = new List<common.dto.web.STARCARD>(OwnedStarCardList);
        List<long> UseDeckTempList = GetUseCardDeckList();

        for (int i = OwnedTempList.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < UseDeckTempList.Count; j++)
            {
                if (OwnedTempList[i].STARCARD_UID == UseDeckTempList[j])
                {
                    OwnedTempList.RemoveAt(i);
                    break;
                }
            }
        }
        return OwnedTempList;
    }

    // Card list minus My Cards
    public List<GDS_ClientDefine.GDS_StarCard> GetNotOwnedCardDeckList()
    {
        // Copies the full definition list and removes each definition whose ID matches some owned
        // card's STARCARD_ID. What remains is the set of cards the player has none of. The
        // backward loop keeps RemoveAt from skipping entries.
        List<GDS_ClientDefine.GDS_StarCard> AllTempList = new List<GDS_ClientDefine.GDS_StarCard>(AllStarCardList);

        for (int i = AllTempList.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < OwnedStarCardList.Count; j++)
            {
                if (AllTempList[i].ID == OwnedStarCardList[j].STARCARD_ID)
                {
                    AllTempList.RemoveAt(i);
                    break;
                }
            }
        }
        return AllTempList;
    }

    // Active Deck Ability ID List
    public List<int> GetSelectSetEffectIDList()
    {
        // Builds a new two-element list, BUFF_ID_1 then BUFF_ID_2, from deck number 1. It returns
        // null when no such deck exists, so callers must check for null.
        int Count = this.UseDeckList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (this.UseDeckList[i].DECK_NUM == 1)
            {
                List<int> effectList = new List<int>();
                effectList.Add(this.UseDeckList[i].BUFF_ID_1);
                effectList.Add(this.UseDeckList[i].BUFF_ID_2);
                return effectList;
            }
        }
        return null;
    }

    // deck renewal
    public void RenewalDeck(common.dto.web.DECK Deck)
    {
        // Every deck with DECK_NUM 1 is replaced by the given deck, whatever that deck's own
        // DECK_NUM is. If no deck 1 exists, nothing is stored.
        int Count = this.UseDeckList.Count;
        for (int i = 0; i < Count; ++i)
        {
            if (this.UseDeckList[i].DECK_NUM == 1)
            {
                this.UseDeckList[i] = Deck;
            }
        }
    }
    #endregion

    #region FUNCTION STARCARD BACK
    public void SetOwnedStarCardBackList(List<common.dto.web.STARCARD_BACK> _list)
    {
        // Replaces all owned card backs while keeping the same list object.
        OwnedStarCardBackList.Clear();
        OwnedStarCardBackList.AddRange(_list);
    }

    public void RenewalStarCardBackList(List<common.dto.web.STARCARD_BACK> _list)
    {
        // Merges each entry through SetOwnedStarCardBack, so the UID rules there apply.
        int cnt = _list.Count;
        for(int i = 0; i < cnt; ++i)
        {
            SetOwnedStarCardBack(_list[i]);
        }
    }

    public void SetOwnedStarCardBack(common.dto.web.STARCARD_BACK _card_back_data)
    {
        // Entries with UID 0 are skipped. Any other entry replaces the owned back with the same
        // UID or is appended.
        if(_card_back_data.STARCARD_BACK_UID == 0)
        {
            return;
        }

        int findIndex = OwnedStarCardBackList.FindIndex(data => data.STARCARD_BACK_UID == _card_back_data.STARCARD_BACK_UID);
        if(0 <= findIndex)
        {
            OwnedStarCardBackList[findIndex] = _card_back_data;
        }
        else
        {
            OwnedStarCardBackList.Add(_card_back_data);
        }
    }

    public int GetUseStarCardBackID()
    {
        // The first back with a positive ISUSE_STARCARD_BACK is treated as in use. The result is 0
        // when none is.
        int findIndex = OwnedStarCardBackList.FindIndex(data => 0 < data.ISUSE_STARCARD_BACK);

        return (0 <= findIndex) ? OwnedStarCardBackList[findIndex].STARCARD_BACK_ID : 0;
    }

    public long GetUseStarCardBackUID()
    {
        // Same search as GetUseStarCardBackID but returns the UID. The use request sends this
        // value as prev_back_uid.
        int findIndex = OwnedStarCardBackList.FindIndex(data => 0 < data.ISUSE_STARCARD_BACK);

        return (0 <= findIndex) ? OwnedStarCardBackList[findIndex].STARCARD_BACK_UID : 0;
    }
    public long GetOwnedStarCardBackUID_ID(int _back_id)
    {
        // Maps a back definition ID to the UID of the first owned copy, and gives 0 when none is
        // owned.
        int findIndex = OwnedStarCardBackList.FindIndex(data => data.STARCARD_BACK_ID == _back_id);

        return (0 <= findIndex) ? OwnedStarCardBackList[findIndex].STARCARD_BACK_UID : 0;
    }

    public bool IsOwnedStarCardBack_ID(int _back_id)
    {
        // True when any owned back has this definition ID.
        int retIndex = OwnedStarCardBackList.FindIndex(data => data.STARCARD_BACK_ID == _back_id);

        return (0 <= retIndex);
    }

    public bool IsSelectStarCardBack_ID(int _back_id)
    {
        // Both conditions must hold on the same entry: a matching ID and a positive in-use flag.
        int retIndex = OwnedStarCardBackList.FindIndex(data => data.STARCARD_BACK_ID == _back_id && 0 < data.ISUSE_STARCARD_BACK);

        return (0 <= retIndex);
    }

    // refresh the card back window list
    private void TryListUpdate_CardBack()
    {
        // The popup is refreshed only if it exists and is shown. Otherwise the merged data waits
        // until the window reads it.
        UI_PopUpWindow_CardBack cardBackWnd = AbstractGlobalInstance<WindowOutGameManager>.Get().GetWindow(RenneRa.Window.WindowID.POPUP_WINDOW_STARCARD_BACK) as UI_PopUpWindow_CardBack;
        if(null != cardBackWnd && cardBackWnd.IsShown)
        {
             cardBackWnd.UpdateCardBackList();
        }
    }

    public void TryCardBack_UseCardBack(int _card_back_id)
    {
        // Starts the flow: a definition ID becomes the owned UID, then a request, then
        // OnSuccess_UseCardBack, which calls DoCardBack_UseCardBack to merge and refresh. An ID
        // the player does not own sends UID 0.
        OnRequest_UseCardBack(GetOwnedStarCardBackUID_ID(_card_back_id));
    }

    private void DoCardBack_UseCardBack(List<common.dto.web.STARCARD_BACK> List)
    {
        // Merges every back the server returned before refreshing, so the popup reads the updated
        // flags.
        int cnt = List.Count;
        for (int i = 0; i < cnt; ++i )
        {
            SetOwnedStarCardBack(List[i]);
        }

        TryListUpdate_CardBack();
    }

    public void TryCardBack_Buy(GDE_PriceType _price_type, int _back_id)
    {
        // The price type and back ID are passed through unchanged. The balance is updated locally
        // only when the success reply arrives.
        OnRequest_BuyCardBack(_price_type, _back_id);
    }

    private void DoCardBack_Buy(common.net.msg.web.response.buy_starcard_back _response)
    {
        // The account data from the reply is applied first, then the bought back is merged, and
        // only then is the popup refreshed.
        SetAccount(_response.account_info);
        SetOwnedStarCardBack(_response.starcard_back_info);

        TryListUpdate_CardBack();
    }

    // 요청 - 사용 중인 백 교체
    private void OnRequest_UseCardBack(long _use_uid)
    {
        common.net.msg.web.request.use_starcard_back req = new common.net.msg.web.request.use_starcard_back();
        if(null != req)
        {
            // The current back's UID is read from local state when the request is built, and is 0
            // if no back is marked in use.
            req.prev_back_uid = GetUseStarCardBackUID();
            req.use_back_uid = _use_uid;

            Network.Web.Client.HttpProtocolManager.GetInstance().Request(req, OnSuccess_UseCardBack, null, true);
        }
    }

    // 응답 - 사용 중인 백 교체
    private void OnSuccess_UseCardBack(common.net.msg.web.response.header response)
    {
        // Any result other than SUCCESS changes nothing locally and triggers no refresh.
        if (response.result_code == common.net.msg.web.result.SUCCESS)
        {
            common.net.msg.web.response.use_starcard_back res = response as common.net.msg.web.response.use_starcard_back;
            DoCardBack_UseCardBack(res.starcard_back_list);
        }
    }
    
    // 요청 - 카드 백 구입
    private void OnRequest_BuyCardBack(GDE_PriceType _price_type, int _back_id)
    {
        common.net.msg.web.request.buy_starcard_back req = new common.net.msg.web.request.buy_starcard_back();
        if (null != req)
        {
            // Only the price type and definition ID are sent with the purchase request.
            req.price_type = _price_type;
            req.starcard_back_id = _back_id;

            Network.Web.Client.HttpProtocolManager.GetInstance().Request(req, OnSuccess_BuyCardBack, null, true);
        }
    }
    // 응답 - 카드 백 구입
    private void OnSuccess_BuyCardBack(common.net.msg.web.response.header response)
    {
        // As with the use reply, local state changes only on SUCCESS.
        if (response.result_code == common.net.msg.web.result.SUCCESS)
        {
            common.net.msg.web.response.buy_starcard_back res = response as common.net.msg.web.response.buy_starcard_back;
            DoCardBack_Buy(res);
        }
    }
    #endregion


    // check status
    #region FUNCTION STARCARD QUERY
    // do you own your star card?
    public bool IsOwnedStarCard(long StarCardUID)
    {
        // UIDs of zero or below are never treated as owned, and the lookup is skipped for them.
        if (StarCardUID > 0)
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
                return true;
        }
        return false;
    }

    // is the current grade star card highest?
    public bool IsMaxiumGradeStarCard(long StarCardUID)
    {
        // True only for a LAYER card whose GRADE equals GDE_StarCardGrade.NONE. BOARD cards and
        // any other grade return false.
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if ((gs != null) && (OwnedCard.GRADE == (int)GDE_StarCardGrade.NONE) && (gs.CardType == GDE_StarCardType.LAYER))
                    return true;
            }
        }
        return false;
    }

    public bool IsEvolutionEnabledStarCard(long StarCardUID)
    {
        // Both the stack condition and the gold condition must hold.
        if (this.IsStarCardAnEvolvableCondition(StarCardUID) && this.IsStarCardAnEvolvableGold(StarCardUID))
            return true;
        return false;
    }

    // is star card evolution possible?
    public bool IsStarCardAnEvolvableCondition(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                // Only a BOARD card at grade NONE qualifies. Its stack is compared with the first
                // evolve row's StackCount: with StackCount 5, a stack of 5 passes and 4 fails.
                if ((gs != null) && (OwnedCard.GRADE == (int)GDE_StarCardGrade.NONE) && (gs.CardType == GDE_StarCardType.BOARD))
                {
                    List<GDS_ClientDefine.GDS_StarCardEvolve> evolveList = new List<GDS_ClientDefine.GDS_StarCardEvolve>();
                    evolveList = common.util.singleton<common.GameDB>.instance.FindStarCardEvolve(gs.EvolveID);
                    if (evolveList != null)
                        return (OwnedCard.STACK_COUNT >= evolveList[0].StackCount);
                }
            }
        }
        return false;
    }

    // is gold available for evolution?
    public bool IsStarCardAnEvolvableGold(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    List<GDS_ClientDefine.GDS_StarCardEvolve> evolveList = new List<GDS_ClientDefine.GDS_StarCardEvolve>();
                    // This gold check does not test grade or card type. It compares account gold
                    // with the first evolve row's EvolveGold, and equal amounts pass.
                    evolveList = common.util.singleton<common.GameDB>.instance.FindStarCardEvolve(gs.EvolveID);
                    if (evolveList != null)
                        return (this.GetAccountGold() >= evolveList[0].EvolveGold);
                }
            }
        }
        return false;
    }

    // is the star card at an evolvable step?
    public bool IsStarCardAnEvolvableStep(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                // Uses the same grade and type test as IsStarCardAnEvolvableCondition but ignores
                // the stack count.
                if ((gs != null) && (OwnedCard.GRADE == (int)GDE_StarCardGrade.NONE) && (gs.CardType == GDE_StarCardType.BOARD))
                    return true;
            }
        }
        return false;
    }

    public bool IsUpgradeEnabledStarCard(long StarCardUID)
    {
        // Both the stack condition and the gold condition must hold.
        if (IsStarCardAnUpgradebleStack(StarCardUID) && IsStarCardAnUpgradebleGold(StarCardUID))
            return true;
        return false;
    }

    // is upgrade possible for stars card?
    public bool IsStarCardAnUpgradebleStack(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    // The upgrade row is keyed by UpgradeID and the card's current grade, so the
                    // required stack changes as the grade rises. The check passes when STACK_COUNT
                    // is at least UpgradeStack.
                    GDS_ClientDefine.GDS_StarCardUpgrade gu = common.util.singleton<common.GameDB>.instance.FindStarCardUpgrade(gs.UpgradeID, (GDE_StarCardGrade)OwnedCard.GRADE);
                    if (gu != null)
                        return (OwnedCard.STACK_COUNT >= gu.UpgradeStack);
                }
            }
        }
        return false;
    }

    // is gold available for upgrade?
    public bool IsStarCardAnUpgradebleGold(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    // Same row as the stack check, but compares account gold with UpgradeGold.
                    GDS_ClientDefine.GDS_StarCardUpgrade gu = common.util.singleton<common.GameDB>.instance.FindStarCardUpgrade(gs.UpgradeID, (GDE_StarCardGrade)OwnedCard.GRADE);
                    if (gu != null)
                        return (this.GetAccountGold() >= gu.UpgradeGold);
                }
            }
        }
        return false;
    }

    public bool IsStarCardUpgradeMark()
    {        
        // Returns true at the first card that can evolve now, or that is not at the evolve step
        // and can upgrade now. A BOARD card at grade NONE therefore counts only through evolution.
        // An empty list gives false.
        if (OwnedStarCardList != null && OwnedStarCardList.Count > 0)
        {
            int Count = OwnedStarCardList.Count;
            for (int i = 0; i < Count; ++i)
            {
                if (IsEvolutionEnabledStarCard(OwnedStarCardList[i].STARCARD_UID))
                    return true;

                if (!IsStarCardAnEvolvableStep(OwnedStarCardList[i].STARCARD_UID) && IsUpgradeEnabledStarCard(OwnedStarCardList[i].STARCARD_UID))
                    return true;
            }
        }

        return false;
    }

    // what is the cost of evolution of star cards?
    public int GetStarCardEvolutionCost(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    List<GDS_ClientDefine.GDS_StarCardEvolve> evolveList = new List<GDS_ClientDefine.GDS_StarCardEvolve>();
                    // The cost comes from the first row of the evolve list. The method returns 0
                    // when the card is not owned or a lookup misses.
                    evolveList = common.util.singleton<common.GameDB>.instance.FindStarCardEvolve(gs.EvolveID);
                    if (evolveList != null)
                        return evolveList[0].EvolveGold;
                }
            }
        }

        return 0;
    }

    // What is the cost of star card upgrade?
    public int GetStarCardUpgradeCost(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    // Returns the upgrade gold for the card's current grade, or 0 when any lookup
                    // misses.
                    GDS_ClientDefine.GDS_StarCardUpgrade gu = common.util.singleton<common.GameDB>.instance.FindStarCardUpgrade(gs.UpgradeID, (GDE_StarCardGrade)OwnedCard.GRADE);
                    if (gu != null)
                        return gu.UpgradeGold;
                }
            }
        }
        return 0;

    }
    
    // evolution stack count of star cards?
    public int GetStarCardEvolutionStackCount(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    List<GDS_ClientDefine.GDS_StarCardEvolve> evolveList = new List<GDS_ClientDefine.GDS_StarCardEvolve>();
                    // Returns the stack needed for evolution, read from the first evolve row.
                    evolveList = common.util.singleton<common.GameDB>.instance.FindStarCardEvolve(gs.EvolveID);
                    if (evolveList != null)
                        return evolveList[0].StackCount;
                }
            }
        }

        return 0;
    }

    public int GetStarCardUpgradeStackCount(long StarCardUID)
    {
        if (IsOwnedStarCard(StarCardUID))
        {
            common.dto.web.STARCARD OwnedCard = FindStarCardFromStarCardUID(StarCardUID);
            if (OwnedCard != null)
            {
                GDS_ClientDefine.GDS_StarCard gs = common.util.singleton<common.GameDB>.instance.FindStarCard(OwnedCard.STARCARD_ID);
                if (gs != null)
                {
                    // Returns the stack needed to upgrade from the current grade, or 0 when any
                    // lookup misses.
                    GDS_ClientDefine.GDS_StarCardUpgrade gu = common.util.singleton<common.GameDB>.instance.FindStarCardUpgrade(gs.UpgradeID, (GDE_StarCardGrade)OwnedCard.GRADE);
                    if (gu != null)
                        return gu.UpgradeStack;
                }
            }
        }

        return 0;
    }
    #endregion

    // count of newly acquired star cards (capped at 99)
    public int GetStarCardNewMarkCount()
    {
        if (OwnedStarCardList != null && OwnedStarCardList.Count > 0)
        {
            int Idx = 0;
            int Count = OwnedStarCardList.Count;
            for (int i = 0; i < Count; ++i)
            {
                // Counts owned cards whose definition ID IsLoadClient_StarCard reports as not
                // loaded. Two owned cards with the same ID are each counted.
                if (!IsLoadClient_StarCard(OwnedStarCardList[i].STARCARD_ID))
                    Idx++;
            }

            // 42 new cards return 42, while 150 are reported as 99.
            if (Idx >= 100)
                Idx = 99;
             
            return Idx;
        }

        return 0;
    }
}
