using Singleton.Data;
using StandIn;
using RenneRa.Window;
using UnityEngine;
using Xunit;

namespace Tests.InGame
{
	[Collection("Engine")]
	public class TutorialTests
	{
		// What a player does with the windows the game shows him: reads the tutor's lines, throws
		// the dice, hosts the hall he stands on, builds the resort and holds the award at his hall.
		internal static void PlayAsUser()
		{
			TutorialManager tutorial = TutorialManager.Get();
			if (tutorial != null && tutorial.TutorSpeechBubble != null && tutorial.TutorSpeechBubble.gameObject.activeSelf && !tutorial.TutorSpeechBubble.IsRead)
				tutorial.TutorSpeechBubble.OnBtnClick_Next();

			WindowInGameManager windows = WindowInGameManager.Get();
			if (windows == null || GameController.initialized == false)
				return;
			var roll = (UI_Window_PlayerAction_RollDice)windows.GetWindow(WindowID.PLAYERACTION_ROLL_DICE);
			if (roll.IsShown)
				roll.OnBtnClick_RollDice();
			var host = (UI_Window_PlayerAction_Host_ConcertHall)windows.GetWindow(WindowID.PLAYERACTION_HOST_CONCERTHALL);
			// Its steps' own buttons: the card, then the grade (shown once the card is chosen).
			if (host.IsShown)
			{
				host.GetComponentInChildren<UI_SubWindow_SelectHostStarCard>().OnBtnClick_Next();
				host.GetComponentInChildren<UI_SubWindow_SelectHostConcertHallGrade>().OnBtnClick_Host();
			}
			var build = (UI_Window_PlayerAction_BuildResort)windows.GetWindow(WindowID.PLAYERACTION_BUILD_RESORT);
			if (build.IsShown)
				build.OnBtnClick_Build();
			// The award goes to his first hall: the player's touch on its square.
			var select = (UI_Window_PlayerAction_SelectBlock)windows.GetWindow(WindowID.PLAYERACTION_SELECT_BLOCK);
			if (select.IsShown && tutorial != null)
			{
				var halls = new System.Collections.Generic.List<BlockBase>();
				GameMapManager.Get().GetAllUserOwnConcertHalls(tutorial.User_ID, ref halls);
				if (halls.Count > 0)
					UserInput.Perform("touch BlockBase#" + (System.Array.IndexOf(Object.FindObjectsOfType<BlockBase>(), halls[0]) + 1));
			}
		}

		// A chapter loaded with no server and played by play, given the log's lines from then on; no exception is logged
		// (the money windows' coins among them).
		static void InChapter(int chapter, System.Action<System.Collections.Generic.List<string>> play)
		{
			Engine.Reset();
			Program.RegisterScenes();
			SingletonData<SceneSharedData>.Instance.IsTutorial = true;
			SingletonData<SceneSharedData>.Instance.TutorialChapter = chapter;
			var log = new System.Collections.Generic.List<string>();
			Application.LogCallback logged = (text, stack, type) => log.Add(type == LogType.Exception ? "exception " + text : text);
			Application.logMessageReceived += logged;
			try
			{
				Engine.LoadScene(Engine.SceneIndex("RenneRa_Game"));
				play(log);
				Assert.DoesNotContain(log, l => l.StartsWith("exception"));
			}
			finally
			{
				Application.logMessageReceived -= logged;
				SingletonData<SceneSharedData>.Instance.IsTutorial = false;
			}
		}

		// Frames with the player playing, until done holds (looked at before he plays).
		static bool PlayUntil(System.Func<bool> done)
		{
			for (int frame = 0; frame < 3000; ++frame)
			{
				Engine.Step();
				if (done())
					return true;
				PlayAsUser();
			}
			return false;
		}

		static bool Shown(WindowID id) => WindowInGameManager.Get() != null && GameController.initialized && WindowInGameManager.Get().GetWindow(id).IsShown;

		// Chapter 3's award: look shows the squares, only his hall not dimmed; a touch on another square is ignored,
		// a touch on his hall holds the award there and the chapter goes on to its end.
		[Fact]
		public void Chapter_3s_award_is_held_by_a_touch_on_the_players_hall()
		{
			InChapter(3, log =>
			{
				Assert.True(PlayUntil(() => Shown(WindowID.PLAYERACTION_SELECT_BLOCK)));
				UserInput.Perform("look BlockBase");
				Assert.Contains("[look] BlockNation#2 square 3", log);
				Assert.Contains("[look] BlockNation#1 square 2 dimmed", log);
				UserInput.Perform("touch BlockNation#1");
				Engine.RunFrames(30);
				Assert.True(Shown(WindowID.PLAYERACTION_SELECT_BLOCK));

				UserInput.Perform("touch BlockNation#2");
				Assert.True(PlayUntil(() => TutorialManager.Get().RunnigState == TutorialManager.State.COMPLETE));
				Assert.Equal(1, GameManager.Get().GameStatus.GetBlockStatus(3).award_count);
			});
		}

		// With no step asking, a touch on a square opens its information window; its close lets the next touch open one.
		[Fact]
		public void A_touch_on_a_square_opens_its_information_window()
		{
			InChapter(1, log =>
			{
				Assert.True(PlayUntil(() => Shown(WindowID.PLAYERACTION_ROLL_DICE)));
				UserInput.Perform("touch BlockNation#1");
				UserInput.Perform("look UI_Window_Information_BlockInfo_Misc");
				Assert.Contains("[look]   UI_Window_Information_BlockInfo_Misc BlockName_Text: #BLOCK_SEOUL", log);

				UserInput.Perform("tap UI_Window_Information_BlockInfo_Misc.OnBtnClick_Close");
				Assert.False(Shown(WindowID.INFORMATION_BLOCK_INFO_MISC));
				UserInput.Perform("touch BlockTax");
				Assert.True(Shown(WindowID.INFORMATION_BLOCK_INFO_MISC));
			});
		}

		// Chapter 1 with no server: the board is built from the map, the player throws and moves to
		// Tokyo, hosts it, his rival pays its admission there, and the chapter ends on the result.
		[Fact]
		public void Chapter_1_plays_through_with_no_socket()
		{
			InChapter(1, log =>
			{
				PlayUntil(() => TutorialManager.Get() != null && TutorialManager.Get().RunnigState == TutorialManager.State.COMPLETE);

				Assert.Equal(TutorialManager.State.COMPLETE, TutorialManager.Get().RunnigState);
				ClientGameStatus status = GameManager.Get().GameStatus;
				long me = TutorialManager.Get().User_ID, rival = TutorialManager.Get().AI_ID;
				Assert.Equal(me, status.GetBlockStatus(5).owner_user_id);
				Assert.Equal(1, status.GetPlayerStatus(me).current_block_id);
				Assert.Equal(1, status.GetPlayerStatus(me).world_tour_count);
				Assert.True(status.GetPlayerStatus(me).money > status.GetPlayerStatus(rival).money);
				Assert.True(WindowInGameManager.Get().GetWindow(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT).IsShown);
			});
		}
	}
}
