using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests.Window
{
	[Collection("Engine")]
	public class MessageBoxTests
	{
		// Helper_Msgbox's box: the button pressed reaches the caller, and the box goes back to its pool,
		// from which the next box is the same object shown again.
		[Fact]
		public void Box_answers_the_button_pressed_and_is_shown_again_from_its_pool()
		{
			Engine.Reset();
			var answers = new List<bool>();

			UICommon_Popup.Show(answers.Add, "title", "question", EMessageButtonType.OK_Cancel);
			UICommon_Popup box = Object.FindObjectOfType<UICommon_Popup>();
			Assert.Equal("question", box.txtDesc.text);
			Assert.True(box.goGroup_OKCancel.activeSelf);
			Assert.False(box.goGroup_OK.activeSelf);

			box.OnClick_Cancel();
			Assert.Equal(new[] { false }, answers);
			Assert.False(box.gameObject.activeSelf);

			UICommon_Popup.Show(answers.Add, "title", "notice", EMessageButtonType.OK);
			Assert.True(box.gameObject.activeSelf);
			Assert.Equal("notice", box.txtDesc.text);
			box.OnClick_Ok();
			Assert.Equal(new[] { false, true }, answers);
		}
	}
}
