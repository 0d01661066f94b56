/*
 * Win-count gift box. Static data holds the win count and whether the reward was already taken.
 * Init lights one point per win and shows the reward view when enough wins are reached and the
 * reward is not yet taken. A click then requests the grade's win gift; otherwise a popup shows the
 * needed win count, or a second description once the reward is taken.
 */
using UnityEngine;
using common.util;
using common.net.msg.web.response;
using Singleton.Data;

/// <summary>
/// UI.
/// </summary>
public class UIComponent_RelatedWorldTour_GiftBoxWin : MonoBehaviour
{
	public struct GiftBoxData
	{
		public int winCount;
		public bool isReward;

		public void SetData( int _win_count, byte _reward )
		{
			winCount = _win_count;
			// Any nonzero byte counts as already rewarded.
			isReward =  0 < _reward;
		}
	}
	// link member.
	public GameObject defaultObj;
	public GameObject rewardObj;
	public GameObject[] pointArray;
	// static data.
	public static GiftBoxData data;
	// member.
	bool _isReward = false;

	public void Init()
	{
		// The reward is ready only while it is not taken and the wins reach the constant; for
		// example, 3 wins against a constant of 3.
		_isReward = (data.isReward == false) && (singleton<common.GameDB>.instance.FindConstance("WinGiftBox_WinCount") <= data.winCount);

		// InitPosig.
		SetPoint();
		// InitActive.
		SetActive();
	}

	private void SetPoint()
	{
		int pointCount = pointArray.Length;
		// Points are updated only when the win count fits the array. With 3 points, 2 wins lights
		// the first two, and 5 wins leaves every point unchanged.
		if(0 <= data.winCount && data.winCount <= pointCount)
		{
			bool isActive = false;
			for(int i=0; i<pointCount; i++)
			{
				if(null != pointArray[i])
				{
					isActive = (i < data.winCount);
					pointArray[i].SetActive(isActive);
				}
			}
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
			GDS_ClientDefine.GDS_UserGrade gds = singleton<common.GameDB>.instance.FindUserGrade(AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.GetAccountUserGrade());
			if(null != gds)
			{
				AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_GiftBox(gds.WinGiftID);
			}
		}
		else
		{
			string title = "LOBBY_RANDOMBOX_PREMIUMBOX";
			string desc = (data.isReward) ?
						   Localization.Instance.GetLocalizeStr("LOBBY_RANDOMBOX_PREMIUMBOX_DESC2") :
						   Localization.Instance.GetLocalizeStr(title + "_DESC", singleton<common.GameDB>.instance.FindConstance("WinGiftBox_WinCount").ToString());
				
			AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default( null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, false, title, desc );
		}
	}

	#endregion
}
