// Stands in for Unity's TextAsset: a text or binary file from the resources folder.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_bytes = Encoding.UTF8.GetBytes(text);
		}

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public byte[] bytes => m_bytes;
		public string text => new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF');

		public override string ToString() => text;
	}
}
