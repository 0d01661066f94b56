/*
 * Stores announcement format strings as DescriptionAttribute text, read by
 * enum_helper.GetDescription. Values 100 to 102 must match chat_data_type, because
 * make_all_send_msg casts one enum to the other.
 */
using System.ComponentModel;

namespace common
{
namespace net
{
namespace msg
{
namespace game
{
public class chat_msg_format
{
	//================================================================================
	// Definitions.
	//================================================================================	
	public enum id : int
	{
		[DescriptionAttribute("none")]
		none = -1,
		[DescriptionAttribute("[{0}]님이 [{1}] {2}카드의 S등급을 달성하였습니다.")]
		max_grade_card = 100,
		[DescriptionAttribute("[{0}]님이 [{1}] 블랙카드를 만들었습니다.")]
		make_black_card = 101,
		[DescriptionAttribute("[{0}]님이 [{1}] 아이템의 S등급을 달성하였습니다.")]
		max_grade_item = 102,
		
		End,
	};	
}
}
}
}
}
