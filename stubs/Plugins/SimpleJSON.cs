// Stands in for SimpleJSON (JSON.Parse and JSONNode), over System.Text.Json's parser.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		// Throws on text that is not JSON, as SimpleJSON does.
		public static JSONNode Parse( string aJSON )
		{
			return JSONNode.Wrap( JsonNode.Parse( aJSON ) );
		}
	}

	public class JSONNode
	{
		private readonly JsonNode m_node;

		private JSONNode( JsonNode node )
		{
			m_node = node;
		}

		internal static JSONNode Wrap( JsonNode node )
		{
			return node == null ? null : new JSONNode( node );
		}

		// A missing key, or a key on something that is not an object, gives null.
		public JSONNode this[ string aKey ]
		{
			get
			{
				var obj = m_node as JsonObject;
				JsonNode child;
				return obj != null && obj.TryGetPropertyValue( aKey, out child ) ? Wrap( child ) : null;
			}
		}

		// A string gives its text; a number or literal gives its JSON text, as SimpleJSON's Value does.
		public static implicit operator string( JSONNode d )
		{
			if( d == null )
				return null;
			var value = d.m_node as JsonValue;
			string text;
			if( value != null && value.TryGetValue( out text ) )
				return text;
			return d.m_node.ToJsonString();
		}
	}
}
