using System.Collections.Generic;
using System.Linq;
using common.net.msg.game;
using Singleton.Component;
using StandIn;
using Xunit;

namespace Tests.Lobby
{
	// The chat's own rules in ChatDataMgr: where a received line goes, whose lines are dropped, and the flood guard on sending.
	[Collection("Engine")]
	public class ChatTests
	{
		static string Text(ChatData _line)
		{
			return string.Concat(_line.elementList.Select(e => e.GetString()));
		}

		[Fact]
		public void A_received_line_goes_to_the_list_and_the_mini_chat_but_not_from_an_excluded_player()
		{
			Engine.Reset();
			ChatDataMgr chat = SingletonComponent<ChatDataMgr>.Instance;
			var mini = new List<string>();
			ChatDataMgr.notifyMiniChatMsg += mini.Add;

			chat.OnReceiveChatData(chat_data_type.id.NORMAL, 7, "Mina", "hello", 0);
			ChatExcludeUserList.AddExcludeList("Mina");
			chat.OnReceiveChatData(chat_data_type.id.NORMAL, 7, "Mina", "again", 0);
			Engine.RunFrames(2);

			List<ChatData> lines = chat.GetChatList(ChatGroupType.Normal);
			Assert.Equal(new[] { "Mina : hello" }, lines.Select(Text));
			Assert.Single(mini, m => m.EndsWith(" : hello"));
		}

		// A guild line sits in the normal list and the guild list; the full normal list's trim leaves it whole in the guild list.
		[Fact]
		public void A_guild_line_trimmed_from_the_full_normal_list_stays_in_the_guild_list()
		{
			Engine.Reset();
			ChatDataMgr chat = SingletonComponent<ChatDataMgr>.Instance;
			for (int i = 0; i < 100; i++)
				chat.OnReceiveChatData(chat_data_type.id.GUILD, 9, "Gil", "line " + i, 0);
			chat.OnReceiveChatData(chat_data_type.id.NORMAL, 7, "Mina", "hello", 0);

			ChatData oldest = chat.GetChatList(ChatGroupType.Guild)[0];
			Assert.Equal(chat_data_type.id.GUILD, oldest.chatType);
			Assert.Equal("Gil : line 0", Text(oldest));
		}

		[Fact]
		public void Five_fast_sends_block_the_sixth_until_the_block_runs_out()
		{
			Engine.Reset();
			ChatDataMgr chat = SingletonComponent<ChatDataMgr>.Instance;
			for (int i = 0; i < 5; i++)
				chat.Send_Guild("hi " + i);
			Assert.Empty(chat.GetChatList(ChatGroupType.Normal));

			chat.Send_Guild("one more");
			ChatData line = Assert.Single(chat.GetChatList(ChatGroupType.Normal));
			Assert.Equal(chat_data_type.id.SYSTEM, line.chatType);

			Engine.RunFrames((int)(31 / Engine.FrameTime));
			chat.Send_Guild("later");
			Assert.Single(chat.GetChatList(ChatGroupType.Normal));
		}
	}
}
