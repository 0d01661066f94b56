using UnityEngine;

using common.dto.game;

/// <summary>
/// One player as the game is about to start: name, level, country and wins.
/// </summary>
public class UIComponent_GameStep_ReadyGame_ShowAllPlayer_PlayerSlot : MonoBehaviour
{
	public user_info UserInfo { get; private set; }

	public void SetupUserInfo(user_info UserInfo)
	{
		this.UserInfo = UserInfo;
		UILinker linker = GetComponent<UILinker>();
		linker.LinkAllComponent();
		linker.SetText("Name_Text", UserInfo.name);
		linker.SetText("Lv_Text", string.Format("Lv.{0}", common.util.singleton<common.GameDB>.instance.CalculateAccountLv(UserInfo.account_exp)));
		linker.SetText("Win_Text", UserInfo.win_count.ToString());
		gameObject.SetActive(true);
	}
}
