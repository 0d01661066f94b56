using Network.Web.Client;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Lobby
{
	// The nickname window's local check: a bad name is refused on the spot, without a request; a good one is sent.
	[Collection("Engine")]
	public class NickNameTests
	{
		static Text Typed(string _text)
		{
			Text text = new GameObject("input").AddComponent<Text>();
			text.text = _text;
			return text;
		}

		[Theory]
		[InlineData("a")]
		[InlineData("Mina Lee")]
		[InlineData("Mina!")]
		[InlineData("TooLongName")]
		public void A_bad_nickname_is_refused_without_a_request(string _name)
		{
			Engine.Reset();
			var wnd = (UI_Window_Main_CreateNickName)Engine.AddRootObject(typeof(UI_Window_Main_CreateNickName));

			wnd.OnInput_NickName(Typed(_name));
			wnd.OnBtnClick_Create();

			Assert.False(HttpProtocolManager.GetInstance().IsWaitingResponse);
		}

		[Fact]
		public void A_good_nickname_is_sent()
		{
			Engine.Reset();
			// Added only here: the refused names never get as far as sending.
			Engine.AddRootObject(typeof(UINetwork_WaitServerResponse));
			var wnd = (UI_Window_Main_CreateNickName)Engine.AddRootObject(typeof(UI_Window_Main_CreateNickName));

			wnd.OnInput_NickName(Typed("Mina12"));
			wnd.OnBtnClick_Create();

			Assert.True(HttpProtocolManager.GetInstance().IsWaitingResponse);
		}
	}
}
