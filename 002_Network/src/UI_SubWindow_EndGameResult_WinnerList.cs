/*
 * Fills the end-of-game winner list for up to four players. SetWindowData resolves each id in
 * winner_list through the game status and pairs it with the reward money and concert counts at the
 * same index. It hands each pair to one of four player-info setters that Awake bound to the
 * PlayerList_Slot01 to 04 children. A second setter turns win or lose icons on per slot from the
 * player count and whether the game is a team game. The first open plays the list animation and
 * sound, and every open registers OnClick_Confirm as the escape action.
 */
using UnityEngine;
using System.Collections.Generic;
using common.dto.game;
using common.GameDB_Enum;
using common.protocol.g2c;
using common.logic.game;
using common;
using common.util;
using Singleton.Data;
using Singleton;

public class UI_SubWindow_EndGameResult_WinnerList : SubWindowBase
{
	protected class UIDataSetter_PlayerInfo : UIDataSetter
	{
		public void SetData( user_info userinfo, long TotalMoney, int ConcertCount )
		{
			Sprite sp = SingletonData<ResourceMgr>.Instance.Load<Sprite>( ResourceMgr.ResType.UI_ATLAS_INGAME, GetTeamColorSpriteName(userinfo.team_color) );
			Helper_Linker.SetSprite( CompLinker, "BG", sp );

			GDS_ClientDefine.GDS_Character chr = singleton<GameDB>.instance.FindCharacter(userinfo.character_id);
			Sprite chr_sp = SingletonData<ResourceMgr>.Instance.Load<Sprite>( ResourceMgr.ResType.UI_ATLAS_CHARACTER, chr.FullbodyImgName );
			Helper_Linker.SetSprite( CompLinker, "Token_Chr", chr_sp );

			string lv = string.Format("Lv.{0}", singleton<GameDB>.instance.CalculateAccountLv(userinfo.account_exp));
			Helper_Linker.SetText( CompLinker, "Lv_Text", lv );

			Helper_Linker.SetText( CompLinker, "Name_Text", userinfo.name );

			GDS_ClientDefine.GDS_Country country = singleton<GameDB>.instance.FindCountry(userinfo.mcc_code);
			Sprite flag_sp = SingletonData<ResourceMgr>.Instance.Load<Sprite>( ResourceMgr.ResType.UI_ATLAS_FLAGS, country.FlagImage );
			Helper_Linker.SetSprite( CompLinker, "Flag", flag_sp );

			Helper_Linker.SetMoney( CompLinker, "Money", TotalMoney );

			Helper_Linker.SetText( CompLinker, "ConcertCount", string.Format("{0}",ConcertCount) );
		}

		string GetTeamColorSpriteName( GDE_TeamColor TC )
		{
			// TC - 1 shifts the team colour to a zero-based index into the suffix table, so a
			// colour value of 1 reads entry 0; the suffix is appended to the shared background
			// sprite name.
			string color_postfix = GameDefine.SPRITE_NAMES_TAG_TEAMCOLOR.GetByIndex( (int)TC -1 );
			return "Ingame_Bg_PlayerList02" + color_postfix;
		}

		/// <summary>
		/// Rewrites only the level text with the same "Lv.{n}" format SetData uses, leaving the
		/// other fields as drawn.
		/// </summary>
		public void OnLevelChanged( int Lv )
		{
			Helper_Linker.SetText( CompLinker, "Lv_Text", string.Format("Lv.{0}",Lv) );
		}
	}

	protected class UIDataSetter_WinLoseMark : UIDataSetter
	{
		public override void LinkToGameObject(GameObject goTarget)
		{
			base.goTarget = goTarget;

			// Icons are found by one-based names, Win_Icon_Slot01 to 04 and Lose_Icon_Slot01 to
			// 04, and all start hidden, so nothing shows until SetData runs.
			for( int IndexSlot = 0; IndexSlot < 4; ++IndexSlot )
			{
				GameObject goWin = goTarget.transform.Find(string.Format("Win_Icon_Slot0{0}",IndexSlot+1)).gameObject as GameObject;
				WinMarks[IndexSlot] = goWin;
				goWin.SetActive( false );

				GameObject goLose = goTarget.transform.Find(string.Format("Lose_Icon_Slot0{0}",IndexSlot+1)).gameObject as GameObject;
				LoseMarks[IndexSlot] = goLose;
				goLose.SetActive( false );
			}
		}

		public void SetData( int UserCount, bool IsTeamGame )
		{
			for( int IndexSlot = 0; IndexSlot < 4; ++IndexSlot )
			{
				if( IndexSlot < UserCount )
				{
					// Example: a team game with 4 users marks slots 0 and 1 as wins and 2 and 3 as
					// losses; a solo game with 3 users marks only slot 0 as a win. Because the
					// slot index is the winner_list index, the list's order decides who is shown
					// as a winner.
					bool IsWin = IsTeamGame ? (IndexSlot < 2) : IndexSlot == 0;

					WinMarks[IndexSlot].SetActive( IsWin );
					LoseMarks[IndexSlot].SetActive( !IsWin );
				}
				else
				{
					// Slots past the user count hide both icons, so an empty slot shows neither
					// mark.
					WinMarks[IndexSlot].SetActive( false );
					LoseMarks[IndexSlot].SetActive( false );
				}
			}
		}

		private GameObject[] WinMarks = new GameObject[4];
		private GameObject[] LoseMarks = new GameObject[4];
	}

	Animation _Anim; //!< Subwindow 애니메이션
	protected CallbackEmpty OnClickHandler_Confirm;//!< 확인 버튼 핸들러

	private UIDataSetter_PlayerInfo[] setter_playerinfos = new UIDataSetter_PlayerInfo[4];
	private UIDataSetter_WinLoseMark setter_winlosemark = new UIDataSetter_WinLoseMark();

	bool IsFirstOpen = true;

	void Awake()
	{
		for( int IndexPlayer = 0; IndexPlayer < 4; ++IndexPlayer )
		{
			setter_playerinfos[IndexPlayer] = new UIDataSetter_PlayerInfo();
			// Player index 0 binds to PlayerList_Slot01, and each slot is hidden until
			// SetWindowData gives it a player.
			Transform tr = transform.FindChild( string.Format("PlayerList_Slot0{0}",IndexPlayer+1) );
			setter_playerinfos[IndexPlayer].LinkToGameObject( tr.gameObject );
			setter_playerinfos[IndexPlayer].goTarget.SetActive( false );
		}

		setter_winlosemark.LinkToGameObject( transform.FindChild("Result_Icon").gameObject );

		_Anim = GetComponent<Animation>();
	}

	public void SetWindowData( List<long> winner_list, ntf_game_reward reward )
	{
		for( int i = 0; i < 4; ++i )
		{
			// Index i is shared by winner_list, MoneyList and ConcertList, so both reward lists
			// need at least as many entries as there are shown winners. Entries past the fourth
			// are ignored.
			if( i < winner_list.Count )
			{
				user_info userinfo = ((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).GetUserInfo( winner_list[i] );
				long TotalMoney = reward.MoneyList[i];
				int ConcertCount = reward.ConcertList[i];
				
				setter_playerinfos[i].SetData( userinfo, TotalMoney, ConcertCount );
				setter_playerinfos[i].goTarget.SetActive( true );
			}
			else
			{
				setter_playerinfos[i].goTarget.SetActive( false );
			}
		}

		setter_winlosemark.SetData(winner_list.Count, ((GameStatus)AbstractGlobalInstance<GameManager>.Get().GameStatus).IsTeamGame);
	}

	public override void OpenSubWindow ()
	{
		base.OpenSubWindow ();

		if (IsFirstOpen)
		{
			AnimationUtil.PlayAnimation( _Anim, "Result_ListInfo_",	WrapMode.Once, 1f );
			PlaySound_UI.Play( PlaySound_UI.UISoundType.INGAME_GAME_RESULT_WINLIST );
			IsFirstOpen = false;
		}

		// This runs on every open, not only the first one that plays the animation.
		AddEscapeWindow( OnClick_Confirm );
	}

	public void SetWindowButtonHandler(CallbackEmpty OnClick_Confirm_Handler)
	{
		OnClickHandler_Confirm = OnClick_Confirm_Handler;
	}

	public void OnClick_Confirm()
	{
		// Clearing the handler after its call makes it run once per SetWindowButtonHandler, so a
		// repeated click or escape press does nothing.
		if (null != OnClickHandler_Confirm) 
		{
			OnClickHandler_Confirm();
			OnClickHandler_Confirm = null;
		}
	}

	#region creator

	public static UI_SubWindow_EndGameResult_WinnerList CreateSubWindow(Transform parent)
	{
		GameObject prefab = UIUtility.CreateWindow_Ingame("UISubWindow_EndGameResult_WinnerList");
		GameObject go = Object.Instantiate( prefab ) as GameObject;
		UI_SubWindow_EndGameResult_WinnerList comp = go.GetComponent<UI_SubWindow_EndGameResult_WinnerList>();

		go.transform.localScale = prefab.transform.localScale;
		go.transform.localPosition = Vector3.zero;
		go.transform.SetParent(parent,false);
		go.SetActive(true);

		return comp;
	}

	#endregion
}
