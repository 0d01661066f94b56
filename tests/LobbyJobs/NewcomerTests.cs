using System.Linq;
using RenneRa.Window;
using Tests.InGame;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.LobbyJobs
{
	// A new player: the account as the web API makes it, on a device that has not shown him the tutorial's chapters.
	public class NewcomerLobby : Lobby
	{
		public NewcomerLobby() : base(null, true)
		{
		}
	}

	// A new player's first login shows the tutorial's chapters; closing them asks for his nickname before the lobby.
	[Collection("Engine")]
	public class NewcomerTests : IClassFixture<NewcomerLobby>
	{
		readonly NewcomerLobby m_lobby;

		public NewcomerTests(NewcomerLobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void Closing_the_tutorial_asks_for_a_nickname()
		{
			var lobby = m_lobby;
			Assert.True(Shown(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER));
			lobby.Do(() => Window<UI_Window_RelatedWorldTour_TutorialChapter>(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER).OnBtnClick_Close());
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Confirm());
			Assert.False(Shown(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER));
			Assert.True(Shown(WindowID.MAIN_WINDOW_CREATE_NICKNAME));
			Assert.False(LobbyManager.Get().IsEntryLobby);
			Assert.Empty(lobby.Exceptions());
		}
	}

	// Chapter 1 played from the chapters' window: the web server hears of it, and the next login shows the chapter done,
	// its reward to take, and then chapter 2 open; chapters 2 and 3 follow in the same start.
	[Collection("Engine")]
	public class TutorialChapterTests : IClassFixture<NewcomerLobby>
	{
		readonly NewcomerLobby m_lobby;

		public TutorialChapterTests(NewcomerLobby lobby)
		{
			m_lobby = lobby;
		}

		// A chapter started from the chapters' window, played to its end, and back through the result to the login.
		static UI_Window_RelatedWorldTour_TutorialChapter Play(Lobby lobby, int chapter)
		{
			Window<UI_Window_RelatedWorldTour_TutorialChapter>(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER).OnBtnClick_Start(chapter);
			lobby.Do(() => Frames.Until(() => TutorialManager.Get() != null && TutorialManager.Get().RunnigState == TutorialManager.State.COMPLETE, 30, 0, TutorialTests.PlayAsUser));
			Assert.True(lobby.Web.owned.tutorial_chapter_list[chapter - 1].Value);

			int lobbies = lobby.Log.Count(l => l.Contains("IEnumInitialize() End."));
			WindowInGameManager.Get().GetWindow(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT).GetComponentInChildren<UI_SubWindow_EndGameResult_Reward>(true).OnBtnClick_Confirm();
			Assert.True(lobby.Until(() => lobby.Log.Count(l => l.Contains("IEnumInitialize() End.")) > lobbies));
			lobby.Do(() => Window<UI_Window_Main_Login>(WindowID.BEGIN_OUTGAME_MAIN_WINDOW).OnBtnClick_Login());
			return Window<UI_Window_RelatedWorldTour_TutorialChapter>(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER);
		}

		[Fact]
		public void A_chapter_played_gives_its_reward_at_the_next_login()
		{
			var lobby = m_lobby;
			var chapters = Play(lobby, 1);
			Assert.True(Shown(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER));
			var linker = Field<UILinker>(chapters, "Linker");
			Assert.True(Helper_Linker.ActiveInHierarchy(linker, "Reward01", "Active"));

			long gold = lobby.Status.GetAccountGold();
			lobby.Do(() => chapters.OnBtnClick_CH1_Reward());
			lobby.Do(() => Window<UI_Window_PopUp_MessageBox>(WindowID.POPUP_WINDOW_MESSAGEBOX).OnBtnClick_Confirm());
			Assert.Equal(gold + 1000, lobby.Status.GetAccountGold());
			Assert.True(Helper_Linker.ActiveInHierarchy(linker, "Start02", "Active"));
			Assert.Empty(lobby.Exceptions());

			// Chapters 2 and 3 in the same start: each game deals its own players and cards.
			Play(lobby, 2);
			Play(lobby, 3);
			Assert.Empty(lobby.Exceptions());
		}
	}
}
