using System;
using System.IO;
using System.Text;
using common;
using common.dto.game;
using common.net.msg.game;
using common.protocol;
using Newtonsoft.Json;
using ProtoBuf;
using Xunit;

namespace Tests.Protocol
{
	// The socket frames: [body length: ushort LE][message id: ushort LE][body], as GameHandler and CommunityHandler write them.
	public class FramingTests
	{
		private static byte[] frame(ushort id, byte[] body)
		{
			var ms = new MemoryStream();
			// Only the first body_size bytes of the four-byte int are written; on a little-endian
			// machine these are its low bytes.
			ms.Write(BitConverter.GetBytes(body.Length), 0, constant.header.body_size);
			ms.Write(BitConverter.GetBytes(id), 0, 2);
			ms.Write(body, 0, body.Length);
			return ms.ToArray();
		}

		// Splits a frame as the receive filter does: the body length, the id, then exactly that many bytes.
		private static byte[] unframe(byte[] data, out ushort id)
		{
			int length = BitConverter.ToUInt16(data, 0);
			id = BitConverter.ToUInt16(data, constant.header.body_size);
			// A frame is the header plus exactly the body; a byte more or less fails.
			Assert.Equal(constant.header.total_size + length, data.Length);
			byte[] body = new byte[length];
			Array.Copy(data, constant.header.total_size, body, 0, length);
			return body;
		}

		[Fact]
		public void Game_message_reads_back_as_the_same_message_under_its_id()
		{
			register.registration();
			var serializer = new protocol_serializer();
			var sent = new common.protocol.g2c.ntf_ready_game { map_index = 3, is_team_game = true };
			var user = new user_info { account_uid = 77, name = "p1", team_color = GDE_TeamColor.RED, poly = -5 };
			user.character_options[GDE_Option.Option_Money] = 12;
			user.all_star_cards.Add(new star_card { id_instance = 9, id_db = 20101, grade = GDE_StarCardGrade.NORMAL });
			sent.all_users.Add(user);

			var body = new MemoryStream();
			// Inside the frame the protobuf body carries its own Base128 length prefix.
			serializer.SerializeWithLengthPrefix(body, sent, register.find(sent.msg_id), PrefixStyle.Base128, 0);
			ushort id;
			byte[] read = unframe(frame((ushort)sent.msg_id, body.ToArray()), out id);

			Assert.Equal(message_id.ntf_ready_game, (message_id)id);
			// The type comes only from the frame id; with no instance given, a new one is created.
			var got = Assert.IsType<common.protocol.g2c.ntf_ready_game>(serializer.DeserializeWithLengthPrefix(new MemoryStream(read), null, register.find((message_id)id), PrefixStyle.Base128, 0));
			Assert.Equal(3, got.map_index);
			Assert.True(got.is_team_game);
			var got_user = Assert.Single(got.all_users);
			// 77L and -5L are longs, so the boxed values compare with matching types.
			Assert.Equal(new object[] { 77L, "p1", GDE_TeamColor.RED, -5L, 12 }, new object[] { got_user.account_uid, got_user.name, got_user.team_color, got_user.poly, got_user.character_options[GDE_Option.Option_Money] });
			Assert.Equal(20101, Assert.Single(got_user.all_star_cards).id_db);
		}

		// NetProcessor_Game takes ids below 200 as sign-in replies and the rest as in-game messages;
		// the match and validate processors take the same sign-in types under their own names.
		[Fact]
		public void Every_message_the_dispatchers_switch_on_has_its_type()
		{
			register.registration();
			Assert.Equal(typeof(common.protocol.g2c.rep_authentication), register.find(message_id.G2C_REP_AUTHENTICATION));
			Assert.Equal(typeof(common.protocol.m2c.rep_authentication), register.find(message_id.M2C_REP_AUTHENTICATION));
			Assert.Equal(typeof(sys_connect), register.find(message_id.GP_REDIR_GAME));
			Assert.Equal(typeof(sys_connect), register.find(message_id.M2C_REDIR_MATCH));
			foreach (Type type in typeof(register).Assembly.GetTypes())
			{
				if (type.Namespace != "common.protocol.g2c")
					continue;
				// Each g2c type needs a public parameterless constructor and a msg_id property, or
				// this line throws.
				var id = (message_id)type.GetProperty("msg_id").GetValue(Activator.CreateInstance(type));
				Assert.Equal(type, register.find(id));
				bool sign_in = type == typeof(common.protocol.g2c.rep_authentication) || type.Name.EndsWith("_stage");
				// Ids below 200 belong exactly to rep_authentication and the *_stage types; any
				// other message there would reach the sign-in path.
				Assert.True(sign_in == ((int)id < 200), type.Name);
			}
		}

		[Fact]
		public void Community_message_reads_back_by_its_attribute_id_under_the_dispatcher_name()
		{
			var sent = new cm2c.rep_send_message { channel_uid = 2, account_uid = 5, nickname = "nick", chat_data_type = chat_data_type.id.NORMAL, message_str = "hello" };
			// Community bodies are UTF-8 JSON rather than protobuf, and the id comes from the
			// message's attribute.
			byte[] data = frame(sent.get_message_id(), Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sent)));

			ushort id;
			byte[] body = unframe(data, out id);
			var got = (header)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(body), extentions.get_message_type(id));

			Assert.Equal(message_id.cm2c_rep_send_message, (message_id)got.get_message_id());
			var message = Assert.IsType<cm2c.rep_send_message>(got);
			Assert.Equal("hello", message.message_str);
			Assert.Equal(chat_data_type.id.NORMAL, message.chat_data_type);
			// result was never set, so SUCCESS is the value a fresh message carries.
			Assert.Equal(result_code.SUCCESS, message.result);
		}
	}
}
