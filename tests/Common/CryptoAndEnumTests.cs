using System.Text;
using common.module;
using common.net.msg.game;
using Xunit;

namespace Tests.Common
{
	public class CryptoAndEnumTests
	{
		[Fact]
		public void Aes_helper_decrypts_what_it_encrypted()
		{
			byte[] key = crypto.generate_key();
			byte[] plain = Encoding.UTF8.GetBytes("session=42&uid=7");

			byte[] secret = crypto.aes_encrypt(plain, key);

			Assert.NotEqual(plain, secret);
			// The ciphertext is always a whole number of 16-byte AES blocks.
			Assert.Equal(0, secret.Length % 16);
			Assert.Equal(plain, crypto.aes_decrypt(secret, key));
			Assert.Equal("닉네임 nickname", crypto.aes_decrypt_to_string(crypto.aes_encrypt("닉네임 nickname", key), key));
		}

		[Fact]
		public void Enum_description_is_the_text_attribute_or_else_the_name()
		{
			Assert.Equal("[{0}]님이 [{1}] 블랙카드를 만들었습니다.", enum_helper.GetDescription(chat_msg_format.id.make_black_card));
			// End has no text attribute, so its own name comes back.
			Assert.Equal("End", enum_helper.GetDescription(chat_msg_format.id.End));
		}
	}
}
