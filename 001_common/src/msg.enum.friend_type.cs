/*
 * Numbers friend actions from none (0) to delete (5); End follows as 6, one past the last.
 */
namespace common
{
namespace net
{
namespace msg
{
namespace game
{
public class friend_type
{
	//================================================================================
	// Definitions.
	//================================================================================	
	public enum id : int
	{
		none = 0,
		request = 1,
		response = 2,
		accept = 3,
		reject = 4,
		delete = 5,
		
		End,
	};
}
}
}
}
}
