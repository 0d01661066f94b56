/*
 * Declares the parameter and result holders that game logic fills in, such as move-path events,
 * concert hall hosting, payment choice, block buffs, money transfers and warnings, plus a set of
 * fixed limits and GameFormula, the static price and rate calculations. Each money formula
 * multiplies a base price by a chain of factors, rounds every factor to three decimals with
 * AdjustRate, and turns the float product into a whole amount with FloatMoneyToInt. Bonus points
 * become rates in one of two ways: PointToRate is linear per point and clamped to 0..1, while
 * PointToRate_Reduction is p/(p+k) and flattens out toward 1. Dice error bands and probability
 * arrays are held as public static tables.
 */
using System.Collections.Generic;
using common.net.msg;

namespace common.logic.game
{
    //////////////////////////////////////////////////////////////////////////
    /****** 이 문서에 정의되는 파라미터는 중첩될수있는 구조체입니다. ******

    KeyBoard >> Actor >> Command >> Action >> Situation >> Event

    Actor = PlayerType 중의 하나 예> 턴플레이어, 대기자
    Command =  Actor가 무엇을 선택했는가 예> 스타카드, 주사위, 미니게임
    Action = Command에 따른 행동 예> 주사위 굴림, 미니게임 사용
    Situation = 행동에 따른 결과 예> 게스트 탈출, 부도발생
    Event =  기타 현재 들어오는 모든 요소.
    
    *******************************************************************/
    //////////////////////////////////////////////////////////////////////////

    // 이동경로이벤트용 추가파라미터
    public class MovePassEvent
    {
        /// <summary>
        /// Board block on the move path where the event fires; 0 until the constructor sets it.
        /// </summary>
        public int BlockID = 0;
        public MovePassEventType EvtType;
        public List<long> ExtraParams = null;

        /// <summary>
        /// Keeps the caller's list reference itself, so later changes to that list show through
        /// ExtraParams; when the argument is omitted ExtraParams stays null rather than an empty
        /// list.
        /// </summary>
        public MovePassEvent(int blockID, MovePassEventType eventType, List<long> extraParams = null)
        {
            BlockID = blockID;
            EvtType = eventType;
            ExtraParams = extraParams;
        }
    }

    // 공연장 생성 파라미터
    public class ConcertHallHostParam
    {
        public long StarCardInstID;
        /// <summary>
        /// Highest concert hall grade the host may build, paired with the two reason fields below
        /// that say why building is refused.
        /// </summary>
        public global::GDE_ConcertHallGrade CanBuildGrade;
        public WhyCantBuild Concert_Reason;
        public WhyCantBuild SMNation_Resaon;

    }

    // 지불방식 선택
    public class SelectPaymentMethodParam
    {
        /// <summary>
        /// Amount owed, compared against CurrentMoney by whoever builds this; both start at 0.
        /// </summary>
        public long Payment = 0;
        public long CurrentMoney = 0;
        public WhyCanNotLoanMoney CanLoanMoney;
        public bool CanSellBlocks;

        /// <summary>
        /// Both lists start empty rather than null, so readers can iterate them without a null
        /// check unless a sender replaces them.
        /// </summary>
        public List<CanDisposalBlockInfo> CanDisposalBlocks = new List<CanDisposalBlockInfo>();
        public List<int> AutoSelectedBlocks = new List<int>();
    }

    public class CanDisposalBlockInfo
    {
        public int BlockID = 0;
        /// <summary>
        /// Price offered for giving up this block, in the same whole-money units the GameFormula
        /// disposal formulas return.
        /// </summary>
        public long SellPrice = 0;
    }

    public class ApplyBlockBuffInfo
    {
        /// <summary>
        /// One buff placed on one block, with who cast it, its id and grade, a free parameter, the
        /// turns left and the star card instance that applied it.
        /// </summary>
        public int BlockID = 0;
        public long CasterID = 0;
        public int BuffID = 0;
        public int BuffGrade = 0;
        public int Parameter = 0;
        public int RemainTurn = 0;
        public long StarCardUID = 0;
    }

    public class TakeGiveMoneyInfo
    {
        public long Who = 0;
        public long Amount = 0; //주고받는 양.
        public long Money = 0; //주고받는 총액

        public long TotalMoney = 0; //사건이 끝난후 총변경된 값

        //이펙트에서 사용
        public TakeGiveMoneyInfo() { }
        /// <summary>
        /// The parameter names match the field names, so each assignment needs this. to reach the
        /// field; without it the parameters would only be assigned to themselves.
        /// </summary>
        public TakeGiveMoneyInfo(long Who, long Amount, long Money, long TotalMoney)
        {
            this.Who = Who;
            this.Amount = Amount;
            this.Money = Money;
            this.TotalMoney = TotalMoney;
        }
    }

    /// <summary>
    /// Pairs a block-side buff with a player-side buff; BlockID and PlayerID have no initializer
    /// and so also start at 0.
    /// </summary>
    public class AdmissionZeroExtraInfo
    {
        public int BlockID;
        public int BlockBuffID = 0;
        public int BlockBuffGrade = 0;


        public long PlayerID;
        public int PlayerBuffID = 0;
        public int PlayerBuffGrade = 0;
    }

    public class BlockWarningInfo
    {
        /// <summary>
        /// Player the warning concerns, the kind of warning, and the block it is about.
        /// </summary>
        public long Who = 0;
        public WarningType Warning;
        public int Block = 0;
    }

    /// <summary>
    /// Game-wide fixed counts and limits kept as compile-time constants, so a change takes effect
    /// only when the code that uses them is rebuilt.
    /// </summary>
    public class Const
    {
        public const int HOLD_MAX_STARCARD_COUNT = 3;           // 스타카드를 카드를 가질수있는 최대개수
        public const int START_STARCARD_COUNT = 3;              // 스타카드 게임 세팅시 지급되는 스타카드 개수 
        public const int GIVE_STARCARC_COUNT = 1;               // 스타카드 보급받을때 지급되는 스타카드 개수

        public const int MAX_CONTINUOUS_DICE_DOUBLE_COUNT = 3;  // 연속 더블 제한횟수

        public const int RESORT_DOUBLE_ADMISSION_VISIT_COUNT = 3;       // 리조트에서 X번 머물면, X+1번 이상 요금2배

        public const int MAX_AWARD_COUNT = 2;                   // 시상식 최대횟수

        public const int AWARD_HOLD_CONCERTHALL_RATE_ADMISSION_INCREASE = 2;    // 수상한 플레이어가 보유한 C+ 공연장에서 입장료 증가 배수
        public const int CAN_BUILD_SM_NATION_WORLD_TOUR_COUNT = 2;          // 건설에 필요한 월드투어 개수

        /// <summary>
        /// Counts used by the win rules, one for domes and one for monopolies; they carry no
        /// comment of their own.
        /// </summary>
        public const int WIN_RULE_DOME_CONUT = 6;
        public const int WIN_RULE_MONOPOLY_CONUT = 3;
        public const int FESTIVAL_BLOCK_COUNT = 3;                 // 축제가 있는 블럭은 3개.

        public const int INFINITE_BUFF_TURN = 1000;                 //무한을 뜻하는 버프 턴수

        public const int LOBBY_LAYOUT_CHARACTER_COUNT = 5;          // 로비에 보여줘야하는(선택해야하는) 캐릭터 숫자

        public const int EVOLVE_MAX_BLACKCARD_COUNT = 5;            // 블랙카드 진화제작에 최대 5개의 블랙카드가 사용될수있다.

        public const int USE_DECK_COUNT = 8;
        public const int ITEM_SLOT_COUNT = 4;
        public const int USE_DECK_PAGE = 1;

        public const int STARCARD_OPTION_COUNT =             5;                 //스타카드 옵션 종류의 개수
        public const int CHARACTER_OPTION_COUNT = 6;                            //캐릭터 옵션 종류의 개수
        /// <summary>
        /// Derived as 5 - 1 = 4, so changing STARCARD_OPTION_COUNT also changes the dice option
        /// count.
        /// </summary>
        public const int DICE_OPTION_COUNT = STARCARD_OPTION_COUNT - 1;         //주사위는 옵션개수가 스타카드보다 하나 적음(스타카드 타입의 옵션은 사용하지 않음)

        public const long SYSTEM_GHOSTCITY_OWNER_ID = 1;    // just flag of ghostcity
        public const int START_GHOST_CITY_COUNT = 2;        // 고스트 시티 건설에 필요한 스타카드 개수
    }

    public class GameFormula
    {
        #region const
        /// <summary>
        /// Stored as float; the option-value calculators below use the literal divisors 39 and 19
        /// rather than these constants, so changing these does not change those curves.
        /// </summary>
        public const float CHARACTER_MAX_LV = 40f;
        public const float DICE_MAX_LV = 20f;

        /// <summary>
        /// Ascending thresholds that end at 1.0; the Double list has 11 entries and the Single list
        /// 6.
        /// </summary>
        public static readonly float[] GaugeValueRange_Double = { 0.05f, 0.15f, 0.25f, 0.35f, 0.45f, 0.55f, 0.65f, 0.75f, 0.85f, 0.95f, 1.0f };
        public static readonly float[] GaugeValueRange_Single = { 0.1364f, 0.3182f, 0.5f, 0.6819f, 0.8636f, 1.0f };


        /// <summary>
        /// Six entries, symmetric around the middle with 1 at both ends; the _1 and _2 rows keep
        /// both ends at 1 and roughly halve each inner value of the row before.
        /// </summary>
        public static readonly float[] CheckDoubleProb = { 1 / 1f, 0.66f, 0.4f, 0.4f, 0.66f, 1 / 1f };
        public static readonly float[] CheckDoubleProb_1 = { 1 / 1f, 0.33f, 0.2f, 0.2f, 0.33f, 1 / 1f };
        public static readonly float[] CheckDoubleProb_2 = { 1 / 1f, 0.16f, 0.1f, 0.1f, 0.16f, 1 / 1f };

        /// <summary>
        /// Used as the constant k in PointToRate_Reduction, so a guest with 480 points gets a
        /// discount of 480/(480+480) = 0.5, and more points move it toward 1 without reaching it.
        /// </summary>
        public const float RATE_PAY_ADMISSION_DISCOUNT = 480f;
        /// <summary>
        /// Reduction constant for the takeover discount: 240 points give 240/(240+240) = 0.5, so
        /// the takeover factor becomes 0.5.
        /// </summary>
        public const float RATE_TAKEOVER_DISCOUNT = 240f;

        /// <summary>
        /// These three private rates are fixed multipliers inside the formulas of this class:
        /// disposal pays 0.8 of the base, takeover costs 1.5 of it, and admission starts at 0.9 of
        /// it.
        /// </summary>
        private const float RATE_DISPOSAL = 0.8f;
        private const float RATE_TAKEOVER = 1.5f;
        private const float RATE_ADMISSION = 0.9f;
        /// <summary>
        /// Per-point percentage for PointToRate: 100 points give 100 * 0.5 * 0.01 = 0.5, and the
        /// result is clamped at 1 from 200 points upward.
        /// </summary>
        public const float RATE_MINIGAME_REWARDRATE = 0.5f;
        public const float RATE_RESORT_EXTRA_CHARGE = 0.5f;

        /// <summary>
        /// Per-point percentages for PointToRate: 100 points turn into a rate of 0.25 for dice
        /// control and for start-money bonus alike.
        /// </summary>
        public const float RATE_DICE_CONTROL = 0.25f;
        public const float RATE_BONUSGOLD = 0.25f;

        /// <summary>
        /// Reduction constant for the host building discount: 230 points give 0.5, so the star card
        /// factor in CalMoney_CH_HostPrice becomes 0.5.
        /// </summary>
        public const float RATE_HOST_DISCOUNT = 230f;
        /// <summary>
        /// Per-point percentages: 100 disposal points add 0.2 to the disposal rate, 100 admission
        /// points add 0.087, and 100 monopoly points add 0.2 to the monopoly multiplier.
        /// </summary>
        public const float RATE_DISPOSAL_EXTRA_CHARGE = 0.2f;
        public const float RATE_CHARGE_ADMISSION_INCREASE = 0.87f;
        public const float RATE_MONOPOLY_INCREASE = 0.2f;

        /// <summary>
        /// Halves every TAX_RATE entry before it is used as a percent in CalMoney_Tax.
        /// </summary>
        private const float RATE_TAXCONST = 0.5f;
        /// <summary>
        /// Reduction constant in CalMoney_Tax: 345 points take 0.5 off the taxed building count.
        /// </summary>
        public const float RATE_TAX_DISCOUNT = 345f;
        public const float RATE_BONUSREWARD = 0.5f;
        /// <summary>
        /// Per-point percentage for CalRate_TaxFree: 40 points give 0.5, and 80 or more points give
        /// the full rate of 1.
        /// </summary>
        public const float RATE_TAX_FREERATE = 1.25f;

        public const float RATE_PAY_ADMISSION_DISCOUNT_TRIGGER = 0.1f;

        public static readonly float DiceForceControl_12_OR_2 = 0.3f;       // 강제 선택 비율

        public static readonly float[] CH_GRADE_ADMISSION_RATE = { 1.0f, 1.5f, 2.0f };                         // MCQ 융합 입장료 개선판에 따라 등급에 따라 입장료 배율이 다르다.

        public const float FESTIVAL_BLOCK_ADMISSION_INC_RATE     = 1.0f;            // 축제가 열려있는 블록의 입장료 배율
        public const float GLOBAL_TY_BLOCK_ADMISSION_INC_RATE    = 1.0f;            // 글로벌 방송중인 블록의 입장료 배율

        #endregion



        /// <summary>
        /// One probability band [prob_range_start, prob_range_end) with the smallest and largest
        /// offset allowed inside it; in every table here ValueOffset_L is at most 0 and
        /// ValueOffset_R at least 0.
        /// </summary>
        public class DiceErrorRange
        {
            public float prob_range_start;
            public float prob_range_end;

            public int ValueOffset_L;        // 값을 줄이기만 함 ; 왼쪽으로 이동한다.
            public int ValueOffset_R;        // 값을 늘리기만 함 ; 오른쪽으로 이동한다.

            public DiceErrorRange(float prob_range_start, float prob_range_end, int ValueOffset_L, int ValueOffset_R )
            {
                this.prob_range_start = prob_range_start;
                this.prob_range_end = prob_range_end;
                this.ValueOffset_L = ValueOffset_L;
                this.ValueOffset_R = ValueOffset_R;
            }
        }

        #region Dice Error Rate Table
        /// <summary>
        /// Indexed as [level][band] for levels 0 to 10; each level has three contiguous bands, 0 to
        /// 0.1, 0.1 to 0.3 and 0.3 to 1. Across the levels the widest band's window keeps a width
        /// of 6 and moves from 0..+6 at level 0 to -6..0 at level 10.
        /// </summary>
        public static DiceErrorRange[][] ErrorRange_NoDiceControl =
        {
            new DiceErrorRange[]             // 0 Level
            {
                 new DiceErrorRange(0f, 0.1f, -4, 6),
                 new DiceErrorRange(0.1f, 0.3f, -2, 6),
                 new DiceErrorRange(0.30f, 1f, 0, 6)
            },
            new DiceErrorRange[]             // 1 Level
            {
                 new DiceErrorRange(0f, 0.1f, -4, 6),
                 new DiceErrorRange(0.1f, 0.3f, -2, 6),
                 new DiceErrorRange(0.3f, 1f, -1, 5)
            },
            new DiceErrorRange[]             // 2 Level
            {
                 new DiceErrorRange(0f, 0.1f, -4, 6),
                 new DiceErrorRange(0.1f, 0.3f, -2, 6),
                 new DiceErrorRange(0.3f, 1f, -2, 4)
            },
            new DiceErrorRange[]             // 3 Level
            {
                 new DiceErrorRange(0f, 0.1f, -4, 6),
                 new DiceErrorRange(0.1f, 0.3f, -3, 5),
                 new DiceErrorRange(0.3f, 1f, -3, 3)
            },
            new DiceErrorRange[]             // 4 Level
            {
                 new DiceErrorRange(0f, 0.1f, -4, 6),
                 new DiceErrorRange(0.1f, 0.3f, -4, 4),
                 new DiceErrorRange(0.3f, 1f, -3, 3)
            },
            new DiceErrorRange[]             // 5 Level
            {
                 new DiceErrorRange(0f, 0.1f, -5, 5),
                 new DiceErrorRange(0.1f, 0.3f, -4, 4),
                 new DiceErrorRange(0.3f, 1f, -3, 3)
            },
            new DiceErrorRange[]             // 6 Level
            {
                 new DiceErrorRange(0f, 0.1f, -6, 4),
                 new DiceErrorRange(0.1f, 0.3f, -4, 4),
                 new DiceErrorRange(0.3f, 1f, -3, 3)
            },
            new DiceErrorRange[]             // 7 Level
            {
                 new DiceErrorRange(0f, 0.1f, -6, 4),
                 new DiceErrorRange(0.1f, 0.3f, -5, 3),
                 new DiceErrorRange(0.3f, 1f, -3, 3)
            },
            new DiceErrorRange[]             // 8 Level
            {
                 new DiceErrorRange(0f, 0.1f, -6, 4),
                 new DiceErrorRange(0.1f, 0.3f, -6, 2),
                 new DiceErrorRange(0.30f, 1f, -4, 2)
            },
            new DiceErrorRange[]             // 9 Level
            {
                 new DiceErrorRange(0f, 0.1f, -6, 4),
                 new DiceErrorRange(0.1f, 0.3f, -6, 2),
                 new DiceErrorRange(0.3f, 1f, -5, 1)
            },
            new DiceErrorRange[]             // 10 Level
            {
                 new DiceErrorRange(0f, 0.1f, -6, 4),
                 new DiceErrorRange(0.1f, 0.3f, -6, 2),
                 new DiceErrorRange(0.3f, 1f, -6, 0)
            }
        };
        /// <summary>
        /// Twelve levels, 0 to 11, one more than ErrorRange_NoDiceControl, so a level index valid
        /// here can run past the end of that table. Bands are 0 to 0.5, 0.5 to 0.9 and 0.9 to 1,
        /// and the first band always has offsets 0 and 0.
        /// </summary>
        public static DiceErrorRange[][] ErrorRange_DiceControl =
        {
                new DiceErrorRange[]             // 0 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, 0, 2),
                     new DiceErrorRange(0.9f, 1f, 0, 4)
                },
                new DiceErrorRange[]             // 1 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -1, 3)
                },
                new DiceErrorRange[]             // 2 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 3 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 4 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 5 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 6 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 7 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 8 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 9 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -2, 2)
                },
                new DiceErrorRange[]             // 10 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -1, 1),
                     new DiceErrorRange(0.9f, 1f, -3, 1)
                },
                new DiceErrorRange[]             // 11 Level
                {
                     new DiceErrorRange(0f, 0.5f, 0, 0),
                     new DiceErrorRange(0.5f, 0.9f, -2, 0),
                     new DiceErrorRange(0.9f, 1f, -4, 0)
                }
        };
        /// <summary>
        /// Single-level band list equal in value to level 0 of ErrorRange_NoDiceControl;
        /// ErrorRange_NoDiceControl_3 below holds the same values, since 0.30f and 0.3f are the
        /// same float.
        /// </summary>
        public static DiceErrorRange[] ErrorRange_NoDiceControl_2 =
        {
                    new DiceErrorRange(0f, 0.1f, -4, 6),
                    new DiceErrorRange(0.1f, 0.3f, -2, 6),
                    new DiceErrorRange(0.30f, 1f, 0, 6)
        };
        public static DiceErrorRange[] ErrorRange_NoDiceControl_3 =
        {
                    new DiceErrorRange(0f, 0.1f, -4, 6),
                    new DiceErrorRange(0.1f, 0.3f, -2, 6),
                    new DiceErrorRange(0.3f, 1f, 0, 6)
        };
        #endregion

        #region 각종 의존성 테이블
        // 인덱스 : 리조트 보유수
        static readonly float[] TAX_RATE = {    16.5f, 15f, 15f, 15f, 13.5f, 13.5f, 13.5f, 12f, 12f, 12f,
                                                10.5f, 10.5f, 10.5f, 9f, 9f, 9f, 7.5f, 7.5f, 7.5f, 6f,
                                                6f, 6f, 4.5f, 4.5f, 4.5f, 3f, 3f, 3f, 1.5f, 1.5f};
        #endregion

        #region 각종 공식

        /// <summary>
        /// Each discount becomes a factor of 1 minus a rate, and the factors multiply. Example:
        /// base 1000, 230 star card points (reduction 0.5), 10 item points (0.9) and 0 set points
        /// give 1000 * 0.5 * 0.9 * 1 = 450. Item and set points are plain percents with no clamp,
        /// so 100 points make their factor 0 and more make it negative.
        /// </summary>
        public static long CalMoney_CH_HostPrice(long base_construct_price, int host_starcard_discount_point, int host_item_discount_point, int host_set_effect_dicount_point)
        {
            // 공연장 건설비 = 기본건설비*(1-할인율[포인트])*(1-아이템할인율)*(1-세트효과 할인율)
            float calmoney =
                base_construct_price *
                AdjustRate(1.0f - PointToRate_Reduction(host_starcard_discount_point, RATE_HOST_DISCOUNT)) *
                AdjustRate(1.0f - (host_item_discount_point * 0.01f)) *
                AdjustRate(1.0f - (host_set_effect_dicount_point * 0.01f));

            // The float product is rounded to the nearest whole amount only once, at the very end.
            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Base times 1.5 times the discount and increase factors. The block buff value is a
        /// fraction added to 1, while item and set values are whole percents. Example: base 1000
        /// with 240 discount points (0.5) and nothing else gives 1000 * 1.5 * 0.5 = 750.
        /// </summary>
        public static long CalMoney_CH_TakeOverPrice(long base_construct_price, int taker_option_takeover_discount_point, float int_block_buff_takeover_rate, int taker_item_takeover_discount_point, int taker_set_effect_takeover_discount_point, int host_set_effect_takerover_increase_point)
        {
            // 공연장 인수가 = 기본건설비*공연장 인수비율*(1-인수불리 반감 포인트)*블럭 버프(인수비율 증가버프)*(1-유저 아이템 증가%)*(1-유저 세트 효과)*(1-공연장 주인 세트 효과)
            float calmoney =
                base_construct_price *
                AdjustRate(RATE_TAKEOVER) *
                AdjustRate(1.0f - PointToRate_Reduction(taker_option_takeover_discount_point, RATE_TAKEOVER_DISCOUNT)) *
                AdjustRate(1.0f + int_block_buff_takeover_rate) *
                AdjustRate(1.0f - (taker_item_takeover_discount_point * 0.01f)) *
                AdjustRate(1.0f - (taker_set_effect_takeover_discount_point * 0.01f)) *
                AdjustRate(1.0f + (host_set_effect_takerover_increase_point * 0.01f));

            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// The five premiums are added to 1 and the sum is multiplied by the chain of point, buff,
        /// item and set factors, all on top of 0.9 of the base. Each award counts as a full 1.0
        /// premium. Example: base 1000 with nothing set gives 900; with is_monopoly and a block
        /// monopoly rate of 0.2 it gives 1000 * 0.9 * 1.2 = 1080.
        /// </summary>
        public static long CalMoney_CH_AdmissionPrice(long base_construct_price, int award_count, bool is_monopoly, float block_monopoly_rate, float festival_rate, float global_tv_rate, int startcard_point_charge_admission_inc, int startcard_point_monopoly_inc
                                                    , float block_buf_inc_rate, float block_buf_dec_rate, int geust_point_pay_admission_discount_point, float geust_buff_inc_rate, float geust_buff_dec_rate
                                                    , int geust_item_admission_discount_point, int host_set_effect_admission_increase_point, int host_set_effect_monopoly_increase_point, int host_set_effect_global_tv_bonus_point, int host_set_effect_award_bonus_point, int geust_set_effect_admission_discount_point)
        {
            // 시상식 프리미엄치
            //  독점 프리미엄치 = (건물 독점 프리미엄치(20%)*스타카드 강화 배율(포인트) + 건물 독점치(20%) )*유저세트효과
            // 입장료 = 건물별 기본입장료*((((시상식 프리미엄치(20%씩)) + 독점 프리미엄치 + (축제 프리미엄치(등급별 배율) + (글로벌 방송 프리미엄치(100%씩)*유저세트효과))*((스타카드) 입장료 상승비율*블럭버프(입장료 증가 버프)*(1-블럭버프(입장료 감소 버프))*(1-게스트(스타카드) 탈출비용할인)*(유저 아이템)*(공연장 주인세트 효과 입장료증가%)*(게스트 세트 효과 입장료 중감%)

            float monopoly_rate = 0f;                              // 독점 프리미엄치 0
            // Without monopoly the premium stays 0, so the monopoly points and host set bonus have
            // no effect.
            if (is_monopoly)
            {
                // Example: a block rate of 0.2 with 100 star card points (0.2) and no set bonus
                // gives 0.2 * 1.2 * 1 = 0.24.
                monopoly_rate = AdjustRate(block_monopoly_rate * (1.0f + PointToRate(startcard_point_monopoly_inc, RATE_MONOPOLY_INCREASE)) * (1.0f + (host_set_effect_monopoly_increase_point * 0.01f)));                // 독점 프리미엄치 1
            }
            float festival_rate_calval = AdjustRate(festival_rate);                                                                     // 축제 프리미엄치
            float global_broad_calval = AdjustRate(global_tv_rate * (1.0f + (host_set_effect_global_tv_bonus_point * 0.01f)));           // 글로벌 방송 프리미엄치
            float award_rate_calval = AdjustRate(award_count * (1.0f + (host_set_effect_award_bonus_point * 0.01f)));                   // 시상식 프리미엄치

            // With RATE_CHARGE_ADMISSION_INCREASE at 0.87, 100 points give a factor of 1 + 0.087 =
            // 1.087.
            float admission_inc_calval = AdjustRate(1.0f + PointToRate(startcard_point_charge_admission_inc, RATE_CHARGE_ADMISSION_INCREASE));               // 입장료 증가 비율
            // Guest discount through p/(p+480): 480 points halve the admission and 0 points leave
            // the factor at 1.
            float pay_admission_discount_calval = AdjustRate(1.0f - PointToRate_Reduction(geust_point_pay_admission_discount_point, RATE_PAY_ADMISSION_DISCOUNT));    // 게스트시 탈출비용 할인율

            // Buff values are fractions: an increase of 0.3 gives 1.3, and a decrease of 1 brings
            // the whole admission to 0.
            float buf_calval1 = AdjustRate(1.0f + block_buf_inc_rate);                      // 블럭 버프값 증가
            float buf_calval2 = AdjustRate(1.0f - block_buf_dec_rate);                      // 블럭 버프값 감소
            float buf_calval3 = AdjustRate(1.0f + geust_buff_inc_rate);                     // 캐릭터 버프값 증가
            float buf_calval4 = AdjustRate(1.0f - geust_buff_dec_rate);                     // 캐릭터 버프값 감소

            float option_calval1 = AdjustRate(1.0f - (geust_item_admission_discount_point * 0.01f));            // 아이템 입장료 할인 비율
            float option_calval2 = AdjustRate(1.0f + (host_set_effect_admission_increase_point * 0.01f));       // 세트 효과 입장료 증감 비율
            float option_calval3 = AdjustRate(1.0f - (geust_set_effect_admission_discount_point * 0.01f));      // 게스트 세트 효과 입장료 증감 비율

            // Premiums add, and every other factor multiplies; RATE_ADMISSION is rounded here like
            // the other factors, although 0.9 already has three decimals.
            float fCalValue =
                base_construct_price *
                AdjustRate(RATE_ADMISSION) *
                (1f + monopoly_rate + festival_rate_calval + global_broad_calval + award_rate_calval) *
                admission_inc_calval *
                pay_admission_discount_calval *
                buf_calval1 * buf_calval2 * buf_calval3 * buf_calval4 *
                option_calval1 * option_calval2 * option_calval3;

            return FloatMoneyToInt(fCalValue);
        }

        /// <summary>
        /// The rate is 0.8 times (1 + points * 0.2%). Example: 100 points give 0.8 * 1.2 = 0.96, so
        /// a base of 1000 pays out 960.
        /// </summary>
        public static long CalMoney_CH_DisposalPrice(long base_construct_price, int starcard_point_disposal_extra_charge)
        {
            // 폐쇄가 = 기본건설비*80%*(1+폐쇄비 추가할증 비율(포인트))

            float disposal_rate = RATE_DISPOSAL * (1.0f + PointToRate(starcard_point_disposal_extra_charge, RATE_DISPOSAL_EXTRA_CHARGE));       // 폐쇄비 배율

            // Rounding to three decimals happens only here, after the extra charge has been
            // multiplied in.
            float calmoney = base_construct_price * AdjustRate(disposal_rate);                      // 폐쇄가 

            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Returns only the premium sum times the two block buff factors, rounded to three
        /// decimals; it leaves out the base price, the 0.9 admission rate, all point, item and set
        /// factors, and the star card and host boosts to the monopoly rate. Example: monopoly rate
        /// 0.2 with festival 1.0 gives 1 + 0.2 + 1.0 = 2.2.
        /// </summary>
        public static float CalAdmissionMultiplyRate_CH(int award_count, bool is_monopoly, float block_monopoly_rate, float festival_rate, float global_tv_rate, int startcard_point_monopoly_inc
                                                        , float block_buf_inc_rate, float block_buf_dec_rate)
        {
            // 시상식 프리미엄치
            //  독점 프리미엄치 = (건물 독점 프리미엄치(20%)*스타카드 강화 배율(포인트) + 건물 독점치(20%) )*유저세트효과
            // 입장료 = 건물별 기본입장료*((((시상식 프리미엄치(20%씩)) + 독점 프리미엄치 + (축제 프리미엄치(등급별 배율) + (글로벌 방송 프리미엄치(100%씩)*유저세트효과))*((스타카드) 입장료 상승비율*블럭버프(입장료 증가 버프)*(1-블럭버프(입장료 감소 버프))*(1-게스트(스타카드) 탈출비용할인)*(유저 아이템)*(공연장 주인세트 효과 입장료증가%)*(게스트 세트 효과 입장료 중감%)

            float monopoly_rate = 0f;                              // 독점 프리미엄치 0
            if (is_monopoly)
            {
                monopoly_rate = AdjustRate(block_monopoly_rate);                // 독점 프리미엄치 1
            }
            float festival_rate_calval = AdjustRate(festival_rate);                                                                     // 축제 프리미엄치
            float global_broad_calval = AdjustRate(global_tv_rate);                                                                     // 글로벌 방송 프리미엄치
            float award_rate_calval = AdjustRate(award_count);                                                                          // 시상식 프리미엄치

            float buf_calval1 = AdjustRate(1.0f + block_buf_inc_rate);                     // 블럭 버프값 증가
            float buf_calval2 = AdjustRate(1.0f - block_buf_dec_rate);                     // 블럭 버프값 감소

            return AdjustRate((1f + monopoly_rate + festival_rate_calval + global_broad_calval + award_rate_calval) * buf_calval1 * buf_calval2);
        }
        #endregion
        //==================================================================================================================================
        #region 리조트 관련
        public static long CalMoney_VC_BuildPrice(long base_construct_price)
        {
            // 리조트 건설가 = 기본 건물가격
            return base_construct_price;
        }

        /// <summary>
        /// The owned resort count minus one is an additive premium, so each resort beyond the first
        /// adds a full base amount. Example: 4 resorts with nothing else give a multiplier of 1 + 3
        /// = 4. With 0 resorts the premium is -1, so the price is 0 unless a festival or upgrade
        /// premium applies. The three option factors then multiply the sum.
        /// </summary>
        public static long CalMoney_VC_AdmissionPrice(long base_construct_price, int host_own_resort_count, bool is_upgrade_resort, float festival_rate, int host_option_resort_extra_charge_point, int host_resort_power_up_point, int host_set_effect_resot_extra_charge_point, int host_set_effect_resot_monopoly_bonus_point)
        {
            // 리조트 입장료 = 리조트 기본가 * (1+리조트추가요금(포인트))*(1+스타카드 입장료 강화(% , 포인트))*(1+보유리조트 강화)*(1+축제 추가요금(등급))*(1+보유 리조트 개수가 무조건 리조트는 한 건물당 0.25씩 올라가고, 무조건 리조트 존에 건물이 있으면 4개를 가지고 있을 때 1.5배가 돼야 합니다.
            float monopoly_calval = AdjustRate((host_own_resort_count - 1f) * (1.0f + (host_set_effect_resot_monopoly_bonus_point * 0.01f)));
            // An upgraded resort adds a flat 1.0 to the premium sum.
            float upgrade_resort_calval = AdjustRate(is_upgrade_resort ? 1 : 0);
            float festival_rate_calval = AdjustRate(festival_rate);
            float option_calval1 = AdjustRate(1.0f + PointToRate(host_option_resort_extra_charge_point, RATE_RESORT_EXTRA_CHARGE));
            float option_calval2 = AdjustRate(1.0f + (host_resort_power_up_point * 0.01f));
            float option_calval3 = AdjustRate(1.0f + (host_set_effect_resot_extra_charge_point * 0.01f));

            float calmoney = base_construct_price * (1.0f + festival_rate_calval + monopoly_calval + upgrade_resort_calval) * option_calval1 * option_calval2 * option_calval3;

            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Flat 0.8 of the base with no point bonuses; for example 1000 gives 800.
        /// </summary>
        public static long CalMoney_VC_DisposalPrice(long base_construct_value)
        {
            // 리조트 폐쇄가 = 기본건설비*80%
            float disposal_rate = RATE_DISPOSAL;                                                // 폐쇄비 배율

            float calmoney = base_construct_value * AdjustRate(disposal_rate);                  // 리조트 폐쇄가 
            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Same premium sum as CalMoney_VC_AdmissionPrice, but the only factor applied is the
        /// resort power-up percent, and there is no set bonus on the monopoly term.
        /// </summary>
        public static float CalAdmissionMultiplyRate_VC(int owner_own_resort_count, bool is_upgrade_resort, float festival_rate, int owner_resort_power_up_point)
        {
            // 리조트 입장료 = 리조트 기본가 * (1+리조트추가요금(포인트))*(1+스타카드 입장료 강화(% , 포인트))*(1+보유리조트 강화)*(1+축제 추가요금(등급))*(1+보유 리조트 개수가 무조건 리조트는 한 건물당 0.25씩 올라가고, 무조건 리조트 존에 건물이 있으면 4개를 가지고 있을 때 1.5배가 돼야 합니다.
            float monopoly_calval = AdjustRate(owner_own_resort_count - 1f);
            float upgrade_resort_calval = AdjustRate(is_upgrade_resort ? 1 : 0);
            float festival_rate_calval = AdjustRate(festival_rate);
            float option_calval2 = AdjustRate(1.0f + (owner_resort_power_up_point * 0.01f));

            return AdjustRate((1.0f + festival_rate_calval + monopoly_calval + upgrade_resort_calval) * option_calval2);
        }
        #endregion
        //==================================================================================================================================

        #region 탈렌트스 세금 관련
        public static long CalMoney_Tax(long startmoney, int owned_concert_count, int owned_resort_count, int sum_of_all_concerthall_starcard_tax_discount_point, int remainturn)
        {
            // The tax table is indexed by remaining turns minus 1, not by resort count, and
            // clamped into its 30 entries: remainturn 1 or less uses entry 0, and 31 or more uses
            // entry 29.
            int idx_for_taxrate = remainturn - 1;
            if (idx_for_taxrate >= 29)
                idx_for_taxrate = 29;
            if (idx_for_taxrate <= 0)
                idx_for_taxrate = 0;

            // Table entries are percents, halved by RATE_TAXCONST; an entry of 15 gives 0.5 * 15 *
            // 0.01 = 0.075.
            var taxrate =   AdjustRate(RATE_TAXCONST * TAX_RATE[idx_for_taxrate] * 0.01f);

            // Tax scales with the number of buildings owned, minus a reduction of at most 1.
            // Example: start money 10000, rate 0.075, 2 concert halls plus 1 resort and 345 points
            // (0.5) give 10000 * 0.075 * 2.5 = 1875. With no buildings and some points the count
            // goes below 0, so the result is 0 or negative.
            float calmoney = startmoney * taxrate * AdjustRate(owned_concert_count + owned_resort_count - PointToRate_Reduction(sum_of_all_concerthall_starcard_tax_discount_point, RATE_TAX_DISCOUNT));

            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Linear rate clamped to 1; for example 40 points give 40 * 1.25 * 0.01 = 0.5.
        /// </summary>
        public static float CalRate_TaxFree(int point_tax_free)
        {
            return AdjustRate(PointToRate(point_tax_free, RATE_TAX_FREERATE));
        }
        #endregion
        //==================================================================================================================================
        #region 탈출금 계산
        public static long CalMoney_EscapeMoney(long base_escape_money)
        {
            // Returns the base amount itself, passed through float and rounding like the other
            // formulas.
            float calmoney = base_escape_money;
            return FloatMoneyToInt(calmoney);
        }
        #endregion
        //==================================================================================================================================

        #region 미니게임 보상 관련
        public static long CalMoney_Minigame(long default_minigame_money, int attacker_option_minigame_reward_point, int defenser_option_minigame_reward_point, float _inc_attacker_minigame_reward_playerbuf, int attacker_item_minigame_reward_point, int attacker_set_effect_minigame_reward_point)
        {
            // 미니게임 보상 = 미니게임 기본 보상*(1+미니게임 강화(포인트))*블럭 버프*스타카드 발동 효과가 미니게임 중 여자가 이기면*배율*유저 아이템*3자 세트효과
            float calmoney =
                default_minigame_money *
                AdjustRate(1 + PointToRate(attacker_option_minigame_reward_point, RATE_MINIGAME_REWARDRATE) - PointToRate(defenser_option_minigame_reward_point, RATE_MINIGAME_REWARDRATE)) *
                AdjustRate(1.0f + _inc_attacker_minigame_reward_playerbuf) *
                AdjustRate(1 + (attacker_item_minigame_reward_point * 0.01f)) *
                AdjustRate(1 + (attacker_set_effect_minigame_reward_point * 0.01f));

            // Defender points are subtracted from attacker points, each at 0.5% per point and each
            // clamped to 0..1. Example: attacker 100 and defender 40 give 1 + 0.5 - 0.2 = 1.3.
            // Buff, item and set factors then multiply.
            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Depends only on the difference between the two enum values taken mod 3: equal values
        /// return 0, R one step past L returns -1, and R two steps past L returns 1. If R - L + 3
        /// is negative, C#'s remainder is negative and indexing WinTable throws.
        /// </summary>
        public static int CalWinResult_Minigame(MiniGame_RockPaperScissor L, MiniGame_RockPaperScissor R)
        {
            // L = Left, R = Right
            int[] WinTable = { 0, -1, 1 };
            // The two -1 offsets cancel, so this is (R - L + 3) % 3. Example: L = 1 and R = 2 give
            // Diff 1, so the result is -1.
            int Diff = (((int)R - 1) - ((int)L - 1) + 3) % 3;

            // Diff = 0 : WinTable[0] = 0
            // Diff = 1 : WinTable[1] = -1, Diff = 2 : WinTable[2] = 1
            return WinTable[Diff];
        }

        #endregion
        //==================================================================================================================================

        #region Other Formulas

        public static long CalMoney_WorldTourIncentive(long default_worldtour_incentive_money, float inc_user_incentive_playerbuff_rate, int user_item_incentive_increase_point, int user_set_effect_incentive_increase_point)
        {
            //월드투어 보상 = 월드투어 기본보상*월드투어 보상 증가 버프*유저아이템*3자 세트효과
            float calmoney =
                default_worldtour_incentive_money *
                AdjustRate(1f + inc_user_incentive_playerbuff_rate) *
                AdjustRate(1 + (user_item_incentive_increase_point * 0.01f)) *
                AdjustRate(1 + (user_set_effect_incentive_increase_point * 0.01f));

            // The buff is a fraction, and item and set values are whole percents. Example: base
            // 1000, buff 0.1, 10 item points and 0 set points give 1000 * 1.1 * 1.1 = 1210.
            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Example: base 1000 with 100 points at 0.25% each gives 1000 * 1.25 = 1250 before the
        /// item and set percents.
        /// </summary>
        public static long CalMoney_BonusStartMoney(long default_startmoney, int user_option_startmoney_bonus_point, int user_item_startmoney_bonus_point, int user_set_effect_starmoney_bonus_point)
        {
            //스타트머니 = 기본 스타트 머니*(1+스타트머니 보상강화(포인트))*아이템*3자 세트효과
            float calmoney =
                default_startmoney *
                AdjustRate(1f + PointToRate(user_option_startmoney_bonus_point, RATE_BONUSGOLD)) *
                AdjustRate(1 + (user_item_startmoney_bonus_point * 0.01f)) *
                AdjustRate(1 + (user_set_effect_starmoney_bonus_point * 0.01f));

            return FloatMoneyToInt(calmoney);
        }

        /// <summary>
        /// Item and set percents first scale the point total, which is cut down to an int and then
        /// turned into a rate at 0.25% per point. Example: 200 points with 10 item points give 220
        /// points, or a rate of 0.55; from 400 combined points the rate stays at 1.
        /// </summary>
        public static float CalProb_DiceControl(int user_option_dice_control_point, int user_item_dice_control_point, int user_set_effect_dice_control_point)
        {
            //주사위 조작력(강제선택) = (스타카드 발동 효과 확률 포인트*옵션아이템 추가비율*3자 세트효과) 포인트 
            int calpoint = (int)(user_option_dice_control_point * AdjustRate(1 + (user_item_dice_control_point * 0.01f)) * AdjustRate(1 + (user_set_effect_dice_control_point * 0.01f)));

            return PointToRate(calpoint, RATE_DICE_CONTROL);
        }

        #endregion

        /// <summary>
        /// Linear mapping: points * rate per point / 100, clamped to 0..1 and rounded to three
        /// decimals; zero or negative points give 0.
        /// </summary>
        public static float PointToRate(int point_value, float rate_per_point)
        {
            return AdjustRate(Clamp01((float)(point_value * rate_per_point) * 0.01f));
        }

        /// <summary>
        /// Diminishing mapping p / (p + k): 0 points give 0, k points give 0.5, and 3k points give
        /// 0.75, so for positive k the rate never quite reaches 1.
        /// </summary>
        public static float PointToRate_Reduction(int point_value, float reduction_const)
        {
            return AdjustRate(Clamp01  ( (float)(point_value) / ( (float)point_value + reduction_const ))   );
        }

        private static float Clamp01(float val)
        {
            if (val <= 0) return 0;
            if (val >= 1) return 1;
            return val;
        }

        /// <summary>
        /// Every factor in the formulas passes through this, so each product is built from
        /// three-decimal values; 0.12345 becomes 0.123. Math.Round here rounds exact midpoints to
        /// the even digit.
        /// </summary>
        public static float AdjustRate( float r )
        {
            return (float)System.Math.Round(r, 3);
        }

        public static long FloatMoneyToInt(float Money)
        {
            // Math.Round rounds exact .5 values to the nearest even number, so 2.5 becomes 2 and
            // 3.5 becomes 4.
            return (long)System.Math.Round(Money);
        }

        /// <summary>
        /// Cuts toward zero rather than rounding; for example Truncate(1.239, 2) gives 1.23, within
        /// float precision.
        /// </summary>
        public static float Truncate(float value, int digits)
        {
            double mult = System.Math.Pow(10.0, digits);
            double result = System.Math.Truncate(mult * value) / mult;
            return (float)result;
        }


        /// <summary>
        /// Geometric growth from Base at level 1 to Max at level 40: Base * (Max/Base)^((Level -
        /// 1)/39). Example: Base 100 and Max 400 give 100 at level 1 and 400 at level 40.
        /// </summary>
        public static int Calculator_OptionValue_Character(int Base, int Max, int Level)
        {
            // Level-Min : (Base * K^Level = Max's Base Rate)
            float Ratio = (float)Max / (float)Base;
            // The divisor 39 is a literal, so the curve always reaches Max at level 40 whatever
            // CHARACTER_MAX_LV holds.
            float Param = (float)1 / 39;

            return (int)System.Math.Round(Base * (System.Math.Pow((float)System.Math.Pow(Ratio, Param), (float)(Level - 1))));
        }

        /// <summary>
        /// Linear from Base at level 1 to Max at level 20, using the literal 19 as step count.
        /// Example: Base 10 and Max 48 step by 2, so level 11 gives 30.
        /// </summary>
        public static int Calculator_OptionValue_Dice(int Base, int Max, int Level)
        {
            return (int)System.Math.Round(Base + ((Max - Base) / (float)(20 - 1)) * (Level - 1));
        }

        /// <summary>
        /// Geometric over the grade's integer value: Base when it is 1 and Max when it is 7.
        /// Example: Base 10 and Max 640 give a step of 64^(1/6) = 2, so a grade value of 3 gives 10
        /// * 4 = 40.
        /// </summary>
        public static int Calculator_OptionValue_Starcard(int Base, int Max, global::GDE_StarCardGrade Grade)
        {
            float Ratio = (float)Max / (float)Base;
            float Param = (float)1 / 6;

            return (int)System.Math.Round(Base * (System.Math.Pow(System.Math.Pow(Ratio, Param), ((int)Grade - 1))));
        }
    }
}
