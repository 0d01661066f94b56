/*
 * Free gift box with a countdown. Static data holds the open time and an end time of open time
 * plus a seconds constant. On enable or Init, the box shows its reward state if that end time has
 * passed. Otherwise a coroutine updates an H:M:S timer each second and then switches to the reward
 * view. A click in the reward state requests the free gift for the account's grade; otherwise a
 * popup describes the box.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using common.net.msg.web.response;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_GiftBoxFree : MonoBehaviour
{
	public struct GiftBoxData
	{
		public System.DateTime openTime;
		public long endTimeTick;
		public int expireSec;

		public void SetData(System.DateTime _open_time)
		{
			openTime = _open_time;
			expireSec = common.util.singleton<common.GameDB>.instance.FindConstance("FreeGiftBox_Timer");
			endTimeTick = openTime.Ticks + System.TimeSpan.FromSeconds(expireSec).Ticks;
		}
	}
	// link member.
	public Text timeText;
	public GameObject defaultObj;
	public GameObject rewardObj;
	// static data.
	public static GiftBoxData data;
	// member.
	bool _isReward = false;
	long _startTicks;
	StringBuilder _strBuilder = new StringBuilder(); 

	void OnEnable()
	{
		Init();
	}

	public void Init()
	{
		// StartCoroutine needs an active object; OnEnable calls Init again once the object becomes
		// active.
		if(gameObject.activeInHierarchy)
		{
			_startTicks = data.openTime.Ticks;
			_isReward = data.endTimeTick < AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks;
			SetActive();
			StartCoroutine(OnProcess_Time());
		}
	}

	IEnumerator OnProcess_Time()
	{
		// Without timeText no countdown runs, so the view only changes on the next Init.
		if(null != timeText)
		{
			// Configured seconds in whole hours: 14400 gives 4.
			int giftBoxHoure = common.util.singleton<common.GameDB>.instance.FindConstance("FreeGiftBox_Timer") / 60 / 60;
			WaitForSeconds delay = new WaitForSeconds(1.0f);
			while(AbstractGlobalInstance<LobbyManager>.Get().CurrentServerTime.Ticks < data.endTimeTick)
			{
				System.TimeSpan remainTime = UIUtility.GetRemainTime(_startTicks, data.expireSec);
				_strBuilder.Remove(0, _strBuilder.Length);

				// While the remaining time still reaches the full configured hours, minutes and
				// seconds show as zero. With 4 configured and 4h 0m 30s left, the text reads
				// 04:00:00.
				int minutes = (giftBoxHoure <= remainTime.Hours) && (0 < remainTime.Minutes) ? 0 : remainTime.Minutes;
				int seconds = (giftBoxHoure <= remainTime.Hours) && (0 < remainTime.Seconds) ? 0 : remainTime.Seconds;
				_strBuilder.AppendFormat("{0}:{1}:{2}", remainTime.Hours.ToString("D2"), minutes.ToString("D2"), seconds.ToString("D2"));

				timeText.text = _strBuilder.ToString();

				yield return delay;
			}

			_isReward = true;
			SetActive();
		}
	}

	private void SetActive()
	{
		Helper_UI.SetActive(defaultObj, !_isReward);
		Helper_UI.SetActive(rewardObj, _isReward);
	}

	#region Event_Hanlder.

	public void OnBtnClick_Box()
	{
		if(_isReward)
		{
			PlaySound_UI.Play( PlaySound_UI.UISoundType.LOBBY_GIFT_BOX_OPEN );
			GDS_ClientDefine.GDS_UserGrade gds = common.util.singleton<common.GameDB>.instance.FindUserGrade(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountUserGrade());
			if(null != gds)
			{
				AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_GiftBox(gds.FreeGiftID);
			}
		}
		else
		{
			string title = "LOBBY_RANDOMBOX_FREEBOX";
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default( null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, title, title + "_DESC" );
		}
	}

	#endregion
}
