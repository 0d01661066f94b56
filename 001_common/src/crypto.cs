/*
 * Wraps AES with a fixed setup: 128-bit key, 128-bit block, CBC mode and PKCS7 padding, built
 * fresh by crypto_algorithm for each call. Every encrypt and decrypt passes the same array as both
 * key and IV, so the key must be 16 bytes to fit the 16-byte block. generate_key returns a key of
 * that length. Byte input goes through transform, while aes_decrypt_to_string reads decrypted
 * bytes back as text.
 */
using System.Linq;
using System.Text;

using System.IO;
using System.Security.Cryptography;

namespace common
{
namespace module
{
public static class crypto
{
	//================================================================================
	// crypto
	//================================================================================
	// aes encrypt.
	public static byte[] aes_encrypt(byte[] data, byte[] key)
	{
		using(RijndaelManaged algorithm = crypto_algorithm())
		{
			using(ICryptoTransform crypto_transform = algorithm.CreateEncryptor(key, key))
			{
				return transform(data, crypto_transform);
			}
		}
	}
	
	// aes decrypt.
	public static byte[] aes_decrypt(byte[] data, byte[] key)
	{
		using(RijndaelManaged algorithm = crypto_algorithm())
		{
			using(ICryptoTransform crypto_transform = algorithm.CreateDecryptor(key, key))
			{
				return transform(data, crypto_transform);
			}
		}
	}

	/// <summary>
	/// Encodes the string as UTF-8, the encoding that the StreamReader in aes_decrypt_to_string
	/// reads by default.
	/// </summary>
	public static byte[] aes_encrypt(string data, byte[] key)
	{
		using(RijndaelManaged algorithm = crypto_algorithm())
		{
			using(ICryptoTransform crypto_transform = algorithm.CreateEncryptor(key, key))
			{
				return transform(Encoding.UTF8.GetBytes(data), crypto_transform);
			}
		}
	}

	//#2 해독은 binary 입력, string 출력
	public static string aes_decrypt_to_string(byte[] input_bytes, byte[] key)
	{
		// Create a memory stream with the input bytes.
		byte[] inputBytes = input_bytes;
		string return_str = string.Empty;
		using(MemoryStream ms_binarytostring = new MemoryStream(inputBytes))
		{
			// Decryption runs as ReadToEnd pulls bytes through the CryptoStream, so any decryption
			// error is raised from that call.
			using(CryptoStream csDecrypt = new CryptoStream(
				ms_binarytostring,
				crypto_algorithm().CreateDecryptor(key, key),
				CryptoStreamMode.Read))
			{
				// bytes --> string
				using(StreamReader reader = new StreamReader(csDecrypt)) 
				{
					return_str = reader.ReadToEnd();
				}
			}
		}
		return return_str;
	}
	
	//----
	// local function
	//----
	private static byte[] transform(byte[] bytes, ICryptoTransform transform)
	{
		using(MemoryStream ms = new MemoryStream())
		{
			// This inner using must end before ms.ToArray, because disposing the CryptoStream
			// writes the final padded block. With PKCS7 and 16-byte blocks, 20 input bytes become
			// 32, and 16 input bytes also become 32 because a full padding block is added.
			using(CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
			{
				foreach(byte b in bytes) cs.WriteByte(b);
			}
			return ms.ToArray();
		}
	}

	// AES 
	private static RijndaelManaged crypto_algorithm()
	{
		RijndaelManaged algorithm = new RijndaelManaged();
		algorithm.Padding = PaddingMode.PKCS7;
		algorithm.Mode = CipherMode.CBC;
		algorithm.KeySize = 128;
		algorithm.BlockSize = 128;
		return algorithm;
	}


	//----	
	// key create
	//----
	public static byte[] generate_key()
	{
		// Only the Key is used; KeySize 128 yields 16 random bytes, the length that the key-as-IV
		// calls above need.
		AesCryptoServiceProvider aesCSP = new AesCryptoServiceProvider();
		aesCSP.KeySize = 128;
		aesCSP.GenerateKey();

		return aesCSP.Key;
	}
}
}
}
