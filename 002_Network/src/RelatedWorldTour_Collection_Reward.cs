/*
 * Shows the reward of one collection group: the reward name, an overlay driven by the group's
 * server flag, and the album title. The reward button sends a reward request for the group ID
 * stored by the last Init.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using MemberShip;
using RenneRa.Window;
using common.net.msg.web.request;
using common.net.msg.web.response;

public class RelatedWorldTour_Collection_Reward : MonoBehaviour
{
	public UIComponent_Reward rewardUI;
	public GameObject desableObj;
	public Text albumText;
	
	private int _collectionGroupID;

	/// <summary>
	/// 초기 설정
	/// </summary>
	/// <param name="_group_id"></param>
	public void Init(int _group_id)
	{
		// The ID is stored before the early return, so the button sends even a non-positive ID.
		_collectionGroupID = _group_id;
		if(_group_id <= 0)
			return;

		// 리워드 보여주기
		GDS_ClientDefine.GDS_Collection _scriptCol = common.GameDB.instance.FindCollection(_group_id);
		if(null == _scriptCol)
			return;

		// 보상 정보 표시
		if(null != rewardUI)
		{
			// For lobby BGM and hair, 1 goes in the second argument and RewardID in the third;
			// hair also passes RewardValue fourth. Other types pass RewardValue second with zeros
			// after it.
			if(GDE_RewardType.LOBBY_BGM == _scriptCol.RewardType)
			{
				rewardUI.Init_RewardName(_scriptCol.RewardType, 1, _scriptCol.RewardID, 0);
			}
			else if(GDE_RewardType.HAIR == _scriptCol.RewardType)
			{
				rewardUI.Init_RewardName(_scriptCol.RewardType, 1, _scriptCol.RewardID, _scriptCol.RewardValue);
			}
			else
			{
				rewardUI.Init_RewardName(_scriptCol.RewardType, _scriptCol.RewardValue, 0, 0);
			}
		}

		// 보상 수령했는지 체크
		if(null != desableObj)
		{
			// The overlay is active exactly when IsSaveServer_Collection returns false for this
			// group.
			Helper_UI.SetActive(desableObj, false == AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.IsSaveServer_Collection(_group_id));
		}

		// 앨범 타이틀
		if(null != albumText)
		{
			albumText.text = UIUtility.GetStarCardTitle_GroupID(_group_id);
		}
	}

	public void OnBtnClick_Reward()
	{
		AbstractGlobalInstance<LobbyManager>.Get().LobbyStatus.OnRequest_CollectionReward(_collectionGroupID);
	}
}
