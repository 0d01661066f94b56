namespace common
{
namespace net
{
namespace msg
{
namespace game
{
public class chat_group_type
{
	//================================================================================
	// Definitions.
	//================================================================================	
	public enum id : int
	{
		none 				= -1,
		normal				= 0,
		club				= 1,
		party				= 2,  // 파티챗
		
		/// <summary>
		/// End is 3. MAX equals End, so it counts groups 0 to 2. party has no client alias.
		/// </summary>
		End,

		// The names the client reads these groups by.
		NULL = none,
		NORMAL = normal,
		GUILD = club,
		MAX = End,
	};	
}
}
}
}
}
