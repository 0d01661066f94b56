using System;
using System.Collections.Generic;
using System.Linq;

namespace common.dto.web
{
    // 보유 캐릭터
    public class CHARACTER
    {
        public long CHARACTER_UID { get; set; }
        public int CHARACTER_ID { get; set; }
        public byte ISUSE_CHARACTER { get; set; } // X: 0, O: 1
        public byte BUYING_VOICE { get; set; } // X: 0, O: 1
    }

    // 보유 주사위
    public class DICE
    {
        public long DICE_UID { get; set; }
        public int DICE_ID { get; set; }
        public byte LEV { get; set; }
        public byte ISUSE_DICE { get; set; } // X: 0, O: 1
    }

    // 보유 별 카드
    public class STARCARD
    {
        public long STARCARD_UID { get; set; }
        public int STARCARD_ID { get; set; }
        public byte GRADE { get; set; } // GDE_StarCardGrade
        public int STACK_COUNT { get; set; }
        public byte DESTROY { get; set; } // 1 = 재료로 사라짐
    }

    // 친구 (목록, 보낸 요청, 받은 요청)
    public class FRIEND
    {
        public long FRIEND_ACCOUNT_UID { get; set; }
        public string NICKNAME { get; set; }
        public GDE_UserGrade USER_GRADE_ID { get; set; }
        public int USE_CHARACTER_ID { get; set; }
        public long POLY { get; set; }
        public DateTime LAST_LOGIN_DATE { get; set; }
        public byte PRESENT_COUNT { get; set; }
        public DateTime LAST_PRESENT_DATE { get; set; }
    }

    // 친구 추천, 검색 결과
    public class FRIEND_RECOMMEND
    {
        public long ACCOUNT_UID { get; set; }
        public string NICKNAME { get; set; }
        public GDE_UserGrade USER_GRADE_ID { get; set; }
        public int USE_CHARACTER_ID { get; set; }
        public DateTime LAST_LOGIN_DATE { get; set; }
    }

    // 보유 아이템: 장착하지 않으면 EQUIP_CHARACTER_UID, EQUIP_SLOT_ID 가 0
    public class CHARACTER_ITEM
    {
        public long ITEM_UID { get; set; }
        public int ITEM_ID { get; set; }
        public byte GRADE { get; set; } // GDE_ItemGrade
        public long EQUIP_CHARACTER_UID { get; set; }
        public byte EQUIP_SLOT_ID { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }

    // 보유 카드 뒷면
    public class STARCARD_BACK
    {
        public long STARCARD_BACK_UID { get; set; }
        public int STARCARD_BACK_ID { get; set; }
        public byte ISUSE_STARCARD_BACK { get; set; } // X: 0, O: 1
    }

    // 우편: 첨부 내용은 ATTACH_TYPE (GDE_RewardType) 과 두 값, EXPIRE_TIME 은 CREATE_DATE 부터의 초
    public class MAIL
    {
        public long MAIL_UID { get; set; }
        public string FROM_NICKNAME { get; set; }
        public string SUBJECT { get; set; }
        public string CONTENT { get; set; }
        public byte ATTACH_TYPE { get; set; }
        public int ATTACH_VALUE_1 { get; set; }
        public int ATTACH_VALUE_2 { get; set; }
        public DateTime CREATE_DATE { get; set; }
        public int EXPIRE_TIME { get; set; }
    }

    // 덱: 슬롯마다 장착한 별 카드 UID (0 = 빈 슬롯), 고른 세트 효과 두 개
    public class DECK
    {
        public byte DECK_NUM { get; set; }
        public long DECK_SLOT_1 { get; set; }
        public long DECK_SLOT_2 { get; set; }
        public long DECK_SLOT_3 { get; set; }
        public long DECK_SLOT_4 { get; set; }
        public long DECK_SLOT_5 { get; set; }
        public long DECK_SLOT_6 { get; set; }
        public long DECK_SLOT_7 { get; set; }
        public long DECK_SLOT_8 { get; set; }
        public int BUFF_ID_1 { get; set; }
        public int BUFF_ID_2 { get; set; }

        /// <summary>
        /// Whether the deck's cards still meet both chosen set effects (an unchosen one, 0, is met):
        /// with group GROUP_0 a set counts male and female cards of its card type, otherwise cards
        /// of its type in its group, of its title when it names one.
        /// </summary>
        public bool check_set_buff(List<STARCARD> owned)
        {
            var cards = new List<DECK> { this }.deck_in_starcard_get_list(DECK_NUM)
                .Select(uid => owned.Find(c => c.STARCARD_UID == uid && uid != 0))
                .Where(c => c != null)
                .Select(c => GameDB.instance.FindStarCard(c.STARCARD_ID))
                .Where(c => c != null).ToList();

            foreach (var buff_id in new[] { BUFF_ID_1, BUFF_ID_2 })
            {
                if (buff_id == 0)
                    continue;
                var set = GameDB.instance.FindSetEffect(buff_id);
                if (set == null)
                    return false;

                var typed = cards.Where(c => c.CardType == set.CardType);
                bool met = set.Group == GDE_StarGroup.GROUP_0
                    ? typed.Count(c => c.Gender == GDE_Gender.MALE) >= set.MaleCount && typed.Count(c => c.Gender == GDE_Gender.FEMALE) >= set.FemaleCount
                    : typed.Count(c => c.Group == set.Group && (string.IsNullOrEmpty(set.Title) || set.Title == c.Title)) >= set.CardCount;
                if (!met)
                    return false;
            }
            return true;
        }
    }

    // 받은 컬렉션 보상
    public class COLLECTION_REWARD
    {
        public int COLLECTION_ID { get; set; }
    }

    // 진행 중인 게임: STAGE_UID 가 0 보다 크면 재입장할 게임 서버
    public class STAGE
    {
        public long STAGE_UID { get; set; }
        public string IP { get; set; }
        public ushort PORT { get; set; }
        public int GAMEINFO_ID { get; set; }
    }

    // 인앱 결제로 받은 상품: 게임 서버에 지급을 요청할 때 보낸다
    public class item_delivery
    {
        public string receipt { get; set; }
        public long transaction_id { get; set; }
        public List<item_info> item_infos { get; set; } = new List<item_info>();
    }

    public class item_info
    {
        public long item_id { get; set; }
        public long item_sequence { get; set; }
        public int item_quantity { get; set; }
        public string store_id { get; set; }
        public long item_sent_member_no { get; set; }
    }
}
