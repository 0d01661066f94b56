/*
 * Provides header, the base of every game message, which carries only the result code.
 * message_attributeAttribute stamps each message class with its id and transaction kind, and the
 * extension helpers read that attribute back by reflection. Subclass copy constructors chain into
 * header(header) to copy result. get_message_type maps an id back to a class, so ids must be
 * unique among tagged types in the searched assembly. wheader pairs a protocol.message_id with
 * untyped data.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

using common;
using common.protocol;

namespace common
{
namespace net
{
namespace msg
{
namespace game
{
// header는 최하위 클래스여야 함.
public class header
{
	/// <summary>
	/// Every new message starts as succeed, so a failure shows only when a sender changes this.
	/// </summary>
	public result_code result = result_code.succeed;
	
	public header()
	{
	}
	
	public header(header value)
	{
		result = value.result;
	}
}

public class wheader
{
	// 내부 메세지 처리용
	public protocol.message_id id { get; set; }
	public object data { get; set; }

	public wheader() { }
	
	public wheader(protocol.message_id id, object data)
	{
		this.id = id;
		this.data = data;
	}
}

//--------------------------------------------------------------------------------
// 메세지 attribute를 가짐.
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class message_attributeAttribute : Attribute
{
	public UInt16 id = 0;
	public transaction trans = transaction.none;
	/// <summary>
	/// Leaving out trans gives transaction.singular. The field's none initializer is always
	/// overwritten here.
	/// </summary>
	public message_attributeAttribute(UInt16 id, transaction trans = transaction.singular)
	{
		this.id = id;
		this.trans = trans;
	}
}

//--------------------------------------------------------------------------------
// 메세지에 특정 기능을 넣엉야 할때 사용
public static class extentions
{
	//------------------------------------------
	// 메세지 id가져오기
	public static UInt16 get_message_id(this header val)
	{
		object[] d = val.GetType().GetCustomAttributes(typeof(message_attributeAttribute), true);
		// Returns 0 for a class without the attribute. Because inherit is true, a subclass of a
		// message class that lacks its own attribute reports its parent's id.
		return d.Length == 0 ? (UInt16)0 : ((message_attributeAttribute)d[0]).id;
	}
	
	//------------------------------------------
	// assembly에서 특정 메세지 타입 가져오기.
	public static Type get_message_type(UInt16 message_id, Assembly assembly = null)
	{
		// With no assembly given, it searches the assembly holding this code, so messages declared
		// elsewhere need their assembly passed in.
		assembly = assembly ?? Assembly.GetExecutingAssembly();
		// GetTypes and the attribute reads run on every call, so each lookup rescans the whole
		// assembly.
		List<Type> list = assembly.GetTypes().Where(e => e.GetCustomAttributes(typeof(message_attributeAttribute), true).Length > 0).ToList();
		return list.Count == 0 ? null : list.DefaultIfEmpty(null).FirstOrDefault(e =>
		{
			object[] d = e.GetCustomAttributes(typeof(message_attributeAttribute), true);
			if(d.Length == 0) return false;
			// The first matching type in GetTypes order wins, and null comes back when none
			// matches. A second class sharing an id could not be reached through this lookup.
			return (d[0] as message_attributeAttribute).id == message_id;
		});
	}
	
	//------------------------------------------
	// 메세지 트랜잭션 타입 가져오기
	public static transaction get_transaction_type(this header header)
	{
		object[] d = header.GetType().GetCustomAttributes(typeof(message_attributeAttribute), true);
		// Untagged classes report transaction.none.
		return d.Length == 0 ? transaction.none : ((message_attributeAttribute)d[0]).trans;
	}
}
}
}
}
}
