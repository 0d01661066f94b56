/*
 * Shows ranking lists for three categories chosen by tabs, along with the player's score, rank,
 * grade and the time left in the season. The All and Club categories share weekGroup, while Friend
 * uses rankingGroup. SetCurRankingList hides both groups, fills the matching one from LobbyStatus
 * and takes its myRankData, which SetMyInfo then reads for the score. Init starts on the All tab,
 * and hiding clears the toggles and both groups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RenneRa.Data;
using RenneRa.Window;
using Singleton.Data;
using common;
using Object = UnityEngine.Object;

public class UI_Window_RelatedWorldTour_Ranking : UI_Window_RelatedWorldTour
{
	#region Members

	public UIComponent_ToggleGroup	toggleGroup;
	public RelatedWorldTour_Ranking_WeekGroup weekGroup;
	public RelatedWorldTour_Ranking_Group rankingGroup;

	private UILinker Linker;
	private Client_RankingData.RankingCategoryType _curCategoryType;
	/// <summary>
	/// The player's own entry, taken from the group last filled. SetMyInfo shows a score of 0 when
	/// it is null.
	/// </summary>
	private common.dto.ranking_user _myRankData;

	private int MyCurrentRank { get; set; }
	#endregion

	#region Constructor

	public UI_Window_RelatedWorldTour_Ranking()
		: base(WindowID.RELATED_WORLDTOUR_RANKING, true)
	{
	}

	#endregion

	#region Functions

	protected override  void InitWindow()
	{
		Linker = GetComponent<UILinker>();
		Linker.LinkAllComponent();

		base.InitWindow();
	}

	public override void ShowWindow(bool isAnimation)
	{
		base.ShowWindow(isAnimation);

		if (null != toggleGroup)
		{
			toggleGroup.eventClickToggle = OnClickToggle;
		}
	}

	public override void HideWindow(bool isAnimation)
	{
		if (null != toggleGroup)
		{
			toggleGroup.Clear();
		}
		if (null != weekGroup)
		{
			weekGroup.Clear();
		}
		if (null != rankingGroup)
		{
			rankingGroup.Clear();
		}

		base.HideWindow(isAnimation);
	}

	public void Init()
	{
		_curCategoryType = Client_RankingData.RankingCategoryType.All;
		// This must come before SetMyInfo, because it sets _myRankData, which SetMyInfo reads.
		SetCurRankingList(_curCategoryType);
		SetMyInfo();

		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOn(0);
		}
	}	
	
	private void SetCurRankingList(Client_RankingData.RankingCategoryType _type)
	{
		HideRankGroup();

		switch (_type)
		{
		case Client_RankingData.RankingCategoryType.All:
			if (null != weekGroup)
			{
                Helper_UI.SetActive(weekGroup, true);
				weekGroup.SetRankingList(_type, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetRanking_AllList( true ));
				weekGroup.Init();
				// After the group's Init has run, myRankData is copied for the summary line.
				_myRankData = weekGroup.myRankData;
			}
			break;
		case Client_RankingData.RankingCategoryType.Club:
			if (null != weekGroup)
			{
				Helper_UI.SetActive(weekGroup, true);
				weekGroup.SetRankingList(_type, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetRanking_ClubList(true));
				weekGroup.Init();
				_myRankData = weekGroup.myRankData;
			}
			break;
		case Client_RankingData.RankingCategoryType.Friend:
			if (null != rankingGroup)
			{
                Helper_UI.SetActive(rankingGroup, true);
				rankingGroup.SetRankingList(_type, AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetRanking_FriendList());
				rankingGroup.Init();
				_myRankData = rankingGroup.myRankData;
			}
			break;
		}
	}
	
	private void SetMyInfo()
	{
		// 누적
		long accumulate = ( _myRankData == null ) ? 0 : _myRankData.score;
		Helper_Linker.SetMoney(Linker, "Ranking_Accumulate_Text", accumulate);

		// 순위
		Helper_Linker.SetText(Linker, "Ranking_Rank_Text", SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_RANKING_RANK", AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.MyCurrentRank.ToString() ));

		// 등급
		GDE_UserGrade grade = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountUserGrade();
		Helper_Linker.SetSprite(Linker, "Grade_Image", UIUtility.LoadSprite_UserGrade(grade));			// 이미지
		Helper_Linker.SetText(Linker, "Ranking_Grade_Text", UIUtility.GetAccount_Grade(grade));			// 텍스트

		// 남은 시간
		DateTime endtime = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.rankingSeasonEndTime;
		// The remaining time shows only the whole days and hours of the TimeSpan. For example, 2
		// days 5 hours 40 minutes shows 2 and 5. An end time in the past gives negative parts.
		TimeSpan diff = endtime - DateTime.Now;
		Helper_Linker.SetText(Linker, "RemainTime_Text", SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_RANKING_SEASONCLOSE", diff.Days.ToString(), diff.Hours.ToString()));
	}

	private void OnClickToggle(int _index, Toggle _toggle)
	{
		if (toggleGroup.IsSameToggle(_index, _toggle))
		{
			// The tab index is cast straight to the category, so the toggle order must follow the
			// enum order. An index with no matching case leaves both groups hidden.
			_curCategoryType = (Client_RankingData.RankingCategoryType)_index;
			SetCurRankingList(_curCategoryType);
			SetMyInfo();
		}
	}

	private void HideRankGroup()
	{
        // Both groups are hidden first, so only the group for the chosen category ends up active.
        Helper_UI.SetActive(weekGroup, false);
        Helper_UI.SetActive(rankingGroup, false);
	}

	#endregion

	#region UI Events

    public void OnBtnClick_WeeklyReward()
    {
        // Opens the weekly reward list through the lobby UI; this window stays as it is.
        AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowRanking_RewardList();
    }

	#endregion
}
