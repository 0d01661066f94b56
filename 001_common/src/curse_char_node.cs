/*
 * One node of a character trie. The node is itself a dictionary from a one-character string to the
 * child for that character. leaf_node marks that the path from the root to this node spells a
 * whole word. add_child grows the trie one character at a time, and find_child follows it during
 * matching.
 */
using System;
using System.Collections.Generic;

namespace common
{
namespace module
{
public class curse_char_node: Dictionary<string, curse_char_node>
{
	//----------------------------------------------------------------------
	// 리소스 로드시 사용됨(등록됨)
	//----------------------------------------------------------------------	
	private bool m_is_leaf_node = false;
	public bool leaf_node
	{
		get{ return m_is_leaf_node; }
		set{ m_is_leaf_node = value; }
	}

	// Hash검색에서 child를 찾음
	public curse_char_node find_child(string val)
	{
		// Returns null when no child exists for val, which match in the curse filter treats as the
		// end of the path.
		if (!ContainsKey(val))
			return null;

		curse_char_node ret_val = null;
		if (!TryGetValue(val, out ret_val))
			return null;

		return ret_val;
	}
	
	// child를 추가함
	public curse_char_node add_child(string val)
	{
		val.ToLower();
		
		// An existing child is returned rather than replaced. Words sharing a prefix therefore
		// share nodes and keep leaf flags set by earlier words.
		if(!ContainsKey(val))
		{
			curse_char_node ret_val = new curse_char_node();
			Add(val, ret_val);
			return ret_val;
		}

		curse_char_node ret_node = null;
		if (!TryGetValue(val, out ret_node))
			return null;
		
		return ret_node;
	}
}
}
}
