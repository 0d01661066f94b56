using System;
using System.Collections.Generic;

namespace common.dto.web
{
    /// <summary>
    /// The account record, whose fields mirror the _ACCOUNT table columns named in the comments.
    /// </summary>
    public class ACCOUNT
    {
        // KEY
        [redis_hash_field_keyAttribute]	
        public long ACCOUNT_UID { get; set; } // _ACCOUNT.ACCOUNT_UID, FLAKEID...
		
        // CONNECTIONS
        public string NICKNAME { get; set; } // _ACCOUNT.NICKNAME
        public string DEVICE_ID { get; set; } // _ACCOUNT.DEVICE_ID
        /// <summary>
        /// Stored as short here while the column is noted as VARCHAR(3).
        /// </summary>
        public short MCC { get; set; } // _ACCOUNT.MCC, VARCHAR(3)
		
        // 사용자 등급
        public global::GDE_UserGrade USER_GRADE_ID { get; set; } // _ACCOUNT.USER_GRADE_ID, (_TIER.GRADE_ID)
        public global::GDE_UserGrade BEST_USER_GRADE_ID { get; set; } // _ACCOUNT.BEST_USER_GRADE_ID, (_TIER.GRADE_ID)
		
        // 계정 레벨, 경험치, 게임초보 체크, 관리자 여부
        public byte LEV { get; set; } // _ACCOUNT.LEV
        public int EXP { get; set; } // _ACCOUNT.EXP
        /// <summary>
        /// Byte flag: 0 means the tutorial is still needed, 1 means it is finished.
        /// </summary>
        public byte ISSTARTED { get; set; } // _ACCOUNT.ISSTARTED, 0=튜토리얼필요, 1=튜토리얼끝남
        public byte ISADMIN { get; set; } // _ACCOUNT.ISADMIN, 0=일반, 1=관리자		
        public long CONNECTION_LOG_UID { get; set; } // _ACCOUNT.CONNECTION_LOG_UID
				
        public int USE_CHARACTER_ID { get; set; } // _ACCOUNT.USE_CHARACTER_ID
		
        // Social: CLUB (클럽)
        public long CLUB_UID { get; set; } // _ACCOUNT.CLUB_UID
        public string CLUB_NAME { get; set; } // _ACCOUNT.CLUB_NAME

        // 친구
        public byte FRIEND_COUNT { get; set; } // _ACCOUNT.FRIEND_COUNT
        public byte FRIEND_DELETE_COUNT { get; set; } // _ACCOUNT.FRIEND_DELETE_COUNT
        public byte FRIEND_REQUEST_COUNT { get; set; } // _ACCOUNT.FRIEND_REQUEST_COUNT
        public byte FRIEND_RESPONSE_COUNT { get; set; } // _ACCOUNT.FRIEND_RESPONSE_COUNT
        public DateTime LAST_FRIEND_DELETE_DATE { get; set; } // _ACCOUNT.LAST_FRIEND_DELETE_DATE
        public DateTime LAST_FRIEND_REQUEST_DATE { get; set; } // _ACCOUNT.LAST_FRIEND_REQUEST_DATE

        // 재화
        public int FREE_DIA { get; set; } // _ACCOUNT.FREE_DIA
        public int CASH_DIA { get; set; } // _ACCOUNT.CASH_DIA
        public long GOLD { get; set; } // _ACCOUNT.GOLD
        public long POLY { get; set; } // _ACCOUNT.POLY

        // 가챠마일리지
        public int GACHA_MILEAGE { get; set; } // _ACCOUNT.GACHA_MILEAGE

        // 별의가루
        public int STAR_DUST { get; set; } // _ACCOUNT.STAR_DUST
        public int WEEKLY_USE_STAR_DUST { get; set; } // _ACCOUNT.WEEKLY_USE_STAR_DUST
        public DateTime LAST_USE_STAR_DUST_DATE { get; set; } // _ACCOUNT.LAST_USE_STAR_DUST_DATE

        // 스테이지
        public long STAGE_UID { get; set; } // _ACCOUNT.STAGE_UID

        // WIN/LOSE
        public int WINNING_STREAK { get; set; } // _ACCOUNT.WINNING_STREAK
        public int LOSING_STREAK { get; set; } // _ACCOUNT.LOSING_STREAK
        public int ACCUM_WIN_COUNT { get; set; } // _ACCOUNT.ACCUM_WIN_COUNT
        public int ACCUM_LOSE_COUNT { get; set; } // _ACCOUNT.ACCUM_LOSE_COUNT        
        public int DAILY_WIN_COUNT { get; set; } // _ACCOUNT.DAILY_WIN_COUNT

        // 상자
        public byte PREMIUM_BOX_REWARDED { get; set; } // _ACCOUNT.PREMIUM_BOX_REWARDED, 0=X, 1=받음        
        public DateTime LAST_OPEN_FREE_BOX_DATE { get; set; } // _ACCOUNT.LAST_OPEN_FREE_BOX_DATE
        public DateTime LAST_OPEN_PREMIUM_BOX_DATE { get; set; } // _ACCOUNT.LAST_OPEN_PREMIUM_BOX_DATE

        // 보너스 상자
        public int BONUS_BOX_REWARD_COUNT { get; set; } // _ACCOUNT.BONUS_BOX_REWARD_COUNT, KILL_DATETIME에 0으로 셋업안함
        public DateTime LAST_OPEN_BONUS_BOX_DATE { get; set; } // _ACCOUNT.LAST_OPEN_BONUS_BOX_DATE

        // 랭크
        public int CURR_RANK { get; set; } // _ACCOUNT.CURR_RANK
        public int PREV_RANK { get; set; } // _ACCOUNT.PREV_RANK
        public int BEST_RANK { get; set; } // _ACCOUNT.BEST_RANK
        public int SEASON { get; set; } // _ACCOUNT.SEASON

        // 랭커 보상 지급 여부 체크
        public byte RANK_REWARD_FLAG { get; set; } // _ACCOUNT.RANK_REWARD_FLAG
        
        // 로그인 날짜
        public DateTime LAST_LOGIN_DATE { get; set; } // _ACCOUNT.LAST_LOGIN_DATE

        // 데일리 다이아 수령 횟수
        public int DAILY_DIA_REMAIN_COUNT { get; set; }

        // IDP 연동 보상 수령 정보
        public byte IDP_MAPPING_REWARDED { get; set; } // _ACCOUNT.IPD_MAPPING_REWORDED

        // 앱스토어 리뷰 작성
        public byte WRITE_REVIEW { get; set; } // _ACCOUNT.WRITE_REVIEW
    }

    /// <summary>
    /// Minimal account data for AI opponents.
    /// </summary>
    public class AI_ACCOUNT
    {
        public long ACCOUNT_UID { get; set; }

        public GDE_UserGrade USER_GRADE_ID { get; set; }
        public int BATTLE_POINT { get; set; }
    }



    // 계정 세팅(착용)
    // 해당 계정이 장착중인 항목
    public class ACCOUNT_SET_CHARACTER
    {
        public int CHARACTER_ID { get; set; } 
        public byte LEV { get; set; } 
    }
    public class ACCOUNT_SET_DICE
    {
        public int DICE_ID { get; set; }        
        public byte LEV { get; set; }
    }
    public class ACCOUNT_SET_STARCARD
    {
        public int STARCARD_ID { get; set; }        
        public byte STARCARD_GRADE { get; set; }
        public int STACK_COUNT { get; set; }
    }
    /// <summary>
    /// The characters, dice and star cards the account has equipped. The lists are not initialised
    /// here.
    /// </summary>
    public class ACCOUNT_SET
    {
        public List<ACCOUNT_SET_CHARACTER> CHARACTER_LIST { get; set; }
        public List<ACCOUNT_SET_DICE> DICE_LIST { get; set; }
        public List<ACCOUNT_SET_STARCARD> STARCARD_LIST { get; set; }
    }





    // 계정의 출석체크 정보
    public class ACCOUNT_ATTENDANCE
    {
        /// <summary>
        /// Byte flag: 0 means not checked in, 1 means checked in.
        /// </summary>
        public byte ATTENDANCE_COUNT { get; set; } // X: 0, O: 1
        public byte REWARD_FLAG { get; set; } // 다음번에 주는 보상이 연속/누적 출첵보상이면 1, 아니면 0
    }

    // 상점 정보
    public class ACCOUNT_SHOP
    {
        [redis_hash_field_keyAttribute]
        public long ACCOUNT_UID { get; set; } // 계정UID

        // 별 카드 슬롯에 별 카드 UID
        public int STARCARD_SLOT_1 { get; set; }
        public int STARCARD_SLOT_2 { get; set; }
        public int STARCARD_SLOT_3 { get; set; }

        public DateTime LAST_STARCARD_UPDATE_DATE { get; set; }
    }

    // 데일리 다이아 쪽지 정보
    public class DAILY_DIA_INFO
    {
        public string subject { get; set; }
        public string content { get; set; }
        public byte attach_type { get; set; }
        public int attach_value_1 { get; set; }
    }

    // 계정 별 가지고 있는 가챠 목록
    public class ACCOUNT_GACHA_LIST
    {
        public GDE_ShopGachaType gacha_type { get; set; } // 가챠 타입
        public int gacha_count { get; set; } // 가챠 가능 타수
    }

    // 상품 구입 정보
    public class ACCOUNT_BUY_PRODUCT
    {
        [redis_hash_field_keyAttribute]
        public int PRODUCT_ID { get; set; }

        public int BUY_COUNT { get; set; } // 구입 횟수
        /// <summary>
        /// Reset items use this date as their reference date when they are reinitialised.
        /// </summary>
        public DateTime FIRST_BUY_DATE { get; set; } //최초 구입일(리셋되는 판매 아이템은 초기화하면서 현재 날짜를 기준 날짜로 사용하기 위하여)
    }





    // 사무실 세팅 정보
    // 사무실에서도 사용중인 정보만 알 수 있도록 업데이트
    public class OFFICE
    {
        public int OFFICE_ID { get; set; }
        /// <summary>
        /// Byte flag: 0 means not in use, 1 means in use.
        /// </summary>
        public byte ISUSE_OFFICE { get; set; } // X: 0, O: 1

        // 건물 슬롯에 별 카드 UID
        public int OFFICE_SLOT_1 { get; set; }
        public int OFFICE_SLOT_2 { get; set; }
        public int OFFICE_SLOT_3 { get; set; }
        public int OFFICE_SLOT_4 { get; set; }
        public int OFFICE_SLOT_5 { get; set; }

        public List<int> get_office_slot_list()
        {
            return new List<int> { OFFICE_SLOT_1, OFFICE_SLOT_2, OFFICE_SLOT_3, OFFICE_SLOT_4, OFFICE_SLOT_5 };
        }
    }





    public class ACCOUNT_TUTORIAL
    {
        [redis_hash_field_keyAttribute]
        public long ACCOUNT_UID { get; set; }

        /// <summary>
        /// Chapters are joined by '|', as in "0|1|5".
        /// </summary>
        public string CHAPTER { get; set; } // Enum 으로 챕터를 죽 나열함: "0|1|5"
        /// <summary>
        /// Uses the same '|' positions as CHAPTER, one reward flag per chapter.
        /// </summary>
        public string CHAPTER_REWARDED { get; set; } // 챕터 보상 수령 여부, 챕터의 위치와 같은 "0|1|5"
    }
}
