namespace common
{
namespace net
{
namespace msg
{
namespace game
{
public class chat_data_type
{
	//================================================================================
	// Definitions.
	//================================================================================	
	public enum id : int
	{
		none = -1,
		normal_chat				= 0,		// 일반 채팅
		guild_chat				= 1,		// 클럽 채팅
		notice					= 2,		// 운영 공지사항
		channel_in				= 3,		// 채널 입장 메세지
		system					= 4,		// 시스템 메세지
		system_friend			= 5,		// 친구 요청 메세지
		system_chat_over_and_over = 6,		// 일반 채팅, 귓속말 연속 입력시(도배)
		
		// 전체 메세지 구간
		start_all_msg = 100,
		max_grade_card = 100,				// 카드 최고 등급 달성시
		make_black_card = 101,				// 블랙 카드 만들었을때
		max_grade_item = 102,				// 아이템 최고 등급 달성시
		end_all_msg = 200,
		
		/// <summary>
		/// End is 201, one past end_all_msg.
		/// </summary>
		End,

		// The names the client reads these types by; GAME is a game server notice shown in chat.
		NULL = none,
		NORMAL = normal_chat,
		GUILD = guild_chat,
		NOTICE = notice,
		CHANNEL_IN = channel_in,
		SYSTEM = system,
		/// <summary>
		/// GAME is 7, the value after system_chat_over_and_over, and has no member of its own.
		/// </summary>
		GAME = system_chat_over_and_over + 1,
		GUILD_INCREASE_GRADE = max_grade_card,
		GUILD_GET_BLACKGACHA_CARD = make_black_card,
		GUILD_GET_MAX_ARTIFACT = max_grade_item,
	};
}
}
}
}
}
