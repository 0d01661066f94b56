/*
 * Builds the text of a server-wide chat announcement. The chat type picks a format string through
 * chat_msg_format and enum_helper. The object id is looked up in GameDB as a star card or a
 * character item to supply a name. string.Format then fills the {0}, {1} and {2} slots with the
 * nickname, the name and the card kind.
 */
using common.util;

namespace common
{
namespace module
{
public class make_chat_msg_impl : imake_chat_msg
{
	//----------------------------
	// 전체 메세지 만들기
	//----------------------------
	public string make_all_send_msg(net.msg.game.chat_data_type.id chat_data_type , string nickname, int object_id)
	{
        // The cast works only because chat_msg_format uses the same numbers, 100 to 102, as
        // chat_data_type. normal_chat (0) has no format member, so temp_str becomes "0" and the
        // method returns "0".
        string temp_str = enum_helper.GetDescription((net.msg.game.chat_msg_format.id)chat_data_type);
				
		string card_name = "";
		string black_card = "";

        // start_all_msg and max_grade_card are both 100, so this branch handles max_grade_card and
        // make_black_card.
        if (net.msg.game.chat_data_type.id.make_black_card == chat_data_type || net.msg.game.chat_data_type.id.start_all_msg == chat_data_type)
        {
            GDS_ClientDefine.GDS_StarCard mdb = singleton<GameDB>.instance.FindStarCard(object_id);
            if (mdb == null)
            {
				log.error("cannot find starcard mdb | all send message | nickname : [{0}], char_data_type : [{1}], object_id : [{2}]", nickname, chat_data_type, object_id);
                // An unknown id is logged and yields an empty string rather than a half-filled
                // message.
                return "";
            }

            card_name = mdb.Name;
            // Only ENUM_STARCARD_TYPE_NORMAL gets the first literal; any other CardType gets the
            // second.
            black_card = (mdb.CardType == GDE_StarCardType.ENUM_STARCARD_TYPE_NORMAL) ? "일반" : "블랙";

        }
        else if (net.msg.game.chat_data_type.id.max_grade_item == chat_data_type)
        {
            GDS_ClientDefine.GDS_CharacterItem mdb = singleton<GameDB>.instance.FindCharacterItem(object_id);
            if (mdb == null)
            {
				log.error("cannot find character item mdb | all send message | nickname : [{0}], char_data_type : [{1}], object_id : [{2}]", nickname, chat_data_type, object_id);
                return "";
            }
        
            // For items black_card stays empty, which fits because the item format has no {2}
            // slot.
            card_name = mdb.InName;
        }
        //양식 : "[{0}]님이 [{1}] {2}카드의 S등급을 달성하였습니다."
        //{0} 유저닉네임, {1} 카드 이름, {2} 카드 종류 : 일반 또는 블랙

        return string.Format(temp_str, nickname, card_name, black_card);
	}
}
}
}
