using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevTools
{
	[Collection("Engine")]
	public class DevConsoleTests
	{
		// A typed line goes to the listener as the upper-cased name and its argument, and is echoed
		// in the console; a line that names no command is echoed in red and reaches nobody.
		[Fact]
		public void Typed_command_reaches_the_listener()
		{
			Engine.Reset();
			var console = (UIDevConsole)Engine.AddRootObject(typeof(UIDevConsole));
			var got = new List<string>();
			console.AddCommand("give", "give 5");
			console.AddCommand("GIVE", "duplicate");
			console.AddListener_OnGetCommand((cmd, args) => got.Add(cmd + "|" + args));
			Transform lines = console.transform.Find("ChatWindow/Viewport/Contents");

			console.OnEnterCheat("Give 5");
			console.OnEnterCheat("take 5");

			Assert.Equal(new[] { "GIVE|5" }, got);
			Assert.Equal(2, lines.childCount);
			Assert.Equal("Give 5", lines.GetChild(0).GetComponent<Text>().text);
			Assert.Equal(Color.green, lines.GetChild(0).GetComponent<Text>().color);
			Assert.Equal("Not Command : take 5", lines.GetChild(1).GetComponent<Text>().text);
			Assert.Equal(Color.red, lines.GetChild(1).GetComponent<Text>().color);
			Assert.Equal("", console.transform.Find("InputField").GetComponent<InputField>().text);
		}
	}
}
