using System;
using System.Collections.Generic;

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
        public int USE_CHARACTER_ID { get; set; }
        public DateTime LAST_LOGIN_DATE { get; set; }
    }

    // 인앱 결제로 받은 상품: 게임 서버에 지급을 요청할 때 보낸다
    public class item_delivery
    {
        public string receipt { get; set; }
        public string transaction_id { get; set; }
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
