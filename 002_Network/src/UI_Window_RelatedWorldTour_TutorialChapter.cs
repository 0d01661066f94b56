/*
 * Shows the three tutorial chapters with start and reward buttons, or a replay view once the
 * tutorial is complete. Each chapter unlocks only when the one before it is both completed and
 * rewarded. Starting a chapter stores it in SceneSharedData and loads the game scene. Claiming a
 * reward is confirmed through a message box, then sends a tutorial_reward request for
 * CurrentChapter, and the response updates LobbyStatus and redraws. Closing before completion
 * requires a confirm popup, whose callback sets IsShowWarningMessgage so that HideWindow runs the
 * lobby-entry checks and then really hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RenneRa.Window;
using Singleton.Data;
using Singleton.Component;
using Network.Web;
using Network.Web.Client;
using common;
using common.util;

public class UI_Window_RelatedWorldTour_TutorialChapter : UI_Window_RelatedWorldTour
{
	#region Members
	/// <summary>
	/// The chapter loop runs from 1 to this count, and completing this last chapter lets the window
	/// close freely.
	/// </summary>
	private const int TUTORIAL_TOTAL_CHAPTER_COUNT = 3;

	protected UILinker Linker;

	/// <summary>
	/// Set by the chapter 1 and chapter 2 reward buttons before their popup, and read when the
	/// reward request is built.
	/// </summary>
	protected int CurrentChapter;
	/// <summary>
	/// Set only by a confirmed close popup, so that the next HideWindow call goes through. It is
	/// reset on every real hide.
	/// </summary>
	protected bool IsShowWarningMessgage;
	#endregion

	#region Constructor
	public UI_Window_RelatedWorldTour_TutorialChapter() :
		base(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER, true)
	{
	}
	#endregion

	#region Functions
	protected override void InitWindow()
	{
		Linker = this.GetComponent<UILinker>();
		Linker.LinkAllComponent();

		base.InitWindow();
	}

	public override void HideWindow(bool isAnimation)
	{
		// Once the tutorial or its last chapter is complete, the window hides directly with no
		// popup.
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialComplete() || AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialChapterComplete(TUTORIAL_TOTAL_CHAPTER_COUNT))
		{
			IsShowWarningMessgage = false;
			base.HideWindow(isAnimation);
		}
		else
		{
			if (IsShowWarningMessgage)
			{
				// 닉네임 체크
				string nickName = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountNickName();
				// A null nickname opens nickname creation. Otherwise, if the lobby has not been
				// entered yet, the session is checked and the shop product list is requested.
				if (nickName == null)
				{
					AbstractGlobalInstance<LobbyUI>.Get().MainUI_ShowCreateNickName();
				}
				else
				{
					if (AbstractGlobalInstance<LobbyManager>.Get().IsEntryLobby == false)
					{
						SingletonComponent<WebHandler>.Instance.IsAliveSession();
						AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_ShopProductList(true);					// 상점 제품 체크
					}
				}

				IsShowWarningMessgage = false;
				base.HideWindow(isAnimation);
			}
			else
			{
				// The first close attempt only shows the popup and the window stays open.
				// Confirming re-enters here with the flag set.
				AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(OnMessageEvent_Close, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL, true, "LOBBY_TUTORIAL", "LOBBY_TUTORIAL_END_CONFIRM");
			}
		}
	}

	#region Update Data & UI
	public override void ReceiveServerData()
	{
		if (IsShown == true)
		{
			SetupComponent();
		}
	}

	public void SetWindowData()
	{
		SetupComponent();
	}

	private void SetupComponent()
	{
		// Tutorial 완료 시(조건), 튜토리얼 다시 보기
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialComplete())
		{
			Helper_Linker.ToggleLinkedObject(Linker, "State", "RePlay");
		}
		else
		{
			Helper_Linker.ToggleLinkedObject(Linker, "State", "FirstPlay");

			// Chapter 데이터
			bool isSuccessPreChapter = true;
			for (int i = 1; i <= TUTORIAL_TOTAL_CHAPTER_COUNT; ++i)
			{
				// Link names are built as a zero plus the chapter number, so they match only
				// single-digit chapters.
				string successLinkStr = string.Format("SuccesMark0{0}", i);
				string startLinkStr = string.Format("Start0{0}",i);
				string rewardLinkStr = string.Format("Reward0{0}", i);

				bool isComplete = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialChapterComplete(i);
				bool isGetReward = AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialChapterGetReward(i);

				// Start is Active when the chapter is neither complete nor rewarded. Reward is
				// Active when it is complete but not rewarded. A locked chapter shows Lock for
				// both.
				string start_state = isSuccessPreChapter ? ((!isComplete && !isGetReward) ? "Active" : "None") : "Lock";
				string reward_state = isSuccessPreChapter ? ((isComplete && !isGetReward) ? "Active" : "None") : "Lock";

				Helper_Linker.ToggleLinkedObject(Linker, startLinkStr, start_state);
				Helper_Linker.ToggleLinkedObject(Linker, rewardLinkStr, reward_state);
				Helper_Linker.SetActiveLinkedGO(Linker, successLinkStr, isComplete && isGetReward);

				isSuccessPreChapter = isComplete && isGetReward;
			}
		}
	}
	#endregion

	#region UI Events
	public void OnBtnClick_Close()
	{
		if (AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsTutorialComplete() == false)
		{
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(OnMessageEvent_Close, LobbyUI.ButtonState.TWO_BTN_CONFIRM_AND_CANCEL, true, "LOBBY_TUTORIAL", "LOBBY_TUTORIAL_END_CONFIRM");
		}
		else
		{
			// The tutorial is complete here, so HideWindow hides at once without animation.
			HideWindow(false);
		}
	}

	/// <summary>
	/// 튜토리얼에 필요한 데이터를 Static 변수로 넘겨 Scene 전환
	/// </summary>
	public void OnBtnClick_Start(int chapter)
	{
		// These are set before the scene load so that the game scene can read which chapter to
		// run.
		SingletonData<SceneSharedData>.Instance.IsTutorial = true;
		SingletonData<SceneSharedData>.Instance.TutorialChapter = chapter;

		SceneManager.LoadScene("RenneRa_Game");
		// SceneManager.LoadScene finishes on a later frame, so this task is still queued from this
		// scene.
		SingletonComponent<LoadTaskMgr>.Instance.MakeTask_GotoGame(LoadPageType.LoadPage_GameTipImg);
	}

	public void OnBtnClick_CH1_Reward()
	{
		CurrentChapter = 1;

		GDE_RewardType type = GDE_RewardType.STAMINA;
		int amount = singleton<GameDB>.instance.FindConstance("Tutorial_Reward_Stage_1_Gold");

		// The popup shows this reward type and amount. Only the confirm button leads on to the
		// server request.
		AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.TUTORIAL_REWARD, LobbyUI.ButtonState.ONE_BTN_CONFIRM, OnMessageEvent_Reward, (int)type, amount, 0, 0);
	}

	public void OnBtnClick_CH2_Reward()
	{
		CurrentChapter = 2;

		GDE_RewardType type = GDE_RewardType.COIN_GOLD;
		int amount = singleton<GameDB>.instance.FindConstance("Tutorial_Reward_Stage_2_Dia");

		AbstractGlobalInstance<LobbyUI>.Get().CreateMessageBox(PopUpID.TUTORIAL_REWARD, LobbyUI.ButtonState.ONE_BTN_CONFIRM, OnMessageEvent_Reward, (int)type, amount, 0, 0);
	}

	public void OnBtnClick_CH3_Reward()
	{
		// Chapter 3 opens the final reward window and does not set CurrentChapter. The hide that
		// follows still goes through the completion check.
		AbstractGlobalInstance<LobbyUI>.Get().RelatedWorldTour_ShowTutorialFinalReward();
		HideWindow(false);
	}
	#endregion

	#region RequestResponse

	/// <summary>
	/// 튜토리얼 보상 요청
	/// </summary>
	private void OnRequest_TutorialReward()
	{
		global::common.net.msg.web.request.tutorial_reward request = new global::common.net.msg.web.request.tutorial_reward();
		if (request != null)
		{
			// This is the chapter chosen by the last reward button.
			request.chapter_id = CurrentChapter;
			HttpProtocolManager.GetInstance().Request(request, OnSuccess_TutorialReward, null, true);
		}
	}

	/// <summary>
	/// 튜토리얼 보상 성공 시
	/// </summary>
	/// <param name="response"></param>
	private void OnSuccess_TutorialReward(global::common.net.msg.web.response.header response)
	{
		if (response.result_code == global::common.net.msg.web.result.success)
		{
			global::common.net.msg.web.response.tutorial_reward receiveData = response as global::common.net.msg.web.response.tutorial_reward;
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetAccount(receiveData.account_info);
			// The completion and reward lists are replaced, then the window redraws under its own
			// ID, so the claimed chapter shows its success mark.
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetData_TutorialComplete(receiveData.tutorial_chapter_list);
			AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.SetData_TutorialReward(receiveData.tutorial_chapter_rewarded_list);

			AbstractGlobalInstance<LobbyManager>.Get().ReceiveUIServerData(WindowID.RELATED_WORLDTOUR_TUTORIAL_CHAPTER);
			AbstractGlobalInstance<LobbyUI>.Get()._Controller.SetAssetAmount();
		}
	}

	// Message Box Callback
	private void OnMessageEvent_Close(ButtonID btnID)
	{
		// Cancel leaves the window open and the flag unset.
		if(btnID == ButtonID.BUTTON_CONFIRM)
		{
			IsShowWarningMessgage = true;
			HideWindow(false);
		}
	}

	private void OnMessageEvent_Reward(ButtonID btnID)
	{
		// Only the confirm button sends the reward request; any other button does nothing.
		if(btnID == ButtonID.BUTTON_CONFIRM)
		{
			OnRequest_TutorialReward();
		}
	}
	#endregion
	#endregion
}
