using System.Collections.Generic;
using related_sts.web;

using common;
using common.dto.web;
using common.util;

using UnityEngine;

/// <summary>
/// 게임 대기실 상태(클라 기준) - 주사위에 대한 기능 모음
/// </summary>
public partial class ClientLobbyStatus
{
	///////////////////////////////////////////////////////////////////////////////
	//
	// 유저 주사위 관리 함수
	//
	//		* OwnedDiceList 에 있는 주사위는 유저가 가지고 있는 주사위
	//
	///////////////////////////////////////////////////////////////////////////////

	public void AddItem(CHARACTER_ITEM Item)
	{
		// 유니크 아이템이 아니면
		if (null == Item || Item.ITEM_ID <= 0)
			return;

		// Items with a null reference or a non-positive ITEM_ID are dropped. No duplicate check is
		// made, so adding the same item twice gives two entries.
		OwnedItemList.Add(Item);
	}

	/// <summary>
	/// 유저 주사위 정보를 얻어옴
	/// </summary>
	/// <param name="Dice"></param>
	public void AddDice(DICE Dice)
	{
		// A non-positive DICE_ID is treated as no dice. OwnedDiceList keeps at most one entry per
		// DICE_ID, because an existing entry is replaced instead of appended.
		if (null == Dice || Dice.DICE_ID <= 0) return;

		// 있으면 갱신
		for (int i=0,iMax=OwnedDiceList.Count; i<iMax; ++i)
		{
			if(OwnedDiceList[i].DICE_ID == Dice.DICE_ID)
			{
				OwnedDiceList[i] = Dice;
				return;
			}
		}

		// 없으면 추가
		OwnedDiceList.Add(Dice);
	}

	/// <summary>
	/// 유저 주사위 정보를 갱신
	/// </summary>
	/// <param name="Dice"></param>
	public void RenewalDice(DICE Dice)
	{
		// 있으면 갱신,
		for(int i=0, iMax=OwnedDiceList.Count; i<iMax; ++i)
		{
			// Unlike AddDice, this does not check Dice for null, so a null argument throws here. A
			// DICE_ID that is not already owned is ignored.
			if(OwnedDiceList[i].DICE_ID == Dice.DICE_ID)
			{
				OwnedDiceList[i] = Dice;
				return;
			}
		}
		// 없으면 추가 하지 않는다. 보유에서만 갱신 가능
	}

	/// <summary>
	/// 유저 주사위 정보를 들어온 리스트의 내용으로 갱신
	/// </summary>
	/// <param name="Dice"></param>
	public void RenewalDiceList(List<DICE> DiceList)
	{
		// DiceList must not be null; an empty list returns before any work.
		if(DiceList.Count <= 0)
			return;

		bool bFind = false;
		for (int i=0; i<DiceList.Count; ++i)
		{
			bFind = false;
			for (int j=0; j<OwnedDiceList.Count; ++j)
			{
				// Match on DICE_ID: an owned entry is overwritten in place and an unknown id is
				// appended. Duplicates inside DiceList collapse onto one entry, and the last one
				// wins.
				if (DiceList[i].DICE_ID == OwnedDiceList[j].DICE_ID)
				{
					bFind = true;
					OwnedDiceList[j] = DiceList[i];
					break;
				}
			}

			if(!bFind)
				OwnedDiceList.Add(DiceList[i]);
		}
	}

	/// <summary>
	/// 주사위 정보 UID를 통하여 유저가 소유중인 주사위인지 확인 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보 UID</param>
	/// <returns>유저 소유 주사위 여부, true: 유저 소유 주사위, false: 유저 미소유 주사위</returns>
	public bool IsOwnedDice(long DiceUID)
	{
		// Ownership is decided only by FindDiceByDiceUID finding an entry; the UID is not
		// range-checked here.
		DICE find_dice = FindDiceByDiceUID(DiceUID);
		if (null != find_dice)
			return true;
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID 를 통하여 현재 주사위 사용 중인지 여부를 확인 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보</param>
	/// <returns>유저 사용 중인 주사위 여부, true: 사용중인 주사위, false: 미사용 주사위</returns>
	public bool IsUsingDice(long DiceUID)
	{
		if (IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				// ISUSE_DICE counts as "in use" only when it equals exactly 1; any other value
				// reads as not in use.
				if (1 == find_dice.ISUSE_DICE)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID 를 통하여 현재 레벨을 알아 온다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보 UID</param>
	/// <returns>주사위 레벨</returns>
	public int GetDiceLevel(long DiceUID)
	{
		if(IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				return find_dice.LEV;
			}
		}
		// 0 doubles as the level of a dice that is not owned, so callers cannot tell level 0 apart
		// from not owned.
		return 0;
	}

	/// <summary>
	/// 주사위 정보 UID를 통하여 주사위 강화(레벨업)가 가능 한지 확인 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보 UID</param>
	/// <returns></returns>
	public bool IsMaxLevelDice(long DiceUID)
	{
		if(IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				GDS_ClientDefine.GDS_Dice find_db_dice = singleton<GameDB>.instance.FindDice(find_dice.DICE_ID);
				if(null != find_db_dice)
				{
					// Returns true when LEV has reached or passed the table's UpgradeMax. With
					// UpgradeMax 5, level 5 is max and level 4 is not. A dice missing from GameDB
					// reports not max.
					return (int)find_dice.LEV >= find_db_dice.UpgradeMax;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID를 통하여 유저가 주사위 강화(레벨업)를 하는데 충분한지를 확인 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보 UID</param>
	/// <returns></returns>
	public bool IsUpgradeEnabledDice(long DiceUID)
	{
		// 강화 가능한 조건인지 확인
		if (IsDiceAnUpgradebleCondition(DiceUID))
		{
			// 강화 비용을 충분 한지 확인
			if (IsDiceAnUpgradebleMoney(DiceUID))
				return true;
		}
		// Both checks must pass: the level is below UpgradeMax and the account gold covers the
		// price for the current level.
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID 에 따른 강화 가능한 조건 여부를 확인 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보</param>
	/// <returns></returns>
	public bool IsDiceAnUpgradebleCondition(long DiceUID)
	{
		if (IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				GDS_ClientDefine.GDS_Dice find_db_dice = singleton<GameDB>.instance.FindDice(find_dice.DICE_ID);
				if (null != find_db_dice)
					return find_db_dice.UpgradeMax > find_dice.LEV;
			}
		}
		// This is the strict inverse of IsMaxLevelDice for owned dice found in GameDB. Both return
		// false when the dice or its table row is missing.
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID 에 따른 강화 비용이 되는지 확인을 한다.
	/// </summary>
	/// <param name="DiceUID">확인을 할 주사위 정보</param>
	public bool IsDiceAnUpgradebleMoney(long DiceUID)
	{
		if (IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				GDS_ClientDefine.GDS_Dice find_db_dice = singleton<GameDB>.instance.FindDice(find_dice.DICE_ID);
				if (null != find_db_dice)
				{
					// The price row is keyed by the dice's UpgradePrice group and its current LEV,
					// so the cost is what it takes to go from LEV to LEV+1. A missing row counts
					// as not affordable.
					GDS_ClientDefine.GDS_DiceUpgradePrice find_db_dice_upgrade = singleton<GameDB>.instance.FindDiceUpgradePrice(find_db_dice.UpgradePrice, (int)find_dice.LEV);
					if (null != find_db_dice_upgrade)
						return GetAccountGold() >= find_db_dice_upgrade.UpgradePrice;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 주사위 정보 UID 에 따른 강화 비용을 얻어 온다.
	/// </summary>
	/// <param name="DiceUID">강화 비용을 얻어 올 주사위 정보</param>
	/// <returns></returns>
	public int GetDiceUpgradeCost(long DiceUID)
	{
		if (IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if (null != find_dice)
			{
				GDS_ClientDefine.GDS_Dice find_db_dice = singleton<GameDB>.instance.FindDice(find_dice.DICE_ID);
				if (null != find_db_dice)
				{
					GDS_ClientDefine.GDS_DiceUpgradePrice find_db_dice_upgrade = singleton<GameDB>.instance.FindDiceUpgradePrice(find_db_dice.UpgradePrice, (int)find_dice.LEV);
					if (null != find_db_dice_upgrade)
						return find_db_dice_upgrade.UpgradePrice;
				}
			}
		}
		// Returns 0 when the dice is not owned or no price row exists, so 0 also means "no cost
		// known".
		return 0;
	}

	/// <summary>
	/// 주사위 번호 UID나 주사위 아이디로 DB에서 정보를 얻어 온다, DiceUID가 0일 경우 DiceID에 의한 정보
	/// </summary>
	/// <param name="DiceUID">주사위 번호 UID, DiceUID가 0일 경우 DB에서 DiceID에 의한 정보를 검색 함</param>
	/// <param name="DiceID">주사위 아이디, DiceID로 DB에서의 정보를 검색 함</param>
	/// <returns>DB에서 읽어 온 정보</returns>
	public GDS_ClientDefine.GDS_Dice GetDBDice(long DiceUID, int DiceID)
	{
		// For an owned UID, the table row comes from the owned dice's DICE_ID and the DiceID
		// argument is ignored. For any other UID, including 0, the lookup uses DiceID.
		if (IsOwnedDice(DiceUID))
		{
			DICE find_dice = FindDiceByDiceUID(DiceUID);
			if(null != find_dice)
			{
				return singleton<GameDB>.instance.FindDice(find_dice.DICE_ID);
			}
		}
		else
			return singleton<GameDB>.instance.FindDice(DiceID);
		return null;
	}

	public bool IsPurchaseDice(int DiceID)
	{
		GDS_ClientDefine.GDS_Dice find_db_dice = singleton<GameDB>.instance.FindDice(DiceID);
		if (null == find_db_dice)
			return false;
		// Cash prices compare against the cash sum and gold prices against gold. Any other price
		// type, or a dice id not in GameDB, is never purchasable.
		if (GDE_PriceType.CASH == find_db_dice.PriceType)
			return AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountCashSum() >= find_db_dice.Price;
		else if(GDE_PriceType.GOLD == find_db_dice.PriceType)
			return AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountGold() >= find_db_dice.Price;
		return false;
	}

	public bool IsPurchaseDice(GDE_PriceType PriceType, long Price)
	{
		if (GDE_PriceType.CASH == PriceType)
			return AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountCashSum() >= Price;
		else if (GDE_PriceType.GOLD == PriceType)
			return AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountGold() >= Price;
		// An unknown price type is never purchasable.
		return false;
	}

	/// <summary>
	/// 서버 기준으로 획득한 주사위(이미 가진 주사위)에 해당하는 NewLBest 기록여부를 생성한다.
	/// 차수 개념이 없기 때문에 신규 주사위 획득 가능성이 있으므로 DiceID 키를 Load 할 규칙이 필요하다.
	/// </summary>
	private void InitClient_Dice()
	{
		// DICE ID 키를 한번도 만들지 않은 경우 강제로 키 만들어서 new L best 를 아무것도 확인을 안한 것처럼 택띵 하기 위해
		if (null != OwnedDiceList &&
			0 < OwnedDiceList.Count &&
			!PlayerPrefs.HasKey(DICE_ID_KEY))
		{
			// The first time owned dice exist and no marker key is stored yet, every owned dice is
			// saved as already seen. This way an existing collection does not light up as "new".
			PlayerPrefs.SetInt(DICE_ID_KEY, 1);
			SaveClient_Dice();
		}
	}

	/// <summary>
	/// 주사위의 경우 아이템과 같은 슬롯을 공유하고 있기 때문에 DICE_DB를 기준으로 포스를 한다.
	/// </summary>
	public void SaveClient_Dice()
	{
		// 서버에서 DICE 를 획득한 주사위의 경우만 New L_best 처리에서 관리
		if (null != OwnedDiceList &&
			0 < OwnedDiceList.Count)
		{
			int iMaxCnt = OwnedDiceList.Count;
			for (int i=0; i<iMaxCnt; ++i)
			{
				int DiceID = OwnedDiceList[i].DICE_ID;
				string SaveKey = GetClient_SaveDiceKey(DiceID);
				int Value = 0;
				// Every id in this loop comes from OwnedDiceList, so the lookup should find it and
				// Value is expected to be 1.
				if (null != FindDiceByDiceID(DiceID))
				{
					Value = 1;
				}
				PlayerPrefs.SetInt(SaveKey, Value);
			}
		}
	}

	/// <summary>
	/// 주사위의 경우 아이템과 같은 슬롯을 공유하고 있기 때문에 DICE_DB를 기준으로 포스를 한다.
	/// </summary>
	public bool IsDiceNewMark()
	{
		// 서버에서 DICE 를 획득한 주사위의 경우만 New L_best 처리에서 관리
		if (null != OwnedDiceList &&
			0 < OwnedDiceList.Count)
		{
			int iMaxCnt = OwnedDiceList.Count;
			for (int i=0; i<iMaxCnt; ++i)
			{
				// One owned dice with no seen flag equal to 1 is enough to show the new mark.
				if (!IsLoadClient_Dice(OwnedDiceList[i].DICE_ID))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 클라이언트에 나의 주사위가 저장 되어 있는지 확인 한다.
	/// 주사위 뿐 아니라 아이템도 같은 슬롯을 사용하고 있으니 값 체크가 능동적인 표현이 필요 할 수도 있다.
	/// </summary>
	/// <param name="DiceID">확인할 주사위 ID 정보</param>
	/// <returns>true: 저장되어지 있는 검증이 된 상태, false: 저장되어 있지 않는 상태</returns>
	public bool IsLoadClient_Dice(int DiceID)
	{
		if(PlayerPrefs.HasKey(GetClient_SaveDiceKey(DiceID)))
		{
			int Value = PlayerPrefs.GetInt(GetClient_SaveDiceKey(DiceID));
			// Only a stored value of exactly 1 counts as seen. The key prefix is shared with
			// items, so another value under the same key reads as unseen.
			return 1 == Value;
		}
		return false;
	}

	/// <summary>
	/// 클라이언트에 나의 주사위가 저장 되어 있는지 확인 한다.
	/// 주사위 뿐 아니라 아이템도 같은 슬롯을 사용하고 있으니 값 체크가 능동적인 표현이 필요 할 수도 있다.
	/// </summary>
	/// <param name="DiceID">확인할 주사위 ID 정보</param>
	/// <returns>true: 저장되어지 있는 검증이 된 상태, false: 저장되어 있지 않는 상태</returns>
	private int GetLoadClient_Dice (int DiceID)
	{
		if(PlayerPrefs.HasKey(GetClient_SaveDiceKey(DiceID)))
		{
			return PlayerPrefs.GetInt(GetClient_SaveDiceKey(DiceID));
		}
		return 0;
	}

	private string GetClient_SaveDiceKey(int DiceID)
	{
		// Key is DICE_ID_KEY followed by the decimal id, e.g. prefix + "12" for DiceID 12.
		return DICE_ID_KEY + DiceID.ToString();
	}

	//////////////////////////////////////////////////////////////
	///
	///
	/// 정렬 관련
	///
	/////////////////////////////////////////////////////////////

	/// <summary>
	/// 가지고 있는 주사위 리스트의 정렬 규칙을 정의 한다.
	/// 1. 선택 유무
	/// 2. 종류
	/// 3. 가지고있는 주사위
	/// 4. 종류(차수를 정한다. 정렬은 하지 않는다)
	///	5. 아직 가지 못한 주사위
	/// </summary>
	public void SortOwnedDiceList(ref List<DICE> List)
	{
		// Sorts the caller's list in place; the ref is not needed for that.
		List.Sort(new OwnedDiceSort());
	}

	/// <summary>
	/// 가지고 있지 않은 주사위 리스트의 정렬 규칙을 정의 한다.
	/// 1. 종류
	/// 2. 가지고있는 주사위
	/// 3. 종류(차수를 정한다. 정렬은 하지 않는다)
	///	4. 아직 가지 못한 주사위
	/// </summary>
	public void SortNotOwnedDiceList(ref List<GDS_ClientDefine.GDS_Dice> List)
	{
		List.Sort(new NotOwnedDiceSort());
	}
}
