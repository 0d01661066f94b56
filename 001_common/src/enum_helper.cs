/*
 * Returns the text of an enum member's DescriptionAttribute, falling back to ToString. A value
 * with no named member, such as (chat_msg_format.id)0, finds no member and yields "0".
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace common
{
namespace module
{
public static class enum_helper
{
	public static string GetDescription(Enum en)
	{
		Type type = en.GetType();
		MemberInfo[] memInfo = type.GetMember(en.ToString());
				
		if (memInfo != null && memInfo.Length > 0)
		{
			object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
			
			if (attrs != null && attrs.Length > 0)
				return ((DescriptionAttribute)attrs[0]).Description;
		}
		
		return en.ToString();
	}
}
}
}
