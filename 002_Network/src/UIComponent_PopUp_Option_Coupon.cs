using UnityEngine;
using UnityEngine.UI;
using Network.Web.Client;

/// <summary>
/// The coupon part of the option page: the key typed is sent to the web server, whose reward
/// arrives in the mailbox.
/// </summary>
public class UIComponent_PopUp_Option_Coupon : MonoBehaviour
{
	private string _couponKey = string.Empty;

	public void OnInput_Coupon(Text _value)
	{
		_couponKey = Helper_UI.GetText(_value, string.Empty).Trim();
	}

	public void OnClick_Send()
	{
		// An empty key is refused here, without a request.
		if (string.IsNullOrEmpty(_couponKey))
		{
			ShowResult("LOBBY_OPTION_COUPON_FAIL_EMPTY");
			return;
		}
		if (HttpProtocolManager.GetInstance().IsWaitingResponse)
		{
			return;
		}

		common.net.msg.web.request.coupon_reward request = new common.net.msg.web.request.coupon_reward();
		request.coupon_key = _couponKey;
		// A key the server refuses is told here rather than by the restart box the web client
		// shows for errors no one handles.
		HttpProtocolManager.GetInstance().Request(request, OnSuccess_Coupon, OnError_Coupon, true);
	}

	public void OnClick_Close()
	{
		Helper_UI.SetActive(this, false);
	}

	private void OnSuccess_Coupon(common.net.msg.web.response.header _response)
	{
		_couponKey = string.Empty;
		Helper_UI.SetActive(this, false);
		ShowResult("LOBBY_OPTION_COUPON_SUCCESS");
	}

	private void OnError_Coupon(common.net.msg.web.result _code, common.net.msg.web.response.header _response)
	{
		ShowResult("LOBBY_OPTION_COUPON_FAIL");
	}

	private static void ShowResult(string _desc_key)
	{
		AbstractGlobalInstance<LobbyUI>.Get().CreatePopUpWindow_Default(null, LobbyUI.ButtonState.ONE_BTN_CONFIRM, true, "LOBBY_OPTION_COUPON", _desc_key);
	}
}
