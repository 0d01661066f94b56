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
			// The award goes to his first hall (a touch on its block).
			var select = (UI_Window_PlayerAction_SelectBlock)windows.GetWindow(WindowID.PLAYERACTION_SELECT_BLOCK);
			if (select.IsShown && tutorial != null)
			{
				var halls = new System.Collections.Generic.List<BlockBase>();
				GameMapManager.Get().GetAllUserOwnConcertHalls(tutorial.User_ID, ref halls);
				if (halls.Count > 0)
					select.OnBlockTouched(halls[0].BlockID);
			}
		}

		// Chapter 1 with no server: the board is built from the map, the player throws and moves to
		// Tokyo, hosts it, his rival pays its admission there, and the chapter ends on the result.
		[Fact]
		public void Chapter_1_plays_through_with_no_socket()
		{
			Engine.Reset();
			Program.RegisterScenes();
			SingletonData<SceneSharedData>.Instance.IsTutorial = true;
			SingletonData<SceneSharedData>.Instance.TutorialChapter = 1;
			var exceptions = new System.Collections.Generic.List<string>();
			Application.LogCallback logged = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text); };
			Application.logMessageReceived += logged;
			try
			{
				Engine.LoadScene(Engine.SceneIndex("RenneRa_Game"));
				for (int frame = 0; frame < 3000; ++frame)
				{
					Engine.Step();
					PlayAsUser();
					if (TutorialManager.Get() != null && TutorialManager.Get().RunnigState == TutorialManager.State.COMPLETE)
						break;
				}

				Assert.Equal(TutorialManager.State.COMPLETE, TutorialManager.Get().RunnigState);
				ClientGameStatus status = GameManager.Get().GameStatus;
				long me = TutorialManager.Get().User_ID, rival = TutorialManager.Get().AI_ID;
				Assert.Equal(me, status.GetBlockStatus(5).owner_user_id);
				Assert.Equal(1, status.GetPlayerStatus(me).current_block_id);
				Assert.Equal(1, status.GetPlayerStatus(me).world_tour_count);
				Assert.True(status.GetPlayerStatus(me).money > status.GetPlayerStatus(rival).money);
				Assert.True(WindowInGameManager.Get().GetWindow(WindowID.GAMESTEP_ENDGAME_SHOW_RESULT).IsShown);
				Assert.Empty(exceptions);	// the money windows' coins among them
			}
			finally
			{
				Application.logMessageReceived -= logged;
				SingletonData<SceneSharedData>.Instance.IsTutorial = false;
			}
		}
	}
}
