/*
 * Packs the arguments of each game operation into a flat list of 64-bit integers, unpacks such a
 * list back into typed values, and turns the unpacked values into one line of game play log text.
 * Each operation has three static methods that must agree on slot order: MakeParam writes the
 * fields in a fixed order, ParseParam reads them back by position through ref arguments, and
 * MakeGamePlayLog calls ParseParam and formats the result. Each region ends with a switch that
 * picks the log builder for an operation ID. GetGameOperationParamString picks the region by
 * comparing the ID against the BEGIN_OPT_ bounds. Every MakeParam clears and refills one shared
 * static list and returns that same instance.
 */
using System;
using System.Collections.Generic;

namespace common.logic.game {
    /// <summary>
    /// The class keeps no per-instance data. Its only field is the static gParams buffer, which
    /// every MakeParam method reuses. A list returned by one MakeParam call is therefore the same
    /// object that the next MakeParam call clears and refills. A caller that needs the values later
    /// must copy or send them before building another operation. Calls made from several threads at
    /// once would all write into this one list.
    /// </summary>
    public class GameOperationParam {

        #region 入力、取り出し

        #region BEGIN_OPT_MISC : MISC操作

        /// <summary>
        /// SET_CANCLE_AIRPLANE
        /// </summary>
        public static List<Int64> MakeParam_SET_CANCLE_AIRPLANE(Int64 Who) {
            // Clearing first keeps values from the previous operation out of this one. The layout
            // is one slot, [Who]. For example, Who = 42 gives the list [42].
            gParams.Clear();
            gParams.Add(Who);
            return gParams;
        }
        public static void ParseParam_SET_CANCLE_AIRPLANE(List<Int64> Params, ref Int64 Who) {
            // Only slot 0 is read, and any extra slots are ignored. An empty list makes the List
            // indexer throw ArgumentOutOfRangeException, because nothing here checks Params.Count.
            Who = Params[0];
        }
        public static string MakeGamePlayLog_SET_CANCLE_AIRPLANE(List<Int64> Params) {
            Int64 Who = 0;

            ParseParam_SET_CANCLE_AIRPLANE(Params, ref Who);

            // For Who = 42 the log text is "Who =42". The space before the equals sign is part of
            // this operation's fixed format.
            string ret = string.Format("Who ={0}", Who);
            return ret;
        }

        /// <summary>
        /// CLEAR_CANCLE_AIRPLANE
        /// </summary>
        public static List<Int64> MakeParam_CLEAR_CANCLE_AIRPLANE(Int64 Who) {
            // This operation has the same single-slot layout [Who] as SET_CANCLE_AIRPLANE. The two
            // operations are told apart only by the operation ID sent with the list, not by its
            // contents.
            gParams.Clear();
            gParams.Add(Who);
            return gParams;
        }
        public static void ParseParam_CLEAR_CANCLE_AIRPLANE(List<Int64> Params, ref Int64 Who) {
            Who = Params[0];
        }
        public static string MakeGamePlayLog_CLEAR_CANCLE_AIRPLANE(List<Int64> Params) {
            Int64 Who = 0;

            ParseParam_SET_CANCLE_AIRPLANE(Params, ref Who);

            string ret = string.Format("Who ={0}", Who);
            return ret;
        }

        /// <summary>
        /// The BEGIN_OPT_MISC marker value is the ID logged as SET_CANCLE_AIRPLANE. Any ID in the
        /// MISC range without a case leaves ret as the empty string, and the empty string is
        /// returned rather than an error text.
        /// </summary>
        public static string MakeGamePlayLog_MISC(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";

            switch (OptID) {
            case GameOperationID.BEGIN_OPT_MISC:
                ret = MakeGamePlayLog_SET_CANCLE_AIRPLANE(array_param);
                break;
            case GameOperationID.CLEAR_CANCLE_AIRPLANE:
                ret = MakeGamePlayLog_CLEAR_CANCLE_AIRPLANE(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_ETC : ETC操作

        /// <summary>
        /// FORCE_SYNC
        /// </summary>
        public static List<Int64> MakeParam_FORCE_SYNC(float waittime) {
            // The wait time is sent as whole milliseconds, so 1.5f seconds becomes 1500. The cast
            // truncates toward zero, so anything below a millisecond is dropped; for example,
            // 0.0019f becomes 1 rather than 2. Negative times stay negative.
            gParams.Clear();
            gParams.Add((Int64)(waittime*1000));
            return gParams;
        }
        public static void ParseParam_FORCE_SYNC(List<Int64> Params, ref float waittime) {
            // The scaling is reversed here. The slot is narrowed to int, converted to float and
            // multiplied by 0.001f, so 1500 becomes 1.5 seconds. Because 0.001f is not exact in
            // binary, the decoded value can differ from the sender's float in its last bits.
            waittime = (int)Params[0];
            waittime *= 0.001f;
        }
        public static string MakeGamePlayLog_FORCE_SYNC(List<Int64> Params) {
            float waittime = 0f;

            ParseParam_FORCE_SYNC(Params, ref waittime);

            // string.Format with no format provider uses the current culture. The decimal
            // separator in "WaitTime=1.5" can therefore be a comma on machines set to some
            // cultures.
            string ret = string.Format("WaitTime={0}", waittime);
            return ret;
        }
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_ETC(GameOperationID OptID, List<Int64> array_param) {
            // Only FORCE_SYNC has a case. Every other ID that GetGameOperationParamString sends
            // here, which covers the range from BEGIN_OPT_ETC up to MAX, yields an empty string.
            string ret = "";
            switch (OptID) {
                case GameOperationID.FORCE_SYNC:
                    ret = MakeGamePlayLog_FORCE_SYNC(array_param);
                    break;
                default:
                    break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_CONCERTHALL : ライブ場操作

        /// <summary>
        /// HOST_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_HOST_CONCERTHALL(Int64 who, int block_id, Int64 starcard_inst_id, GDE_ConcertHallGrade build_grade) {
            // The layout is four slots: [who, block_id, starcard_inst_id, grade]. The int block ID
            // widens to Int64 on Add. The grade enum is stored as its int value, so the receiver
            // must cast it back to GDE_ConcertHallGrade. The parser below reads the slots in
            // exactly this order.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            gParams.Add(starcard_inst_id);
            gParams.Add((int)build_grade);
            return gParams;
        }
        public static void ParseParam_HOST_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int block_id, ref Int64 starcard_inst_id, ref GDE_ConcertHallGrade build_grade) {
            who               = (Int64)Params[0];
            block_id          = (int)Params[1];
            starcard_inst_id  = (Int64)Params[2];
            // Slot 3 is cast straight to the enum with no check that the number is a defined
            // member. An unknown number still becomes an enum value, and ToString on such a value
            // prints the bare number instead of a member name.
            build_grade       = (GDE_ConcertHallGrade)Params[3];
        }
        public static string MakeGamePlayLog_HOST_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            Int64 starcard_inst_id = 0;
            GDE_ConcertHallGrade build_grade = default(GDE_ConcertHallGrade);
            
            ParseParam_HOST_CONCERTHALL(Params, ref who, ref block_id, ref starcard_inst_id, ref build_grade);

            // The built string mixes spaced and unspaced equals signs, for example "Who = 1
            // BlockID=12 StarCardInstID = 900 BuildGrade = ...". Anything that reads these log
            // lines must follow that exact spacing.
            string ret = string.Format("Who = {0} BlockID={1} StarCardInstID = {2} BuildGrade = {3}", who, block_id, starcard_inst_id, build_grade.ToString());
            return ret;
        }

        /// <summary>
        /// UGRADE_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_UGRADE_CONCERTHALL(Int64 who, int block_id, GDE_ConcertHallGrade build_grade) {
            // UGRADE_CONCERTHALL sends three slots: [who, block_id, grade]. Unlike
            // HOST_CONCERTHALL, it has no star card slot, so the grade sits at index 2 rather than
            // 3.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            gParams.Add((int)build_grade);
            return gParams;
        }
        public static void ParseParam_UGRADE_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int block_id, ref GDE_ConcertHallGrade build_grade) {
            who = (Int64)Params[0];
            block_id = (int)Params[1];
            build_grade = (GDE_ConcertHallGrade)Params[2];
        }
        public static string MakeGamePlayLog_UGRADE_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            GDE_ConcertHallGrade build_grade = default(GDE_ConcertHallGrade);
            ParseParam_UGRADE_CONCERTHALL(Params, ref who, ref block_id, ref build_grade);

            string ret = string.Format("Who = {0} BlockID={1} Grade = {2}", who, block_id, build_grade);
            return ret;
        }


        /// <summary>
        /// DOWNGRADE_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_DOWNGRADE_CONCERTHALL(Int64 who, int block_id, GDE_ConcertHallGrade build_grade) {
            // DOWNGRADE_CONCERTHALL uses the same three-slot layout as UGRADE_CONCERTHALL: [who,
            // block_id, grade]. Only the operation ID tells the two apart.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            gParams.Add((int)build_grade);
            return gParams;
        }
        public static void ParseParam_DOWNGRADE_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int block_id, ref GDE_ConcertHallGrade build_grade) {
            who = (Int64)Params[0];
            block_id = (int)Params[1];
            build_grade = (GDE_ConcertHallGrade)Params[2];
        }
        public static string MakeGamePlayLog_DOWNGRADE_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            GDE_ConcertHallGrade build_grade = default(GDE_ConcertHallGrade);
            ParseParam_DOWNGRADE_CONCERTHALL(Params, ref who, ref block_id, ref build_grade);

            string ret = string.Format("Who = {0} BlockID={1} Grade = {2}", who, block_id, build_grade);
            return ret;
        }

        /// <summary>
        /// DISPOSAL_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_DISPOSAL_CONCERTHALL(List<int> block_id_list )
        {
            // There is no count slot. Every element of the returned list is one block ID, so the
            // receiver infers how many IDs there are from the list length. An empty input gives an
            // empty list, which still decodes cleanly to zero blocks.
            gParams.Clear();

            for (int i = 0; i < block_id_list.Count; i++)
                gParams.Add((int)block_id_list[i]);

            return gParams;
        }
        public static void ParseParam_DISPOSAL_CONCERTHALL(List<Int64> Params, ref List<int> block_id_list)
        {
            // Each slot is narrowed to int and appended. block_id_list is not cleared first, so
            // anything already in it stays in front of the decoded IDs. The log builder below
            // passes a new empty list.
            for (int i = 0; i < Params.Count; i++)
                block_id_list.Add((int)Params[i]);
        }
        public static string MakeGamePlayLog_DISPOSAL_CONCERTHALL(List<Int64> Params) {
            List<int> block_id_list = new List<int>();
            ParseParam_DISPOSAL_CONCERTHALL(Params, ref block_id_list);

            // The text of the ID array comes from common.util.convert.ConvertIntArrayToString. The
            // exact separator format is therefore decided by that helper, not here.
            string ret = string.Format("BlockIDs = {0}", common.util.convert.ConvertIntArrayToString(block_id_list.ToArray()));
            return ret;
        }
        

        /// <summary>
        /// TAKEOVER_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_TAKEOVER_CONCERTHALL(Int64 who, int block_id, Int64 starcard_inst_id, GDE_ConcertHallGrade to_grade) {
            // TAKEOVER_CONCERTHALL uses the same four-slot order as HOST_CONCERTHALL: [who,
            // block_id, starcard_inst_id, to_grade]. The last slot is the grade the hall ends at,
            // stored as its int value.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            gParams.Add(starcard_inst_id);
            gParams.Add((int)to_grade);
            return gParams;
        }
        public static void ParseParam_TAKEOVER_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int block_id, ref Int64 starcard_inst_id, ref GDE_ConcertHallGrade to_grade) {
            who              = (Int64)Params[0];
            block_id         = (int)Params[1];
            starcard_inst_id = (Int64)Params[2];
            to_grade         = (GDE_ConcertHallGrade)Params[3];
        }
        public static string MakeGamePlayLog_TAKEOVER_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            Int64 starcard_inst_id = 0;
            GDE_ConcertHallGrade to_grade = default(GDE_ConcertHallGrade);

            ParseParam_TAKEOVER_CONCERTHALL(Params, ref who, ref block_id, ref starcard_inst_id, ref to_grade);

            string ret = string.Format("Who={0} BlockID = {1} StarCardInstID = {2} ToGrade = {3}", who, block_id, starcard_inst_id, to_grade );
            return ret;
        }

        /// <summary>
        /// TRANSFER_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_TRANSFER_CONCERTHALL(Int64 who, Int64 who_to, int self_block_id) {
            // The layout is [who, who_to, self_block_id]. The two player values travel as full
            // Int64 slots, and the block ID widens from int.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(who_to);
            gParams.Add(self_block_id);
            return gParams;
        }
        public static void ParseParam_TRANSFER_CONCERTHALL(List<Int64> Params, ref Int64 who, ref Int64 who_to, ref int self_block_id) {
            who = (Int64)Params[0];
            who_to = (int)Params[1];
            self_block_id = (int)Params[2];
        }
        public static string MakeGamePlayLog_TRANSFER_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            Int64 who_to = 0;
            int self_block_id = 0;
            ParseParam_TRANSFER_CONCERTHALL(Params, ref who, ref who_to, ref self_block_id);

            string ret = string.Format("Who={0} WhoTo = {1} SelfBlockID = {2}", who, who_to, self_block_id);
            return ret;
        }

        /// <summary>
        /// EXCHANGE_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_EXCHANGE_CONCERTHALL(Int64 who, int self_block_id, int enemy_block_id) {
            // EXCHANGE_CONCERTHALL sends three slots: [who, self_block_id, enemy_block_id].
            // MOVE_CONCERTHALL and STEAL_BUFF_CONCERTHALL below write the same three positions in
            // the same order.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(self_block_id);
            gParams.Add(enemy_block_id);
            return gParams;
        }
        public static void ParseParam_EXCHANGE_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int self_block_id, ref int enemy_block_id) {
            who = (Int64)Params[0];
            self_block_id = (int)Params[1];
            enemy_block_id = (int)Params[2];
        }
        public static string MakeGamePlayLog_EXCHANGE_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int self_block_id = 0;
            int enemy_block_id = 0;
            ParseParam_EXCHANGE_CONCERTHALL(Params, ref who, ref self_block_id, ref enemy_block_id);

            string ret = string.Format("Who={0} SelfBlockID = {1} EnemyBlockID = {2} ", who, self_block_id, enemy_block_id );
            return ret;
        }

        /// <summary>
        /// MOVE_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_MOVE_CONCERTHALL(Int64 who, int self_block_id, int enemy_block_id) {
            // MOVE_CONCERTHALL writes three slots: [who, self_block_id, enemy_block_id]. In the
            // log text, the third value is labelled EmptyBlockID.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(self_block_id);
            gParams.Add(enemy_block_id);
            return gParams;
        }
        public static void ParseParam_MOVE_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int self_block_id, ref int enemy_block_id) {
            who = (Int64)Params[0];
            self_block_id = (int)Params[1];
            enemy_block_id = (int)Params[2];
        }
        public static string MakeGamePlayLog_MOVE_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int self_block_id = 0;
            int enemy_block_id = 0;
            ParseParam_EXCHANGE_CONCERTHALL(Params, ref who, ref self_block_id, ref enemy_block_id);

            string ret = string.Format("Who={0} SelfBlockID = {1} EmptyBlockID = {2} ", who, self_block_id, enemy_block_id );
            return ret;
        }

        /// <summary>
        /// STEAL_BUFF_CONCERTHALL
        /// </summary>
        public static List<Int64> MakeParam_STEAL_BUFF_CONCERTHALL(Int64 who, int self_block_id, int dest_block_id) {
            // STEAL_BUFF_CONCERTHALL writes three slots: [who, self_block_id, dest_block_id]. Its
            // log labels the third value DestBlockID.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(self_block_id);
            gParams.Add(dest_block_id);
            return gParams;
        }
        public static void ParseParam_STEAL_BUFF_CONCERTHALL(List<Int64> Params, ref Int64 who, ref int self_block_id, ref int dest_block_id) {
            who = (Int64)Params[0];
            self_block_id  = (int)Params[1];
            dest_block_id  = (int)Params[2];
        }
        public static string MakeGamePlayLog_STEAL_BUFF_CONCERTHALL(List<Int64> Params) {
            Int64 who = 0;
            int self_block_id = 0;
            int dest_block_id = 0;

            ParseParam_EXCHANGE_CONCERTHALL(Params, ref who, ref self_block_id, ref dest_block_id );

            string ret = string.Format("Who={0} SelfBlockID = {1} DestBlockID = {2} ", who, self_block_id, dest_block_id );
            return ret;
        }


        /// <summary>
        /// MAKE_GHOSTCITY_FOR_GAMESTART    
        /// </summary>
        public static List<Int64> MakeParam_MAKE_GHOSTCITY_FOR_GAMESTART(Int64 who, int blockid,Int64 ghostcity_starcard_inst_id,GDE_ConcertHallGrade grade)
        {
            // The layout is four slots: [who, blockid, ghostcity_starcard_inst_id, grade], the
            // same order as HOST_CONCERTHALL. The grade is stored as its int value.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(blockid);
            gParams.Add(ghostcity_starcard_inst_id);
            gParams.Add((int)grade);
            return gParams;
        }

        public static void ParseParam_MAKE_GHOSTCITY_FOR_GAMESTART(List<Int64> Params, ref Int64 who, ref int blockid, ref Int64 ghostcity_starcard_inst_id, ref GDE_ConcertHallGrade grade)
        {
            who = (Int64)Params[0];
            blockid = (int)Params[1];
            ghostcity_starcard_inst_id = (Int64)Params[2];
            grade = (GDE_ConcertHallGrade)Params[3];
        }

        public static string MakeGamePlayLog_MAKE_GHOSTCITY_FOR_GAMESTART(List<Int64> Params)
        {
            Int64 who = 0;
            int block_id = 0;
            Int64 starcard_inst_id = 0;
            GDE_ConcertHallGrade build_grade = default(GDE_ConcertHallGrade);

            ParseParam_MAKE_GHOSTCITY_FOR_GAMESTART(Params, ref who, ref block_id, ref starcard_inst_id, ref build_grade);

            // The labels here are lower case with underscores, unlike the other hall log lines.
            // For example, the output looks like "Who=1 block = 5 ghostcity_starcard_inst_id = 77
            // ghost_city_grade = ...".
            string ret = string.Format("Who={0} block = {1} ghostcity_starcard_inst_id = {2} ghost_city_grade = {3} ",
                who, block_id, starcard_inst_id, build_grade);
            return ret;
        }

        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_ConcertHall(GameOperationID game_operation_id, List<Int64> array_param) {
            // The region's marker value BEGIN_OPT_CONCERTHALLL, spelled with three Ls, is logged
            // as HOST_CONCERTHALL. An ID in the hall range that matches no case returns the empty
            // string.
            string ret = "";
            switch (game_operation_id) {
                case GameOperationID.BEGIN_OPT_CONCERTHALLL:
                    ret = MakeGamePlayLog_HOST_CONCERTHALL(array_param);
                    break;
                case GameOperationID.UGRADE_CONCERTHALL:
                    ret = MakeGamePlayLog_UGRADE_CONCERTHALL(array_param);
                    break;
                case GameOperationID.DOWNGRADE_CONCERTHALL:
                    ret = MakeGamePlayLog_DOWNGRADE_CONCERTHALL(array_param);
                    break;
                case GameOperationID.DISPOSAL_CONCERTHALL:
                    ret = MakeGamePlayLog_DISPOSAL_CONCERTHALL(array_param);
                    break;
                case GameOperationID.TAKEOVER_CONCERTHALL:
                    ret = MakeGamePlayLog_TAKEOVER_CONCERTHALL(array_param);
                    break;
                case GameOperationID.TRANSFER_CONCERTHALL:
                    ret = MakeGamePlayLog_TRANSFER_CONCERTHALL(array_param);
                    break;
                case GameOperationID.EXCHANGE_CONCERTHALL:
                    ret = MakeGamePlayLog_EXCHANGE_CONCERTHALL(array_param);
                    break;
                case GameOperationID.MOVE_CONCERTHALL:
                    ret = MakeGamePlayLog_MOVE_CONCERTHALL(array_param);
                    break;
                case GameOperationID.STEAL_BUFF_CONCERTHALL:
                    ret = MakeGamePlayLog_STEAL_BUFF_CONCERTHALL(array_param);
                    break;
                case GameOperationID.MAKE_GHOSTCITY_FOR_GAMESTART:
                    ret = MakeGamePlayLog_MAKE_GHOSTCITY_FOR_GAMESTART(array_param);
                    break;
                default:
                    break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_BUFF : BUFF操作

        /// <summary>
        /// APPLY_BUFF
        /// </summary>
        public static List<Int64> MakeParam_APPLY_BUFF_TO_PLAYER(Int64 who, Int64 caster_id, int buff_id, int buff_grade, int parameter, int remain_turn) {
            // The layout is six slots in this order: [who, caster_id, buff_id, buff_grade,
            // parameter, remain_turn]. The four int arguments widen to Int64, and the parser
            // narrows each of them back to int.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(caster_id);
            gParams.Add(buff_id);
            gParams.Add(buff_grade);
            gParams.Add(parameter);
            gParams.Add(remain_turn);
            return gParams;
        }
        public static void ParseParam_APPLY_BUFF_TO_PLAYER(List<Int64> Params, ref Int64 who, ref Int64 caster_id, ref int buff_id, ref int buff_grade, ref int parameter, ref int remain_turn) {
            // Slot 0 is assigned without a cast because it is already Int64. The (Int64) cast on
            // caster_id does nothing for the same reason. The last four slots are narrowed to int,
            // so values outside the int range would not come back unchanged.
            who = Params[0];
            caster_id = (Int64)Params[1];
            buff_id = (int)Params[2];
            buff_grade = (int)Params[3];
            parameter = (int)Params[4];
            remain_turn = (int)Params[5];
        }
        public static string MakeGamePlayLog_APPLY_BUFF_TO_PLAYER(List<Int64> Params) {
            Int64 who = 0;
            Int64 caster_id = 0;
            int buff_id = 0;
            int buff_grade = 0;
            int parameter = 0;
            int remain_turn = 0;
            ParseParam_APPLY_BUFF_TO_PLAYER(Params, ref who, ref caster_id, ref buff_id, ref buff_grade, ref parameter, ref remain_turn );

            // With values 1, 2, 300, 1, 50 and 3, the text is "Who=1 CasterID=2 BuffID=300
            // BuffGrade=1 Parameter=50 RemainTurn=3".
            string ret = string.Format("Who={0} CasterID={1} BuffID={2} BuffGrade={3} Parameter={4} RemainTurn={5}", who , caster_id , buff_id , buff_grade , parameter , remain_turn );
            return ret;
        }

        /// <summary>
        /// REMOVE_BUFF
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_BUFF_FROM_PLAYER(Int64 who, int buff_id) {
            // REMOVE_BUFF_FROM_PLAYER sends two slots: [who, buff_id]. It names which buff to
            // drop, not a grade or a count.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(buff_id);
            return gParams;
        }
        public static void ParseParam_REMOVE_BUFF_FROM_PLAYER(List<Int64> Params, ref Int64 who, ref int buff_id) {
            who      = (Int64)Params[0];
            buff_id  = (int)Params[1];
        }
        public static string MakeGamePlayLog_REMOVE_BUFF_FROM_PLAYER(List<Int64> Params) {
            Int64 who = 0;
            int buff_id = 0;
            ParseParam_REMOVE_BUFF_FROM_PLAYER(Params, ref who, ref buff_id);

            string ret = string.Format("Who={0} BuffID={1}", who, buff_id );
            return ret;
        }

        /// <summary>
        /// REDUCE_BUFF_REMAIN_TURN
        /// </summary>
        public static List<Int64> MakeParam_REDUCE_BUFF_REMAIN_TURN_PLAYER(Int64 Who, int BuffID, int RemainTurn) {
            // The layout is [Who, BuffID, RemainTurn]. The third slot carries the new
            // remaining-turn value for the buff.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(BuffID);
            gParams.Add(RemainTurn);
            return gParams;
        }
        public static void ParseParam_REDUCE_BUFF_REMAIN_TURN_PLAYER(List<Int64> Params, ref Int64 who, ref int buff_id, ref int remain_turn) {
            who         = (Int64)Params[0];
            buff_id     = (int)Params[1];
            remain_turn = (int)Params[2];
        }
        public static string MakeGamePlayLog_REDUCE_BUFF_REMAIN_TURN_PLAYER(List<Int64> Params) {
            Int64 who = 0;
            int buff_id = 0;
            int remain_turn = 0;
            ParseParam_REDUCE_BUFF_REMAIN_TURN_PLAYER(Params, ref who, ref buff_id, ref remain_turn);

            // The trailing semicolon inside the format string is part of the logged text. For
            // example, the output is "Who=1 BuffID=300 RemainTurn = 2;".
            string ret = string.Format("Who={0} BuffID={1} RemainTurn = {2};", who, buff_id, remain_turn );
            return ret;
        }

        /// <summary>
        /// BUFF_EFFECT_APPLY
        /// </summary>
        public static List<Int64> MakeParam_APPLY_BUFF_TO_BLOCK(List<ApplyBlockBuffInfo> all_buff_info_list) {
            // The layout is a count followed by seven slots per entry, in the order BlockID,
            // CasterID, BuffID, BuffGrade, Parameter, RemainTurn, StarCardUID. Two entries give 1
            // + 2×7 = 15 slots. An empty input list gives just [0].
            gParams.Clear();
            gParams.Add( all_buff_info_list.Count );
            for(int i = 0; i < all_buff_info_list.Count; i++)
            {
                gParams.Add(all_buff_info_list[i].BlockID);
                gParams.Add(all_buff_info_list[i].CasterID);
                gParams.Add(all_buff_info_list[i].BuffID);
                gParams.Add(all_buff_info_list[i].BuffGrade);
                gParams.Add(all_buff_info_list[i].Parameter);
                gParams.Add(all_buff_info_list[i].RemainTurn);
                gParams.Add(all_buff_info_list[i].StarCardUID);
            }
            return gParams;
        }
        public static void ParseParam_APPLY_BUFF_TO_BLOCK(List<Int64> Params, ref List<ApplyBlockBuffInfo> all_buff_info_list)
        {
            // The output list is emptied first, so the result holds only the entries decoded from
            // this message, whatever the caller passed in.
            all_buff_info_list.Clear();

            // Entry i occupies slots i*7+1 through i*7+7. Entry 0 uses slots 1..7, and entry 1
            // uses slots 8..14. The stride of 7 must match the seven Adds in MakeParam. Adding a
            // field to the message means changing both the stride and every offset. A count larger
            // than the data that follows makes the indexer throw.
            int length = (int)Params[0];
            for (int i = 0; i < length; i++)
            {
                ApplyBlockBuffInfo apply_block_buff_info = new ApplyBlockBuffInfo();
                apply_block_buff_info.BlockID       = (int)Params[i*7+1];
                apply_block_buff_info.CasterID      = Params[i*7+2];
                apply_block_buff_info.BuffID        = (int)Params[i*7+3];
                apply_block_buff_info.BuffGrade     = (int)Params[i*7+4];
                apply_block_buff_info.Parameter     = (int)Params[i*7+5];
                apply_block_buff_info.RemainTurn    = (int)Params[i*7+6];
                apply_block_buff_info.StarCardUID   = Params[i*7+7];

                all_buff_info_list.Add(apply_block_buff_info);
            }
        }
        public static string MakeGamePlayLog_APPLY_BUFF_TO_BLOCK (List<Int64> Params)
        {
            List<ApplyBlockBuffInfo> all_buff_info_list = new List<ApplyBlockBuffInfo>();
            ParseParam_APPLY_BUFF_TO_BLOCK(Params, ref all_buff_info_list);

            string ret = "";
            // Each entry becomes one bracketed group followed by a comma. With a count of 0 the
            // loop never runs and the log text is the empty string.
            for (int i = 0; i < all_buff_info_list.Count; i++)
            {
                ret += string.Format("[BlockID={0} CasterID={1} BuffID={2} BuffGrade={3} Parameter={4} RemainTurn={5} StarCardUID={6}],",
                                    all_buff_info_list[i].BlockID, all_buff_info_list[i].CasterID, all_buff_info_list[i].BuffID, all_buff_info_list[i].BuffGrade, 
                                    all_buff_info_list[i].Parameter, all_buff_info_list[i].RemainTurn, all_buff_info_list[i].StarCardUID);
            }

            return ret;
        }

        /// <summary>
        /// REMOVE_BUFF
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_BUFF_FROM_BLOCK(int block_id, int buff_id) {
            gParams.Clear();
            gParams.Add(block_id);
            gParams.Add(buff_id);
            return gParams;
        }
        public static void ParseParam_REMOVE_BUFF_FROM_BLOCK(List<Int64> Params, ref int block_id, ref int buff_id) {
            block_id  = (int)Params[0];
            buff_id   = (int)Params[1];
        }
        public static string MakeGamePlayLog_REMOVE_BUFF_FROM_BLOCK(List<Int64> Params)
        {
            int block_id = 0;
            int buff_id = 0;
            ParseParam_REMOVE_BUFF_FROM_BLOCK(Params, ref block_id, ref buff_id);

            string ret = string.Format("BlockID={0} BuffID={1}", block_id, buff_id);
            return ret;
        }

        /// <summary>
        /// REDUCE_BUFF_REMAIN_TURN
        /// </summary>
        public static List<Int64> MakeParam_REDUCE_BUFF_REMAIN_TURN_BLOCK(int block_id, int buff_id, int remain_turn) {
            gParams.Clear();
            gParams.Add(block_id);
            gParams.Add(buff_id);
            gParams.Add(remain_turn);
            return gParams;
        }
        public static void ParseParam_REDUCE_BUFF_REMAIN_TURN_BLOCK(List<Int64> Params, ref int block_id, ref int buff_id, ref int remain_turn) {
            block_id    = (int)Params[0];
            buff_id     = (int)Params[1];
            remain_turn = (int)Params[2];
        }
        public static string MakeGamePlayLog_REDUCE_BUFF_REMAIN_TURN_BLOCK(List<Int64> Params)
        {
            int block_id = 0;
            int buff_id = 0;
            int remain_turn = 0;
            ParseParam_REDUCE_BUFF_REMAIN_TURN_BLOCK(Params, ref block_id, ref buff_id, ref remain_turn);

            string ret = string.Format("BlockID={0} BuffID={1} RemainTurn={2}", block_id, buff_id, remain_turn);
            return ret;
        }

        /// <summary>
        /// APPLY_PASSIVE_BUFF
        /// </summary>
        public static List<Int64> MakeParam_APPLY_PASSIVE_BUFF_TO_BLOCK(ApplyBlockBuffInfo all_buff_info) {
            // The same seven fields as one entry of APPLY_BUFF_TO_BLOCK are written, but with no
            // count slot in front. The offsets therefore start at 0, and the two lists cannot be
            // decoded with each other's parser.
            gParams.Clear();

            gParams.Add(all_buff_info.BlockID);
            gParams.Add(all_buff_info.CasterID);
            gParams.Add(all_buff_info.BuffID);
            gParams.Add(all_buff_info.BuffGrade);
            gParams.Add(all_buff_info.Parameter);
            gParams.Add(all_buff_info.RemainTurn);
            gParams.Add(all_buff_info.StarCardUID);

            return gParams;
        }

        public static void ParseParam_APPLY_PASSIVE_BUFF_TO_BLOCK(List<Int64> Params, ref ApplyBlockBuffInfo all_buff_info)
        {
            // The fields are read at fixed offsets 0 to 6. A list shorter than seven slots throws
            // on the first missing index, after the earlier fields have already been written.
            all_buff_info.BlockID      = (int)Params[0];
            all_buff_info.CasterID     = Params[1];
            all_buff_info.BuffID       = (int)Params[2];
            all_buff_info.BuffGrade    = (int)Params[3];
            all_buff_info.Parameter    = (int)Params[4];
            all_buff_info.RemainTurn   = (int)Params[5];
            all_buff_info.StarCardUID  = Params[6];
        }

        public static string MakeGamePlayLog_APPLY_PASSIVE_BUFF_TO_BLOCK (List<Int64> Params)
        {
            ApplyBlockBuffInfo all_buff_info = new ApplyBlockBuffInfo();
            ParseParam_APPLY_PASSIVE_BUFF_TO_BLOCK(Params, ref all_buff_info);

            // The single group is followed by " ," (a space and a comma). This keeps it in the
            // same shape as one element of the multi-entry APPLY_BUFF_TO_BLOCK log.
            string ret = string.Format("[BlockID={0} CasterID={1} BuffID={2} BuffGrade={3} Parameter={4} RemainTurn={5} StarCardUID={6}] ,",
                                        all_buff_info.BlockID, all_buff_info.CasterID, all_buff_info.BuffID, all_buff_info.BuffGrade,
                                        all_buff_info.Parameter, all_buff_info.RemainTurn, all_buff_info.StarCardUID);
            return ret;
        }

        /// <summary>
        /// REMOVE_PASSIVE_BUFF_FROM_BLOCK
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(int block_id, int buff_id) {
            // REMOVE_PASSIVE_BUFF_FROM_BLOCK sends two slots: [block_id, buff_id]. This is the
            // same layout as the non-passive REMOVE_BUFF_FROM_BLOCK.
            gParams.Clear();
            gParams.Add(block_id);
            gParams.Add(buff_id);
            return gParams;
        }
        public static void ParseParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(List<Int64> Params, ref int block_id, ref int buff_id)
        {
            block_id = (int)Params[0];
            buff_id = (int)Params[1];
        }
        public static string MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_BLOCK(List<Int64> Params)
        {
            int block_id = 0;
            int buff_id = 0;
            ParseParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(Params, ref block_id , ref buff_id);

            string ret = string.Format("BlockID={0} BuffID={1}", block_id, buff_id);
            return ret;
        }

        /// <summary>
        /// APPLY_PASSIVE_BUFF_TO_PLAYER
        /// </summary>
        public static List<Int64> MakeParam_APPLY_PASSIVE_BUFF_TO_PLAYER(Int64 who, int buff_id, int host_block_id)
        {
            // The layout is [who, buff_id, host_block_id]. The third slot names the block that
            // hosts the passive buff.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(buff_id);
            gParams.Add(host_block_id);
            return gParams;
        }
        public static void ParseParam_APPLY_PASSIVE_BUFF_TO_PLAYER(List<Int64> Params, ref Int64 who, ref int buff_id, ref int host_block_id )
        {
            who = (int)Params[0];
            buff_id = (int)Params[1];
            host_block_id = (int)Params[2];
        }
        public static string MakeGamePlayLog_APPLY_PASSIVE_BUFF_TO_PLAYER(List<Int64> Params)
        {
            Int64 who = 0;
            int buff_id = 0;
            int host_block_id = 0;
            ParseParam_APPLY_PASSIVE_BUFF_TO_PLAYER(Params, ref who, ref buff_id, ref host_block_id);

            string ret = string.Format("Who={0} BuffID={1} HostBlockID={2}" ,who, buff_id, host_block_id );
            return ret;
        }

        /// <summary>
        /// REMOVE_PASSIVE_BUFF_FROM_PLAYER
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_PASSIVE_BUFF_FROM_PLAYER(Int64 who, int buff_id, int host_block_id)
        {
            // REMOVE_PASSIVE_BUFF_FROM_PLAYER uses the same three-slot layout as
            // APPLY_PASSIVE_BUFF_TO_PLAYER: [who, buff_id, host_block_id].
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(buff_id);
            gParams.Add(host_block_id);
            return gParams;
        }
        public static void ParseParam_REMOVE_PASSIVE_BUFF_FROM_PLAYER(List<Int64> Params, ref Int64 who, ref int buff_id, ref int host_block_id)
        {
            who = (int)Params[0];
            buff_id = (int)Params[1];
            host_block_id = (int)Params[2];
        }
        public static string MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_PLAYER(List<Int64> Params)
        {
            Int64 who = 0;
            int buff_id = 0;
            int host_block_id = 0;
            ParseParam_REMOVE_PASSIVE_BUFF_FROM_PLAYER(Params, ref who, ref buff_id, ref host_block_id);

            string ret = string.Format("Who={0} BuffID={1} HostBlockID={2}", who, buff_id, host_block_id);
            return ret;
        }



        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Buff(GameOperationID game_operation_id, List<Int64> array_param) {
            // BEGIN_OPT_BUFF, the marker value of the region, is logged as APPLY_BUFF_TO_PLAYER.
            // The remaining cases cover player buffs, block buffs and passive buffs. IDs with no
            // case yield the empty string.
            string ret = "";
            switch(game_operation_id) {
            case GameOperationID.BEGIN_OPT_BUFF:
                ret = MakeGamePlayLog_APPLY_BUFF_TO_PLAYER(array_param );
                break;
            case GameOperationID.REMOVE_BUFF_FROM_PLAYER:
                ret = MakeGamePlayLog_REMOVE_BUFF_FROM_PLAYER(array_param);
                break;
            case GameOperationID.REDUCE_BUFF_REMAIN_TURN_PLAYER:
                ret = MakeGamePlayLog_REDUCE_BUFF_REMAIN_TURN_PLAYER(array_param);
                break;

            case GameOperationID.APPLY_BUFF_TO_BLOCK:
                ret = MakeGamePlayLog_APPLY_BUFF_TO_BLOCK(array_param);
                break;
            case GameOperationID.REMOVE_BUFF_FROM_BLOCK:
                ret = MakeGamePlayLog_REMOVE_BUFF_FROM_BLOCK(array_param);
                break;
            case GameOperationID.REDUCE_BUFF_REMAIN_TURN_BLOCK:
                ret = MakeGamePlayLog_REDUCE_BUFF_REMAIN_TURN_BLOCK(array_param);
                break;

            case GameOperationID.APPLY_PASSIVE_BUFF_TO_BLOCK:
                ret = MakeGamePlayLog_APPLY_PASSIVE_BUFF_TO_BLOCK(array_param);
                break;
            case GameOperationID.REMOVE_PASSIVE_BUFF_FROM_BLOCK:
                ret = MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_BLOCK(array_param);
                break;
            case GameOperationID.APPLY_PASSIVE_BUFF_TO_PLAYER:
                ret = MakeGamePlayLog_APPLY_PASSIVE_BUFF_TO_PLAYER(array_param);
                break;
            case GameOperationID.REMOVE_PASSIVE_BUFF_FROM_PLAYER:
                ret = MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_PLAYER(array_param);
                break;

            default:
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_MINIGAME : MiniGame操作

        /// <summary>
        /// GAME_INFO
        /// </summary>
        public static List<Int64> MakeParam_GAME_INFO_MINIGAME(Int64 attaker, List< Int64 > defenser_list ) {
            // The layout is [attacker, count, defenders...]. For example, attacker 9 with
            // defenders [4, 5] gives [9, 2, 4, 5]. AddRange copies the defender values into the
            // shared buffer, so later changes to defenser_list do not affect it.
            gParams.Clear();
            gParams.Add(attaker);
            gParams.Add(defenser_list.Count);
            gParams.AddRange(defenser_list);

            return gParams;
        }
        public static void ParseParam_GAME_INFO_MINIGAME(List<Int64> Params, ref Int64 attaker, ref List<Int64> defenser_list ) {
            int index = 0;
            // The defender list is cleared and then filled by walking a single index. The count in
            // slot 1 decides how many defenders are read. Extra slots after them are ignored, and
            // missing ones make the indexer throw.
            defenser_list.Clear();

            attaker                = (Int64)Params[index++];
            int count              = (int)Params[index++];
            for( int i = 0; i < count ; i++)
            {
                defenser_list.Add(Params[index++]);
            }
        }
        public static string MakeGamePlayLog_GAME_INFO_MINIGAME(List<Int64> Params)
        {
            Int64 attaker = 0;
            List<Int64> defenser_list = new List<Int64>();
            ParseParam_GAME_INFO_MINIGAME(Params, ref attaker, ref defenser_list);

            // For the earlier example, the text is "[Attacter9] ,[Defensers4] ,[Defensers5] ,".
            // Every element, including the last, ends with " ,".
            string ret = string.Format("[Attacter{0}] ,", attaker);
            for(int i = 0; i < defenser_list.Count; i++ )
            {
                ret += string.Format("[Defensers{0}] ,", defenser_list[i]);
            }

            return ret;
        }
        /// <summary>
        /// OPEN_START_MINIGAME
        /// </summary>
        public static List<Int64> MakeParam_OPEN_START_MINIGAME(Int64 Attaker, Int64 Defenser, Int64 MiniGameMoney) {
            // OPEN_START_MINIGAME sends three slots: [Attaker, Defenser, MiniGameMoney]. The money
            // amount is a full Int64.
            gParams.Clear();
            gParams.Add(Attaker);
            gParams.Add(Defenser);
            gParams.Add(MiniGameMoney);
            return gParams;
        }
        public static void ParseParam_OPEN_START_MINIGAME(List<Int64> Params, ref Int64 Attaker, ref Int64 Defenser, ref Int64 MiniGameMoney) {
            Attaker       = Params[0];
            Defenser      = Params[1];
            MiniGameMoney = Params[2];
        }
        public static string MakeGamePlayLog_OPEN_START_MINIGAME(List<Int64> Params) {
            Int64 Attaker = 0;
            Int64 Defenser = 0;
            Int64 MiniGameMoney = 0;
            ParseParam_OPEN_START_MINIGAME(Params, ref Attaker, ref Defenser, ref MiniGameMoney);

            string ret = string.Format("Attaker={0} Defenser = {1} MiniGameMoney = {2} ", Attaker, Defenser, MiniGameMoney);
            return ret;
        }

        /// <summary>
        /// NEXT_START_MINIGAME
        /// </summary>
        public static List<Int64> MakeParam_NEXT_START_MINIGAME(Int64 Attaker, Int64 Defenser, Int64 MiniGameMoney) {
            // NEXT_START_MINIGAME has the same three-slot layout as OPEN_START_MINIGAME: [Attaker,
            // Defenser, MiniGameMoney].
            gParams.Clear();
            gParams.Add(Attaker);
            gParams.Add(Defenser);
            gParams.Add(MiniGameMoney);
            return gParams;
        }
        public static void ParseParam_NEXT_START_MINIGAME(List<Int64> Params, ref Int64 Attaker, ref Int64 Defenser , ref Int64 MiniGameMoney) {
            Attaker       = Params[0];
            Defenser      = Params[1];
            MiniGameMoney = Params[2];
        }
        public static string MakeGamePlayLog_NEXT_START_MINIGAME(List<Int64> Params) {
            Int64 Attaker = 0;
            Int64 Defenser = 0;
            Int64 MiniGameMoney = 0;
            ParseParam_NEXT_START_MINIGAME(Params, ref Attaker, ref Defenser, ref MiniGameMoney);

            string ret = string.Format("Attaker={0} Defenser = {1} MiniGameMoney = {2} ", Attaker, Defenser, MiniGameMoney);
            return ret;
        }

        /// <summary>
        /// END_MINIGAME
        /// </summary>
        public static List<Int64> MakeParam_END_MINIGAME(MiniGame_RockPaperScissor attaker_rock_paper_scissor, MiniGame_RockPaperScissor defenser_rock_paper_scissor) {
            // The two hands are stored as their int enum values: [attacker choice, defender
            // choice].
            gParams.Clear();
            gParams.Add((int)attaker_rock_paper_scissor);
            gParams.Add((int)defenser_rock_paper_scissor);
            return gParams;
        }
        public static void ParseParam_END_MINIGAME(List<Int64> Params, ref MiniGame_RockPaperScissor attaker_rock_paper_scissor, ref MiniGame_RockPaperScissor defenser_rock_paper_scissor) {
            attaker_rock_paper_scissor  = (MiniGame_RockPaperScissor)Params[0];
            defenser_rock_paper_scissor = (MiniGame_RockPaperScissor)Params[1];
        }
        public static string MakeGamePlayLog_END_MINIGAME(List<Int64> Params) {
            // These None values are only starting values. The parser overwrites both, so they show
            // in the log only if the enum cast itself yields None.
            MiniGame_RockPaperScissor attaker_rock_paper_scissor = MiniGame_RockPaperScissor.None;
            MiniGame_RockPaperScissor defenser_rock_paper_scissor = MiniGame_RockPaperScissor.None;
            ParseParam_END_MINIGAME(Params, ref attaker_rock_paper_scissor, ref defenser_rock_paper_scissor);

            // ToString prints each hand's member name. A number that matches no
            // MiniGame_RockPaperScissor member prints as the bare number.
            string ret = string.Format("Attacker={0} Defenser ={1}", attaker_rock_paper_scissor.ToString(), defenser_rock_paper_scissor.ToString());
            return ret;
        }

        /// <summary>
        /// CLOSE_MINGAME
        /// </summary>
        public static List<Int64> MakeParam_CLOSE_MINGAME()
        {
            // This operation carries no arguments. The result is the shared buffer, left empty.
            gParams.Clear();
            return gParams;
        }

        /// <summary>
        /// There is nothing to read. The method exists so that this operation keeps the same make,
        /// parse and log trio as every other one.
        /// </summary>
        public static void ParseParam_CLOSE_MINGAME(List<Int64> Params)
        {
        }

        public static string MakeGamePlayLog_CLOSE_MINGAME(List<Int64> Params)
        {
            ParseParam_CLOSE_MINGAME(Params);

            // string.Format("") returns an empty string, so this operation's log text is blank.
            // That is the same text a switch returns for an unknown ID.
            string ret = string.Format("");
            return ret;
        }
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_MiniGame(GameOperationID game_operation_id, List<Int64> array_param) {
            string ret = "";
            switch (game_operation_id) {
            // BEGIN_OPT_MINIGAME is logged through the GAME_INFO_MINIGAME builder. IDs in this
            // region with no case return the empty string.
            case GameOperationID.BEGIN_OPT_MINIGAME:
                ret = MakeGamePlayLog_GAME_INFO_MINIGAME(array_param);
                break;
            case GameOperationID.OPEN_START_MINIGAME:
                ret = MakeGamePlayLog_OPEN_START_MINIGAME(array_param);
                break;
            case GameOperationID.NEXT_START_MINIGAME:
                ret = MakeGamePlayLog_NEXT_START_MINIGAME(array_param);
                break;
            case GameOperationID.END_MINIGAME:
                ret = MakeGamePlayLog_END_MINIGAME(array_param);
                break;
            case GameOperationID.CLOSE_MINGAME:
                ret = MakeGamePlayLog_CLOSE_MINGAME(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_AWARD :  賞操作

        /// <summary>
        /// OPEN_AWARD
        /// </summary>
        public static List<Int64> MakeParam_OPEN_AWARD(Int64 who, int block_id, int award_count , int before_award_block_id) {
            // The layout is [who, block_id, award_count, before_award_block_id]. The last slot
            // carries the block that held the award before this one.
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            gParams.Add(award_count);
            gParams.Add(before_award_block_id);
            return gParams;
        }
        public static void ParseParam_OPEN_AWARD(List<Int64> Params, ref Int64 who, ref int block_id, ref int award_count , ref int before_award_block_id) {
            who          = Params[0];
            block_id     = (int)Params[1];
            award_count  = (int)Params[2];
            before_award_block_id = (int)Params[3];
        }
        public static string MakeGamePlayLog_OPEN_AWARD(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            int award_count = 0;
            int before_award_block_id = 0;
            ParseParam_OPEN_AWARD(Params, ref who, ref block_id, ref award_count , ref before_award_block_id );

            string ret = string.Format("Who={0} BlockID = {1} award_count = {2} BeforeAwardBlockID = {3}", who, block_id, award_count, before_award_block_id );

            return ret;
        }


        /// <summary>
        /// CANCLE_AWARD
        /// </summary>
        public static List<Int64> MakeParam_CANCLE_AWARD(Int64 who, int block_id) {
            // CANCLE_AWARD sends two slots: [who, block_id].
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(block_id);
            return gParams;
        }
        public static void ParseParam_CANCLE_AWARD(List<Int64> Params, ref Int64 who, ref int block_id) {
            who      = Params[0];
            block_id = (int)Params[1];
        }
        public static string MakeGamePlayLog_CANCLE_AWARD(List<Int64> Params) {
            Int64 who = 0;
            int block_id = 0;
            ParseParam_CANCLE_AWARD(Params, ref who, ref block_id);

            string ret = string.Format("Who={0} BlockID = {1}", who, block_id);
            return ret;
        }

        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Award(GameOperationID game_operation_id, List<Int64> array_param) {
            string ret = "";
            switch (game_operation_id) {
            // BEGIN_OPT_AWARD is logged as OPEN_AWARD. Any other ID in the award range except
            // CANCLE_AWARD returns the empty string.
            case GameOperationID.BEGIN_OPT_AWARD:
                ret = MakeGamePlayLog_OPEN_AWARD(array_param);
                break;
            case GameOperationID.CANCLE_AWARD:
                ret = MakeGamePlayLog_CANCLE_AWARD(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_GLOBAL_TV : GTV操作

        /// <summary>
        /// OPEN_GLOBAL_TV
        /// </summary>
        public static List<Int64> MakeParam_OPEN_GLOBAL_TV(Int64 Who) {
            // OPEN_GLOBAL_TV sends one slot: [Who].
            gParams.Clear();
            gParams.Add(Who);
            return gParams;
        }
        public static void ParseParam_OPEN_GLOBAL_TV(List<Int64> Params, ref Int64 Who) {
            Who       = Params[0];
        }
        public static string MakeGamePlayLog_OPEN_GLOBAL_TV(List<Int64> Params) {
            Int64 Who = 0;
            ParseParam_OPEN_GLOBAL_TV(Params, ref Who);

            string ret = string.Format("Who={0}", Who);
            return ret;
        }
        /// <summary>
        /// CANCLE_GLOBAL_TV
        /// </summary>
        public static List<Int64> MakeParam_CANCLE_GLOBAL_TV(Int64 Who) {
            // CANCLE_GLOBAL_TV also sends one slot: [Who].
            gParams.Clear();
            gParams.Add(Who);
            return gParams;
        }
        public static void ParseParam_CANCLE_GLOBAL_TV(List<Int64> Params, ref Int64 Who) {
            Who = Params[0];
        }
        public static string MakeGamePlayLog_CANCLE_GLOBAL_TV(List<Int64> Params) {
            Int64 Who = 0;
            ParseParam_CANCLE_GLOBAL_TV(Params, ref Who);

            string ret = string.Format("Who={0}", Who);
            return ret;
        }

        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_GlobalTV(GameOperationID OptID, List<Int64> array_param) {
            // An ID in the global TV range that matches neither case returns the empty string.
            string ret = "";
            switch (OptID) {
            case GameOperationID.BEGIN_OPT_GLOBAL_TV:
                ret = MakeGamePlayLog_CANCLE_GLOBAL_TV(array_param);
                break;
            case GameOperationID.CANCLE_GLOBAL_TV:
                ret = MakeGamePlayLog_CANCLE_GLOBAL_TV(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_ROLLING_DICE : サイコロ操作

        /// <summary>
        /// ROLLING_DICE
        /// </summary>
        public static List<Int64> MakeParam_ROLLING_DICE(Int64 Who, int DiceNo_1, int DiceNo_2, bool DiceControl, bool TaxFree, int DiceCount) {
            // The layout is six slots: [Who, DiceNo_1, DiceNo_2, DiceControl, TaxFree, DiceCount].
            // The two flags are written as 1 for true and 0 for false, because the list holds only
            // integers.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(DiceNo_1);
            gParams.Add(DiceNo_2);
            gParams.Add(DiceControl ? 1 : 0);
            gParams.Add(TaxFree ? 1 : 0 );
            gParams.Add(DiceCount);
            return gParams;
        }
        public static void ParseParam_ROLLING_DICE(List<Int64> Params, ref Int64 Who, ref int DiceNo_1, ref int DiceNo_2, ref bool DiceControl, ref bool TaxFree, ref int DiceCount) {
            Who           = Params[0];
            DiceNo_1      = (int)Params[1];
            DiceNo_2      = (int)Params[2];
            // Any positive value reads as true, and zero or a negative value reads as false.
            // MakeParam only ever writes 1 or 0.
            DiceControl   = (Params[3] > 0 ? true : false);
            TaxFree       = (Params[4] > 0 ? true : false);
            DiceCount     = (int)Params[5];
        }
        public static string MakeGamePlayLog_ROLLING_DICE(List<Int64> Params) {
            Int64 Who = 0;
            int DiceNo_1 = 0;
            int DiceNo_2 = 0;
            bool DiceControl = false;
            bool TaxFree = false;
            int DiceCount = 0;
            ParseParam_ROLLING_DICE(Params, ref Who, ref DiceNo_1, ref DiceNo_2, ref DiceControl, ref TaxFree, ref DiceCount);

            // The bools print through their ToString, so the text looks like "Who = 3 DN1=2 DN2 =
            // 5 DiceControl=False TaxFree=True DiceCount=1".
            string ret = string.Format("Who = {0} DN1={1} DN2 = {2} DiceControl={3} TaxFree={4} DiceCount={5}", Who, DiceNo_1, DiceNo_2, DiceControl, TaxFree, DiceCount);
            return ret;
        }

        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_RollingDice(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            // Only ROLLING_DICE has a case. Every other ID in the dice range produces the empty
            // string.
            switch (OptID) {
            case GameOperationID.ROLLING_DICE:
                ret = MakeGamePlayLog_ROLLING_DICE(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_STARCARD : スターカード操作

        /// <summary>
        /// GET_STARTCARD
        /// </summary>
        public static List<Int64> MakeParam_GET_STARTCARD(Int64 Who, List<Int64> HoldStarCardInstIDs){
            // There is no count slot. Slot 0 is Who and every later slot is a star card instance
            // ID. For example, Who 5 holding cards 10 and 20 gives [5, 10, 20].
            gParams.Clear();
            gParams.Add(Who);
            for (int i = 0; i < HoldStarCardInstIDs.Count; i++) gParams.Add(HoldStarCardInstIDs[i]);
            return gParams;
        }
        public static void ParseParam_GET_STARTCARD(List<Int64> Params, ref Int64 Who, ref List<Int64> HoldStarCardInstIDs){
            HoldStarCardInstIDs.Clear();
            Who = Params[0];
            // The list is cleared, and then every slot from index 1 to the end is read. The number
            // of cards is therefore Params.Count − 1, and a list with only Who gives an empty card
            // list.
            for (int i = 1; i < Params.Count; i++) HoldStarCardInstIDs.Add(Params[i]);
        }
        public static string MakeGamePlayLog_GET_STARTCARD(List<Int64> Params) {
            List<Int64> HoldStarCardInstIDs = new List<long>();
            Int64 Who = 0;

            ParseParam_GET_STARTCARD(Params, ref Who, ref HoldStarCardInstIDs);

            // For cards 10 and 20 the text is "Who=5 HoldStarCardInstIDs=< 10, 20 >". The closing
            // " >" is added only after the last ID, so with no cards the text ends at "< ".
            string ret = string.Format("Who={0} HoldStarCardInstIDs=< ", Who);
            for (int i = 0; i < HoldStarCardInstIDs.Count;i++ )
            {
                ret += HoldStarCardInstIDs[i].ToString();
                if (i == HoldStarCardInstIDs.Count - 1 ) ret += " >";
                else                                     ret += ", ";
            }

            return ret;
        }

        /// <summary>
        /// REMOVE_STARCARD
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_STARCARD(Int64 Who, List<Int64> RemoveStarCardInstIDs) {
            // REMOVE_STARCARD uses the same count-free layout as GET_STARTCARD: Who followed by
            // the removed instance IDs.
            gParams.Clear();
            gParams.Add(Who);
            for (int i = 0; i < RemoveStarCardInstIDs.Count; i++) gParams.Add(RemoveStarCardInstIDs[i]);
            return gParams;
        }
        public static void ParseParam_REMOVE_STARCARD(List<Int64> Params, ref Int64 Who, ref List<Int64> RemoveStarCardInstIDs) {
            RemoveStarCardInstIDs.Clear();
            Who = Params[0];
            // Every slot after Who is one removed card, so the number of cards comes from the list
            // length.
            for (int i = 1; i < Params.Count; i++) RemoveStarCardInstIDs.Add(Params[i]);
        }
        public static string MakeGamePlayLog_REMOVE_STARCARD(List<Int64> Params) {
            List<Int64> RemoveStarCardInstIDs = new List<long>();
            Int64 Who = 0;
            ParseParam_REMOVE_STARCARD(Params, ref Who, ref RemoveStarCardInstIDs);

            string ret = string.Format("Who={0} RemoveStarCardInst=< ", Who);
            for (int i = 0; i < RemoveStarCardInstIDs.Count; i++)
            {
                ret += RemoveStarCardInstIDs[i].ToString();
                if (i == RemoveStarCardInstIDs.Count - 1) ret += " >";
                else                                       ret += ", ";
            }

            return ret;
        }
        /// <summary>
        /// MOVE_STARCARD
        /// </summary>
        public static List<Int64> MakeParam_MOVE_STARCARD(Int64 WhoFrom, Int64 StarCardInstID, Int64 WhoTo) {
            // The layout is [WhoFrom, StarCardInstID, WhoTo]: the giver, the card, and the
            // receiver.
            gParams.Clear();
            gParams.Add(WhoFrom);
            gParams.Add(StarCardInstID);
            gParams.Add(WhoTo);
            return gParams;
        }
        public static void ParseParam_MOVE_STARCARD(List<Int64> Params, ref Int64 WhoFrom, ref Int64 StarCardInstID, ref Int64 WhoTo) {
            // A running index reads the three slots in order 0, 1, 2. This is the same result as
            // fixed indices, but new fields can be appended to the sequence.
            int idx = 0;
            WhoFrom       = Params[idx++];
            StarCardInstID= Params[idx++];
            WhoTo         = Params[idx++];
        }
        public static string MakeGamePlayLog_MOVE_STARCARD(List<Int64> Params) {
            Int64 WhoFrom = 0;
            Int64 StarCardInstID = 0;
            Int64 WhoTo = 0;
            ParseParam_MOVE_STARCARD(Params, ref WhoFrom, ref StarCardInstID, ref WhoTo);

            string ret = string.Format("WhoFrom ={0}, StarCardInstID = {1} , WhoTo ={2}", WhoFrom, StarCardInstID, WhoTo );
            return ret;
        }
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Starcard(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_STARCARD is logged through the GET_STARTCARD builder. IDs in this range
            // without a case produce the empty string.
            case GameOperationID.BEGIN_OPT_STARCARD:
                ret = MakeGamePlayLog_GET_STARTCARD(array_param);
                break;
            case GameOperationID.REMOVE_STARCARD:
                ret = MakeGamePlayLog_REMOVE_STARCARD(array_param);
                break;
            case GameOperationID.MOVE_STARCARD:
                ret = MakeGamePlayLog_MOVE_STARCARD(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_TAXFREE : 税金免除操作

        /// <summary>
        /// OPEN_TAX_FREE_CHANCE
        /// </summary>
        public static List<Int64> MakeParam_OPEN_TAX_FREE_CHANCE(int ServerTaxFreeDiceNo, Int64 TaxMoney) {
            // The layout is [ServerTaxFreeDiceNo, TaxMoney]. The dice number is narrowed back to
            // int on read.
            gParams.Clear();
            gParams.Add(ServerTaxFreeDiceNo);
            gParams.Add(TaxMoney);
            return gParams;
        }
        public static void ParseParam_OPEN_TAX_FREE_CHANCE(List<Int64> Params, ref int ServerTaxFreeDiceNo, ref Int64 TaxMoney) {
            ServerTaxFreeDiceNo = (int)Params[0];
            TaxMoney            = Params[1];
        }
        public static string MakeGamePlayLog_OPEN_TAX_FREE_CHANCE(List<Int64> Params) {
            int ServerTaxFreeDiceNo = 0;
            Int64 TaxMoney = 0;
            ParseParam_OPEN_TAX_FREE_CHANCE(Params, ref ServerTaxFreeDiceNo, ref TaxMoney);

            string ret = string.Format("ServerTaxFreeDiceNo={0} TaxMoney = {1}", ServerTaxFreeDiceNo, TaxMoney );
            return ret;
        }


        /// <summary>
        /// CLOSE_TAX_FREE_CHANCE
        /// </summary>
        public static List<Int64> MakeParam_CLOSE_TAX_FREE_CHANCE(Int64 Who, bool IsSuccess) {
            gParams.Clear();
            gParams.Add(Who);
            // The success flag travels as 1 or 0.
            gParams.Add(IsSuccess == true ? 1 : 0);
            return gParams;
        }
        public static void ParseParam_CLOSE_TAX_FREE_CHANCE(List<Int64> Params, ref Int64 Who, ref bool IsSuccess) {
            Who       = (int)Params[0];
            // Only an exact 1 reads as true. This is stricter than ROLLING_DICE, where any
            // positive value counts as true.
            IsSuccess = ((int)Params[1] == 1 ? true : false );
        }
        public static string MakeGamePlayLog_CLOSE_TAX_FREE_CHANCE(List<Int64> Params) {
            Int64 Who = 0;
            bool IsSuccess = false;
            ParseParam_CLOSE_TAX_FREE_CHANCE(Params, ref Who, ref IsSuccess);

            string ret = string.Format("Who {0} Success={1}", Who, IsSuccess);
            return ret;
        }


        /// <summary>
        /// SET_TAXBANK_DATA
        /// </summary>
        public static List<Int64> MakeParam_SET_TAXBANK_DATA(Int64 TaxBankMoney, int PayCount) {
            // The layout is [TaxBankMoney, PayCount]: the bank total as a full Int64 and the count
            // as an int.
            gParams.Clear();
            gParams.Add(TaxBankMoney);
            gParams.Add(PayCount);
            return gParams;
        }
        public static void ParseParam_SET_TAXBANK_DATA(List<Int64> Params, ref Int64 TaxBankMoney, ref int PayCount) {
            TaxBankMoney  = Params[0];
            PayCount      = (int)Params[1];
        }
        public static string MakeGamePlayLog_SET_TAXBANK_DATA(List<Int64> Params) {
            Int64 TaxBankMoney = 0;
            int PayCount = 0;
            ParseParam_SET_TAXBANK_DATA(Params, ref TaxBankMoney, ref PayCount);

            string ret = string.Format("TaxBankMoney={0} PayCount = {1}", TaxBankMoney, PayCount);
            return ret;
        }

        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_TaxFree(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_TAXFREE is logged as OPEN_TAX_FREE_CHANCE. Other IDs without a case return
            // the empty string.
            case GameOperationID.BEGIN_OPT_TAXFREE:
                ret = MakeGamePlayLog_OPEN_TAX_FREE_CHANCE(array_param);
                break;
            case GameOperationID.CLOSE_TAX_FREE_CHANCE:
                ret = MakeGamePlayLog_CLOSE_TAX_FREE_CHANCE(array_param);
                break;
            case GameOperationID.SET_TAXBANK_DATA:
                ret = MakeGamePlayLog_SET_TAXBANK_DATA(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_MONOPOLY : 独占権オース操作

        /// <summary>
        /// SET_MONOPOLY
        /// </summary>
        public static List<Int64> MakeParam_SET_MONOPOLY(List<int> Blocks) {
            // There is no count slot. Each slot is one block ID, so the list length equals the
            // number of blocks.
            gParams.Clear();
            for (int i = 0; i < Blocks.Count; i++) {
                gParams.Add(Blocks[i]);
            }
            return gParams;
        }
        public static void ParseParam_SET_MONOPOLY(List<Int64> Params, ref List<int> Blocks) {
            Blocks.Clear();
            for (int i = 0; i < Params.Count; i++) {
                Blocks.Add((int)Params[i]);
            }
        }
        public static string MakeGamePlayLog_SET_MONOPOLY(List<Int64> Params) {
            List<int> Blocks = new List<int>();
            ParseParam_SET_MONOPOLY(Params, ref Blocks);

            // Only the number of blocks goes into the log, not which blocks they are. For example,
            // three blocks give "Block Count =3".
            string ret = string.Format("Block Count ={0}", Blocks.Count);
            return ret;
        }
        
        /// <summary>
        /// CLEAR_MONOPOLY
        /// </summary>
        public static List<Int64> MakeParam_CLEAR_MONOPOLY(List<int> Blocks) {
            // CLEAR_MONOPOLY uses the same count-free block list as SET_MONOPOLY.
            gParams.Clear();
            for (int i = 0; i < Blocks.Count; i++) {
                gParams.Add(Blocks[i]);
            }
            return gParams;
        }
        public static void ParseParam_CLEAR_MONOPOLY(List<Int64> Params, ref List<int> Blocks) {
            Blocks.Clear();
            for (int i = 0; i < Params.Count; i++) {
                Blocks.Add((int)Params[i]);
            }
        }
        public static string MakeGamePlayLog_CLEAR_MONOPOLY(List<Int64> Params) {
            List<int> Blocks = new List<int>();
            ParseParam_CLEAR_MONOPOLY(Params, ref Blocks);

            string ret = string.Format("Block Count ={0}", Blocks.Count);
            return ret;
        }


        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Monopoly(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_MONOPOLY is logged as SET_MONOPOLY.
            case GameOperationID.BEGIN_OPT_MONOPOLY:
                ret = MakeGamePlayLog_SET_MONOPOLY(array_param);
                break;
            case GameOperationID.CLEAR_MONOPOLY:
                ret = MakeGamePlayLog_CLEAR_MONOPOLY(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_SMCARD : SMカード操作


        /// <summary>
        /// GET_SMCARD
        /// </summary>
        public static List<Int64> MakeParam_GET_SMCARD(Int64 Who, int SMCardID) {
            // GET_SMCARD sends two slots: [Who, SMCardID]. The same two-slot layout is used by
            // USE_SMCARD, STORE_SMCARD and REMOVE_SMCARD below.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(SMCardID);
            return gParams;
        }
        public static void ParseParam_GET_SMCARD(List<Int64> Params, ref Int64 Who, ref int SMCardID) {
            Who = (int)Params[0];
            SMCardID = (int)Params[1];
        }
        public static string MakeGamePlayLog_GET_SMCARD(List<Int64> Params) {
            Int64 Who = 0;
            int SMCardID = 0;
            ParseParam_GET_SMCARD(Params, ref Who, ref SMCardID);

            string ret = string.Format("Who={0} SMCardID={1}", Who, SMCardID);
            return ret;
        }

        /// <summary>
        /// USE_SMCARD
        /// </summary>
        public static List<Int64> MakeParam_USE_SMCARD(Int64 Who, int SMCardID) {
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(SMCardID);
            return gParams;
        }
        public static void ParseParam_USE_SMCARD(List<Int64> Params, ref Int64 Who, ref int SMCardID) {
            Who      = (int)Params[0];
            SMCardID = (int)Params[1];
        }
        public static string MakeGamePlayLog_USE_SMCARD(List<Int64> Params) {
            Int64 Who = 0;
            int SMCardID = 0;
            ParseParam_USE_SMCARD(Params, ref Who, ref SMCardID);

            string ret = string.Format("Who={0} SMCardID={1}", Who, SMCardID);
            return ret;
        }


        /// <summary>
        /// STORE_SMCARD
        /// </summary>
        public static List<Int64> MakeParam_STORE_SMCARD(Int64 Who, int SMCardID) {
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(SMCardID);
            return gParams;
        }
        public static void ParseParam_STORE_SMCARD(List<Int64> Params, ref Int64 Who, ref int SMCardID) {
            Who      = (int)Params[0];
            SMCardID = (int)Params[1];
        }
        public static string MakeGamePlayLog_STORE_SMCARD(List<Int64> Params) {
            Int64 Who = 0;
            int SMCardID = 0;
            ParseParam_STORE_SMCARD(Params, ref Who, ref SMCardID);

            string ret = string.Format("Who={0} SMCardID={1}", Who, SMCardID);
            return ret;
        }

        /// <summary>
        /// REMOVE_SMCARD
        /// </summary>
        public static List<Int64> MakeParam_REMOVE_SMCARD(Int64 Who, int SMCardID) {
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(SMCardID);
            return gParams;
        }
        public static void ParseParam_REMOVE_SMCARD(List<Int64> Params, ref Int64 Who, ref int SMCardID) {
            Who      = (int)Params[0];
            SMCardID = (int)Params[1];
        }
        public static string MakeGamePlayLog_REMOVE_SMCARD(List<Int64> Params) {
            Int64 Who = 0;
            int SMCardID = 0;
            ParseParam_REMOVE_SMCARD(Params, ref Who, ref SMCardID);

            string ret = string.Format("Who={0} SMCardID={1}", Who, SMCardID);
            return ret;
        }
       
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_SMCard(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_SMCARD is logged as GET_SMCARD. The other three card operations have their
            // own cases, and anything else returns the empty string.
            case GameOperationID.BEGIN_OPT_SMCARD:
                ret = MakeGamePlayLog_GET_SMCARD(array_param);
                break;
            case GameOperationID.USE_SMCARD:
                ret = MakeGamePlayLog_USE_SMCARD(array_param);
                break;
            case GameOperationID.STORE_SMCARD:
                ret = MakeGamePlayLog_STORE_SMCARD(array_param);
                break;
            case GameOperationID.REMOVE_SMCARD:
                ret = MakeGamePlayLog_REMOVE_SMCARD(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_SKILL : スキル操作

        /// <summary>
        /// SKILL_MSG
        /// </summary>
        public static List<Int64> MakeParam_SKILL_MSG( int skill_id, SkillActionType skill_type, SkillActionResult skill_result, GDE_StarCardGrade starcard_grade ) {
            // The layout is [skill_id, skill_type, skill_result, starcard_grade]. The last three
            // are enum values stored as their ints.
            gParams.Clear();
            gParams.Add(skill_id);
            gParams.Add((int)skill_type);
            gParams.Add((int)skill_result);
            gParams.Add((int)starcard_grade);
            return gParams;
        }
        public static void ParseParam_SKILL_MSG(List<Int64> Params, ref int skill_id, ref SkillActionType skill_type , ref SkillActionResult skill_result, ref GDE_StarCardGrade starcard_grade) {
            skill_id        = (int)Params[0];
            skill_type      = (SkillActionType)Params[1];
            skill_result    = (SkillActionResult)Params[2];
            starcard_grade  = (GDE_StarCardGrade)Params[3];
        }
        public static string MakeGamePlayLog_SKILL_MSG(List<Int64> Params) {
            int skill_id = 0;
            // These NONE and default values are overwritten by the parser. They serve only as
            // definite starting values for the ref arguments.
            SkillActionType skill_type = SkillActionType.NONE;
            SkillActionResult skill_result = SkillActionResult.NONE;
            GDE_StarCardGrade starcard_grade = default(GDE_StarCardGrade);
            ParseParam_SKILL_MSG(Params, ref skill_id, ref skill_type, ref skill_result, ref starcard_grade );

            string ret = string.Format("SkillID={0} Skilltype={1}  SkillResult={2} StarCardGrade={3}", skill_id, skill_type, skill_result, starcard_grade);
            return ret;
        }

        /// <summary>
        /// TELEPORT_PLAYER
        /// </summary>
        public static List<Int64> MakeParam_TELEPORT_PLAYER_SKILL(Int64 TargetPlayer , int DestBlockID , WhyTeleport Why) {
            // The layout is [TargetPlayer, DestBlockID, Why]. The teleport reason is stored as its
            // int value.
            gParams.Clear();
            gParams.Add(TargetPlayer);
            gParams.Add(DestBlockID);
            gParams.Add((int)Why);
            return gParams;
        }
        public static void ParseParam_TELEPORT_PLAYER_SKILL(List<Int64> Params, ref Int64 TargetPlayer, ref int DestBlockID, ref WhyTeleport Why) {
            TargetPlayer  = Params[0];
            DestBlockID   = (int)Params[1];
            // The slot is first narrowed to int and then cast to WhyTeleport, so the result comes
            // from the low 32 bits of the slot.
            Why           = (WhyTeleport)(int)Params[2];
        }
        public static string MakeGamePlayLog_TELEPORT_PLAYER_SKILL(List<Int64> Params) {
            Int64 TargetPlayer = 0;
            int DestBlockID = 0;
            WhyTeleport Why = WhyTeleport.NONE;
            ParseParam_TELEPORT_PLAYER_SKILL(Params, ref TargetPlayer, ref DestBlockID, ref Why);

            string ret = string.Format("TargetPlayer={0} DestBlockID={1} Why ={2}", TargetPlayer, DestBlockID, Why.ToString());
            return ret;
        }

        /// <summary>
        /// TELEPORT_PLAYER_KNOCKBACK
        /// </summary>
        public static List<Int64> MakeParam_TELEPORT_PLAYER_SKILL_KNOCKBACK(Int64 TargetPlayer , int DestBlockID , WhyTeleport Why) {
            // The KNOCKBACK variant writes exactly the same three slots as TELEPORT_PLAYER_SKILL.
            gParams.Clear();
            gParams.Add(TargetPlayer);
            gParams.Add(DestBlockID);
            gParams.Add((int)Why);
            return gParams;
        }
        public static void ParseParam_TELEPORT_PLAYER_SKILL_KNOCKBACK(List<Int64> Params, ref Int64 TargetPlayer, ref int DestBlockID, ref WhyTeleport Why) {
            TargetPlayer  = Params[0];
            DestBlockID   = (int)Params[1];
            Why           = (WhyTeleport)(int)Params[2];
        }
        public static string MakeGamePlayLog_TELEPORT_PLAYER_SKILL_KNOCKBACK(List<Int64> Params) {
            Int64 TargetPlayer = 0;
            int DestBlockID = 0;
            WhyTeleport Why = WhyTeleport.NONE;
            ParseParam_TELEPORT_PLAYER_SKILL(Params, ref TargetPlayer, ref DestBlockID, ref Why);

            string ret = string.Format("TargetPlayer={0} DestBlockID={1} Why ={2}", TargetPlayer, DestBlockID, Why.ToString());
            return ret;
        }

        /// <summary>
        /// NOTIFY_SKILL_EXECUTION
        /// </summary>
        public static List<Int64> MakeParam_NOTIFY_SKILL_EXECUTION(int skill_id, SkillActionType skill_type, GDE_SkillActionType action_type, List<Int64> skill_action_execution_infos) {
            // Three fixed slots [skill_id, skill_type, action_type] are followed by an optional
            // tail of action data with no count slot. A null tail list sends just the three fixed
            // slots. The tail's meaning depends on action_type.
            gParams.Clear();
            gParams.Add(skill_id);
            gParams.Add((int)skill_type);
            gParams.Add((int)action_type);
            if (skill_action_execution_infos != null)
            {
                gParams.AddRange(skill_action_execution_infos);
            }
            return gParams;
        }

        public static void ParseParam_NOTIFY_SKILL_EXECUTION(List<Int64> Params, ref int skill_id, ref SkillActionType skill_type, ref GDE_SkillActionType action_type, ref List<Int64> skill_action_execution_infos)
        {
            skill_id = (int)Params[0];
            skill_type = (SkillActionType)(int)Params[1];
            action_type = (GDE_SkillActionType)(int)Params[2];
            // The tail length is Params.Count − 3. For example, a six-slot list gives tail slots
            // 3, 4 and 5. The tail is appended to the caller's list without clearing it. If that
            // list is null, the tail is dropped.
            if (Params.Count > 3)
            {
                if (skill_action_execution_infos != null) skill_action_execution_infos.AddRange(Params.GetRange(3,Params.Count - 3 ));
            }
        }

        public static string MakeGamePlayLog_NOTIFY_SKILL_EXECUTION(List<Int64> Params)
        {
            int skill_id = 0;
            SkillActionType skill_type = SkillActionType.NONE;
            GDE_SkillActionType action_type = default(GDE_SkillActionType);
            List<Int64> skill_action_execution_infos = new List<Int64>();

            ParseParam_NOTIFY_SKILL_EXECUTION(Params, ref skill_id, ref skill_type, ref action_type, ref skill_action_execution_infos );

            // How the tail is read and formatted is decided by
            // SkillActionParam.MakeGamePlayLog_SkillAction, based on action_type. This method only
            // splits the header from the tail.
            string skill_action = SkillActionParam.MakeGamePlayLog_SkillAction(action_type, skill_action_execution_infos);

            string ret = string.Format("SkillID={0} SkillType={1}  SkillActon = {2}", skill_id, skill_type, skill_action);
            return ret;
        }


        /// <summary>
        /// NOTIFY_ITEM_EXECUTION
        /// </summary>
        public static List<Int64> MakeParam_NOTIFY_ITEM_SKILL_EXECUTION(Int64 UserID,int GroupID,GDE_ItemGrade ItemGrade)
        {
            // The layout is [UserID, GroupID, ItemGrade], with the grade stored as its int value.
            gParams.Clear();
            gParams.Add(UserID);
            gParams.Add(GroupID);
            gParams.Add((int)ItemGrade);
            return gParams;
        }
        public static void ParseParam_NOTIFY_ITEM_SKILL_EXECUTION(List<Int64> Params, ref Int64 UserID, ref int GroupID, ref GDE_ItemGrade ItemGrade)
        {
            UserID = Params[0];
            GroupID = (int)Params[1];
            ItemGrade = (GDE_ItemGrade)(int)Params[2];
        }

        /// <summary>
        /// NOTIFY_PLAYER_BUFF_EFFECT
        /// </summary>
        public static List<Int64> MakeParam_NOTIFY_PLAYER_BUFF_EFFECT(Int64 who, int buff_id, int buff_grade) {
            // NOTIFY_PLAYER_BUFF_EFFECT sends three slots: [who, buff_id, buff_grade].
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(buff_id);
            gParams.Add(buff_grade);
            return gParams;
        }
        public static void ParseParam_NOTIFY_PLAYER_BUFF_EFFECT(List<Int64> Params, ref Int64 who, ref int buff_id, ref int buff_grade) {
            who        = (int)Params[0];
            buff_id    = (int)Params[1];
            buff_grade = (int)Params[2];
        }
        public static string MakeGamePlayLog_NOTIFY_PLAYER_BUFF_EFFECT(List<Int64> Params) {
            Int64 who = 0;
            int buff_id = 0;
            int buff_grade = 0;
            ParseParam_NOTIFY_PLAYER_BUFF_EFFECT(Params, ref who, ref buff_id, ref buff_grade );

            string ret = string.Format("Who={0} BuffID={1} BuffGrade={2}", who, buff_id, buff_grade );
            return ret;
        }

        /// <summary>
        /// NOTIFY_BLOCK_BUFF_EFFECT
        /// </summary>
        public static List<Int64> MakeParam_NOTIFY_BLOCK_BUFF_EFFECT(int block_id, int buff_id, int buff_grade) {
            // NOTIFY_BLOCK_BUFF_EFFECT uses the same shape as the player version, but with a block
            // ID in slot 0: [block_id, buff_id, buff_grade].
            gParams.Clear();
            gParams.Add(block_id);
            gParams.Add(buff_id);
            gParams.Add(buff_grade);
            return gParams;
        }
        public static void ParseParam_NOTIFY_BLOCK_BUFF_EFFECT(List<Int64> Params, ref int block_id, ref int buff_id, ref int buff_grade) {
            block_id   = (int)Params[0];
            buff_id    = (int)Params[1];
            buff_grade = (int)Params[2];
        }
        public static string MakeGamePlayLog_NOTIFY_BLOCK_BUFF_EFFECT(List<Int64> Params) {
            int block_id = 0;
            int buff_id = 0;
            int buff_grade = 0;
            ParseParam_NOTIFY_BLOCK_BUFF_EFFECT(Params, ref block_id, ref buff_id, ref buff_grade );

            string ret = string.Format("BlockID={0} BuffID={1} BuffGrade={2}", block_id, buff_id, buff_grade );
            return ret;
        }

        /// <summary>
        /// USE_ACTIVE_SKILL
        /// </summary>
        public static List<Int64> MakeParam_USE_ACTIVE_SKILL(Int64 Who, int active_skill_blockid , Int64 starcard_inst_id )
        {
            // The layout is [Who, active_skill_blockid, starcard_inst_id]. The star card instance
            // ID keeps full Int64 width.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(active_skill_blockid);
            gParams.Add(starcard_inst_id);
            return gParams;
        }
        public static void ParseParam_USE_ACTIVE_SKILL(List<Int64> Params, ref Int64 Who, ref int active_skill_blockid, ref Int64 starcard_inst_id)
        {
            Who                   = Params[0];
            active_skill_blockid  = (int)Params[1];
            starcard_inst_id      = (Int64)Params[2];
        }

        public static string MakeGamePlayLog_USE_ACTIVE_SKILL(List<Int64> Params)
        {
            Int64 who = 0;
            int active_skill_blockid = 0;
            Int64 starcard_inst_id = 0;
            ParseParam_USE_ACTIVE_SKILL(Params, ref who , ref active_skill_blockid , ref starcard_inst_id);

            string ret = string.Format("Who={0} active_skill_blockid={1} starcard_inst_id ={2} ", who, active_skill_blockid, starcard_inst_id);
            return ret;
        }



        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Skill(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_SKILL is logged through the SKILL_MSG builder. IDs in the skill range
            // without a case return the empty string.
            case GameOperationID.BEGIN_OPT_SKILL:
                ret = MakeGamePlayLog_SKILL_MSG(array_param);
                break;
            case GameOperationID.TELEPORT_PLAYER_SKILL:
                ret = MakeGamePlayLog_TELEPORT_PLAYER_SKILL(array_param);
                break;
            case GameOperationID.NOTIFY_SKILL_EXECUTION:
                ret = MakeGamePlayLog_NOTIFY_SKILL_EXECUTION(array_param);
                break;
            case GameOperationID.NOTIFY_PLAYER_BUFF_EFFECT:
                ret = MakeGamePlayLog_NOTIFY_PLAYER_BUFF_EFFECT(array_param);
                break;
            case GameOperationID.NOTIFY_BLOCK_BUFF_EFFECT:
                ret = MakeGamePlayLog_NOTIFY_BLOCK_BUFF_EFFECT(array_param);
                break;
            case GameOperationID.USE_ACTIVE_SKILL:
                ret = MakeGamePlayLog_USE_ACTIVE_SKILL(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_RESORT : 開発場操作

        /// <summary>
        /// BUILD_RESORT
        /// </summary>
        public static List<Int64> MakeParam_BUILD_RESORT(Int64 Who, int BlockID) {
            // BUILD_RESORT sends two slots: [Who, BlockID].
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(BlockID);
            return gParams;
        }
        public static void ParseParam_BUILD_RESORT(List<Int64> Params, ref Int64 Who, ref int BlockID) {
            Who         = Params[0];
            BlockID     = (int)Params[1];
        }
        public static string MakeGamePlayLog_BUILD_RESORT(List<Int64> Params) {
            Int64 Who = 0;
            int BlockID = 0;
            ParseParam_BUILD_RESORT(Params, ref Who, ref BlockID);

            string ret = string.Format("Who={0} BlockID = {1}", Who, BlockID);
            return ret;
        }

        /// <summary>
        /// DISPOSAL_RESORT
        /// </summary>
        public static List<Int64> MakeParam_DISPOSAL_RESORT(List<int> BlockIDs) {
            // There is no count slot. Every slot is a block ID, the same as DISPOSAL_CONCERTHALL.
            gParams.Clear();
            for (int i = 0; i < BlockIDs.Count; i++) gParams.Add(BlockIDs[i]);
            return gParams;
        }
        public static void ParseParam_DISPOSAL_RESORT(List<Int64> Params, ref List<int> BlockIDs) {
            // The decoded IDs are appended to the caller's list without clearing it first.
            for (int i = 0; i < Params.Count; i++) BlockIDs.Add((int)Params[i]);
        }
        public static string MakeGamePlayLog_DISPOSAL_RESORT(List<Int64> Params) {
            List<int> BlockIDs = new List<int>();
            ParseParam_DISPOSAL_RESORT(Params, ref BlockIDs);

            string ret = string.Format("BlockIDs = {0}", common.util.convert.ConvertIntArrayToString(BlockIDs.ToArray()));
            return ret;
        }


        /// <summary>
        /// TRANSFER_RESORT
        /// </summary>
        public static List<Int64> MakeParam_TRANSFER_RESORT(Int64 WhoID, Int64 WhoToID, int SelfBlockID) {
            // The layout is [WhoID, WhoToID, SelfBlockID], matching TRANSFER_CONCERTHALL.
            gParams.Clear();
            gParams.Add(WhoID);
            gParams.Add(WhoToID);
            gParams.Add(SelfBlockID);
            return gParams;
        }
        public static void ParseParam_TRANSFER_RESORT(List<Int64> Params, ref Int64 WhoID, ref Int64 WhoToID, ref int SelfBlockID) {
            WhoID       = Params[0];
            WhoToID     = (int)Params[1];
            SelfBlockID = (int)Params[2];
        }
        public static string MakeGamePlayLog_TRANSFER_RESORT(List<Int64> Params) {
            Int64 WhoID = 0;
            Int64 WhoToID = 0;
            int SelfBlockID = 0;
            ParseParam_TRANSFER_RESORT(Params, ref WhoID, ref WhoToID, ref SelfBlockID);

            string ret = string.Format("Who={0} WhoTo = {1} SelfBlockID = {2}", WhoID, WhoToID, SelfBlockID);
            return ret;
        }

        /// <summary>
        /// UPDATE_RESORT_VISIT_COUNT
        /// </summary>
        public static List<Int64> MakeParam_UPDATE_RESORT_VISIT_COUNT(int BlockID, int VisitCount, int PowerUpCount) {
            // The layout is [BlockID, VisitCount, PowerUpCount]. All three are narrowed back to
            // int on read.
            gParams.Clear();
            gParams.Add(BlockID);
            gParams.Add(VisitCount);
            gParams.Add(PowerUpCount);
            return gParams;
        }
        public static void ParseParam_UPDATE_RESORT_VISIT_COUNT(List<Int64> Params, ref int BlockID, ref int VisitCount, ref int PowerUpCount) {
            BlockID       = (int)Params[0];
            VisitCount    = (int)Params[1];
            PowerUpCount  = (int)Params[2];
        }
        public static string MakeGamePlayLog_UPDATE_RESORT_VISIT_COUNT(List<Int64> Params) {
            int BlockID = 0;
            int VisitCount = 0;
            int PowerUpCount = 0;
            ParseParam_UPDATE_RESORT_VISIT_COUNT(Params, ref BlockID, ref VisitCount, ref PowerUpCount);

            string ret = string.Format("Block={0} VisitCount ={1} PowerUpCount ={2}", BlockID, VisitCount, PowerUpCount);
            return ret;
        }
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Resort(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_RESORT is logged as BUILD_RESORT. Other resort-range IDs without a case
            // return the empty string.
            case GameOperationID.BEGIN_OPT_RESORT:
                ret = MakeGamePlayLog_BUILD_RESORT(array_param);
                break;
            case GameOperationID.DISPOSAL_RESORT:
                ret = MakeGamePlayLog_DISPOSAL_RESORT(array_param);
                break;
            case GameOperationID.TRANSFER_RESORT:
                ret = MakeGamePlayLog_TRANSFER_RESORT(array_param);
                break;
            case GameOperationID.UPDATE_RESORT_VISIT_COUNT:
                ret = MakeGamePlayLog_UPDATE_RESORT_VISIT_COUNT(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_MONEY : マネー操作

        /// <summary>
        /// GIVE_MONEY
        /// </summary>
        public static List<Int64> MakeParam_GIVE_MONEY(WhatMoney MoneyReason, List<TakeGiveMoneyInfo> To) {
            // The layout is [reason, count], followed by four slots per recipient in the order
            // Who, Amount, Money, TotalMoney. Two recipients give 2 + 2×4 = 10 slots. The reason
            // is stored as its int value.
            gParams.Clear();
            gParams.Add((int)MoneyReason);
            gParams.Add(To.Count);
            for (int i = 0; i < To.Count; i++) {
                gParams.Add(To[i].Who);
                gParams.Add(To[i].Amount);
                gParams.Add(To[i].Money);
                gParams.Add(To[i].TotalMoney);
            }
            return gParams;
        }
        public static void ParseParam_GIVE_MONEY(List<Int64> Params, ref WhatMoney MoneyReason, ref List<TakeGiveMoneyInfo> To) {

            // A running index walks the list, so recipient i starts at slot 2 + 4i. Entries are
            // appended to To without clearing it. A count larger than the data that follows makes
            // the indexer throw part way through.
            int param_index     = 0;
            MoneyReason         = (WhatMoney)Params[param_index++];
            int elements        = (int)Params[param_index++];
            for (int i = 0; i < elements; i++) {
                TakeGiveMoneyInfo info = new TakeGiveMoneyInfo();
                info.Who        = Params[param_index++];
                info.Amount     = Params[param_index++];
                info.Money      = Params[param_index++];
                info.TotalMoney = Params[param_index++];
                To.Add(info);
            }
        }
        public static string MakeGamePlayLog_GIVE_MONEY(List<Int64> Params) {
            WhatMoney MoneyReason = WhatMoney.NONE;
            List<TakeGiveMoneyInfo> To = new List<TakeGiveMoneyInfo>();
            ParseParam_GIVE_MONEY(Params, ref MoneyReason, ref To);

            // Each recipient becomes "( Who = …, Amount = … , Money =…, TotalMoney =… ) ,". The
            // whole list is wrapped in "To [ " and " ] ", so no recipients gives "To [  ] ".
            string ret_txt = "To [ " ;
            for (int i = 0; i < To.Count; i++) {
                ret_txt += string.Format("( Who = {0}, Amount = {1} , Money ={2}, TotalMoney ={3} ) ,", To[i].Who , To[i].Amount , To[i].Money , To[i].TotalMoney);
            }
            ret_txt += " ] ";
            string ret = string.Format("Reason = {0} {1}", MoneyReason, ret_txt);
            return ret;
        }

        /// <summary>
        /// TAKE_MONEY
        /// </summary>
        public static List<Int64> MakeParam_TAKE_MONEY(WhatMoney MoneyReason, List<TakeGiveMoneyInfo> From) {
            // TAKE_MONEY uses the same reason, count and four-slots-per-entry layout as
            // GIVE_MONEY. Only the operation ID tells them apart.
            gParams.Clear();
            gParams.Add((int)MoneyReason);
            gParams.Add(From.Count);
            for (int i = 0; i < From.Count; i++) {
                gParams.Add(From[i].Who);
                gParams.Add(From[i].Amount);
                gParams.Add(From[i].Money);
                gParams.Add(From[i].TotalMoney);
            }
            return gParams;
        }
        public static void ParseParam_TAKE_MONEY(List<Int64> Params, ref WhatMoney MoneyReason, ref List<TakeGiveMoneyInfo> From) {

            int param_index = 0;
            MoneyReason             = (WhatMoney)Params[param_index++];
            int elements            = (int)Params[param_index++];
            for (int i = 0; i < elements; i++) {
                TakeGiveMoneyInfo info = new TakeGiveMoneyInfo();
                info.Who        = Params[param_index++];
                info.Amount     = Params[param_index++];
                info.Money      = Params[param_index++];
                info.TotalMoney = Params[param_index++];
                From.Add(info);
            }
        }
        public static string MakeGamePlayLog_TAKE_MONEY(List<Int64> Params) {
            WhatMoney MoneyReason = WhatMoney.NONE;
            List<TakeGiveMoneyInfo> From = new List<TakeGiveMoneyInfo>();
            ParseParam_TAKE_MONEY(Params, ref MoneyReason, ref From);

            string ret_txt = "From [ " ;
            for (int i = 0; i < From.Count; i++) {
                ret_txt += string.Format("( Who = {0}, Amount = {1} , Money ={2}, TotalMoney ={3} ) ,", From[i].Who, From[i].Amount, From[i].Money , From[i].TotalMoney);
            }
            ret_txt += " ] ";
            string ret = string.Format("Reason = {0} {1}",  MoneyReason, ret_txt);
            return ret;
        }

        /// <summary>
        /// TAKEGIVE_MONEY
        /// </summary>
        public static List<Int64> MakeParam_TAKEGIVE_MONEY(WhatMoney MoneyReason, List<TakeGiveMoneyInfo> From, List<TakeGiveMoneyInfo> To) {
            // The list has two counted blocks: [reason, fromCount, 4×from…, toCount, 4×to…]. For
            // one payer and two receivers, slot 1 is 1, slots 2..5 hold the payer, slot 6 is 2 and
            // slots 7..14 hold the receivers, for 15 slots in all.
            gParams.Clear();
            gParams.Add((int)MoneyReason);
            gParams.Add(From.Count);
            for (int i = 0; i < From.Count; i++) {
                gParams.Add(From[i].Who);
                gParams.Add(From[i].Amount);
                gParams.Add(From[i].Money);
                gParams.Add(From[i].TotalMoney);
            }
            gParams.Add(To.Count);
            for (int i = 0; i < To.Count; i++) {
                gParams.Add(To[i].Who);
                gParams.Add(To[i].Amount);
                gParams.Add(To[i].Money);
                gParams.Add(To[i].TotalMoney);
            }
            return gParams;
        }
        public static void ParseParam_TAKEGIVE_MONEY(List<Int64> Params, ref WhatMoney MoneyReason, ref List<TakeGiveMoneyInfo> From, ref List<TakeGiveMoneyInfo> To) {

            int param_index = 0;
            MoneyReason             = (WhatMoney)Params[param_index++];
            int elements            = (int)Params[param_index++];
            for (int i = 0; i < elements; i++) {
                TakeGiveMoneyInfo info = new TakeGiveMoneyInfo();
                info.Who        = Params[param_index++];
                info.Amount     = Params[param_index++];
                info.Money      = Params[param_index++];
                info.TotalMoney = Params[param_index++];
                From.Add(info);
            }

            // The second count sits right after the last From entry, so its position depends on
            // the first count. Changing the From entry size means changing the offset of
            // everything after it.
            elements = (int)Params[param_index++];
            for (int i = 0; i < elements; i++) {
                TakeGiveMoneyInfo info = new TakeGiveMoneyInfo();
                info.Who        = Params[param_index++];
                info.Amount     = Params[param_index++];
                info.Money      = Params[param_index++];
                info.TotalMoney = Params[param_index++];
                To.Add(info);
            }
        }
        public static string MakeGamePlayLog_TAKEGIVE_MONEY(List<Int64> Params) {
            WhatMoney MoneyReason = WhatMoney.NONE;
            List<TakeGiveMoneyInfo> From = new List<TakeGiveMoneyInfo>();
            List<TakeGiveMoneyInfo> To = new List<TakeGiveMoneyInfo>();
            ParseParam_TAKEGIVE_MONEY(Params, ref MoneyReason, ref From , ref To);

            string ret_txt1 = "From [ " ;
            for (int i = 0; i < From.Count; i++) {
                ret_txt1 += string.Format("( Who = {0}, Amount = {1} , Money ={2}, TotalMoney ={3} ) ,", From[i].Who, From[i].Amount, From[i].Money, From[i].TotalMoney);
            }
            ret_txt1 += " ] ";

            string ret_txt2 = "To [ " ;
            for (int i = 0; i < To.Count; i++) {
                ret_txt2 += string.Format("( Who = {0}, Amount = {1} , Money ={2}, TotalMoney ={3} ) ,", To[i].Who, To[i].Amount, To[i].Money, To[i].TotalMoney);
            }
            ret_txt2 += " ] ";


            // The output holds the reason and then both bracketed blocks. For example, "Reason = …
            // From [ (…) , ]  To [ (…) , (…) , ] ".
            string ret = string.Format("Reason = {0} {1} {2}", MoneyReason , ret_txt1 , ret_txt2 );
            return ret;
        }



        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_Money(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_MONEY is logged as GIVE_MONEY. Money-range IDs with no case return the
            // empty string.
            case GameOperationID.BEGIN_OPT_MONEY:
                ret = MakeGamePlayLog_GIVE_MONEY(array_param);
                break;
            case GameOperationID.TAKE_MONEY:
                ret = MakeGamePlayLog_TAKE_MONEY(array_param);
                break;
            case GameOperationID.TAKEGIVE_MONEY:
                ret = MakeGamePlayLog_TAKEGIVE_MONEY(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_MOVEPLAYER : 人移動操作

        /// <summary>
        /// MOVEPLAYER
        /// </summary>
        public static List<Int64> MakeParam_MOVEPLAYER(WhyMove MoveReason, Int64 Who, int DestBlockID, List<MovePassEvent> ListPassEvts) {
            // The layout is [reason, Who, DestBlockID, count], followed by three slots per pass
            // event: BlockID, EvtType, first extra parameter. Two events give 4 + 2×3 = 10 slots.
            gParams.Clear();
            gParams.Add((int)MoveReason);
            gParams.Add(Who);
            gParams.Add(DestBlockID);

            gParams.Add(ListPassEvts.Count);
            for( int i = 0; i < ListPassEvts.Count ; i++)
            {
                gParams.Add(ListPassEvts[i].BlockID);
                gParams.Add((int)ListPassEvts[i].EvtType);
                // Only the first element of each event's ExtraParams is sent, and the rest are
                // dropped. Every event must have at least one extra parameter, or the indexer
                // throws.
                gParams.Add(ListPassEvts[i].ExtraParams[0]);
            }
            return gParams;
        }
        public static void ParseParam_MOVEPLAYER(List<Int64> Params, ref WhyMove MoveReason, ref Int64 Who, ref int DestBlockID, ref List<MovePassEvent> ListPassEvts) {
            ListPassEvts.Clear();

            MoveReason  = (WhyMove)(int)Params[0];
            Who         = Params[1];
            DestBlockID = (int)Params[2];
            int count   = (int)Params[3];
            for (int i = 0; i < count; i++)
            {
                // The index 3 + (3i + 1) simplifies to 4 + 3i. Event 0 uses slots 4, 5 and 6, and
                // event 1 uses slots 7, 8 and 9. The three offsets must stay in step with the
                // three Adds in MakeParam.
                int _blockid                            = (int)Params[3 + (3*i + 1)];
                MovePassEventType _event_type           = (MovePassEventType)(int)Params[3 + (3*i + 2)];
                // The extra parameter is narrowed to int and then put back into a one-element
                // list. The rebuilt event therefore has exactly one extra parameter, whatever the
                // sender had.
                int _event_param                        = (int)Params[3 + (3*i + 3)];

                ListPassEvts.Add(new MovePassEvent( _blockid, _event_type, new List<long>() { _event_param }));
            }
        }
        public static string MakeGamePlayLog_MOVEPLAYER(List<Int64> Params) {
            WhyMove MoveReason = WhyMove.NONE;
            Int64 Who = 0;
            int DestBlockID = 0;
            List<MovePassEvent> ListPassEvts = new List<MovePassEvent>();
            ParseParam_MOVEPLAYER(Params, ref MoveReason, ref Who, ref DestBlockID, ref ListPassEvts);

            // Only the number of pass events is logged. Their blocks and types do not appear in
            // the text.
            string ret = string.Format("Who = {0} Reason={1} DestBlock = {2} PassEventCount={3}", Who, MoveReason, DestBlockID , ListPassEvts.Count  );
            return ret;
        }


        /// <summary>
        /// MOVEPLAYER_DIRECT
        /// </summary>
        public static List<Int64> MakeParam_MOVEPLAYER_DIRECT(WhyMove MoveReason, Int64 Who, int DestBlockID) {
            // MOVEPLAYER_DIRECT sends the first three slots of MOVEPLAYER, [reason, Who,
            // DestBlockID], with no event list after them.
            gParams.Clear();
            gParams.Add((int)MoveReason);
            gParams.Add(Who);
            gParams.Add(DestBlockID);
            return gParams;
        }
        public static void ParseParam_MOVEPLAYER_DIRECT(List<Int64> Params, ref WhyMove MoveReason, ref Int64 Who, ref int DestBlockID) {
            MoveReason  = (WhyMove)(int)Params[0];
            Who         = Params[1];
            DestBlockID = (int)Params[2];
        }
        public static string MakeGamePlayLog_MOVEPLAYER_DIRECT(List<Int64> Params) {
            WhyMove MoveReason = WhyMove.NONE;
            Int64 Who = 0;
            int DestBlockID = 0;
            ParseParam_MOVEPLAYER_DIRECT(Params, ref MoveReason, ref Who, ref DestBlockID);

            string ret = string.Format("Who = {0} Reason={1} DestBlock = {2}", Who, MoveReason, DestBlockID);
            return ret;
        }


        /// <summary>
        /// MOVEPLAYER_IMMEDIATELY
        /// </summary>
        public static List<Int64> MakeParam_MOVEPLAYER_IMMEDIATELY(Int64 Who, int DestBlockID) {
            // MOVEPLAYER_IMMEDIATELY sends two slots, [Who, DestBlockID], and carries no move
            // reason.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(DestBlockID);
            return gParams;
        }
        public static void ParseParam_MOVEPLAYER_IMMEDIATELY(List<Int64> Params, ref Int64 Who, ref int DestBlockID) {
            Who         = Params[0];
            DestBlockID = (int)Params[1];
        }
        public static string MakeGamePlayLog_MOVEPLAYER_IMMEDIATELY(List<Int64> Params) {
            Int64 Who = 0;
            int DestBlockID = 0;
            ParseParam_MOVEPLAYER_IMMEDIATELY(Params, ref Who, ref DestBlockID);

            string ret = string.Format("Who = {0} DestBlock = {1}", Who, DestBlockID);
            return ret;
        }

        /// <summary>
        /// SET_WORLD_TOUR_COUNT
        /// </summary>
        public static List<Int64> MakeParam_SET_WORLD_TOUR_COUNT(Int64 Who,int TourCount ) {
            // The layout is [Who, TourCount].
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(TourCount);
            return gParams;
        }
        public static void ParseParam_SET_WORLD_TOUR_COUNT(List<Int64> Params, ref Int64 Who, ref int TourCount) {
            Who         = Params[0];
            TourCount   = (int)Params[1];
        }
        public static string MakeGamePlayLog_SET_WORLD_TOUR_COUNT(List<Int64> Params) {
            Int64 Who = 0;
            int TourCount = 0;
            ParseParam_SET_WORLD_TOUR_COUNT(Params, ref Who, ref TourCount);

            string ret = string.Format("Who = {0} TourCount = {1}", Who, TourCount);
            return ret;
        }
        
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_MovePlayer(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_MOVEPLAYER is logged as a full MOVEPLAYER. The direct, immediate and
            // tour-count operations have their own cases.
            case GameOperationID.BEGIN_OPT_MOVEPLAYER:
                ret = MakeGamePlayLog_MOVEPLAYER(array_param);
                break;
            case GameOperationID.MOVEPLAYER_DIRECT:
                ret = MakeGamePlayLog_MOVEPLAYER_DIRECT(array_param);
                break;
            case GameOperationID.MOVEPLAYER_IMMEDIATELY:
                ret = MakeGamePlayLog_MOVEPLAYER_IMMEDIATELY(array_param);
                break;
            case GameOperationID.SET_WORLD_TOUR_COUNT:
                ret = MakeGamePlayLog_SET_WORLD_TOUR_COUNT(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region BEGIN_OPT_SYSTEM : System操作

        /// <summary>
        /// SYSTEM_MSG
        /// </summary>
        public static List<Int64> MakeParam_SYSTEM_MSG(Int64 Who, SystemMessageID MsgID) {
            // The layout is [Who, MsgID], with the message ID stored as its int value and cast
            // back through int.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add((int)MsgID);
            return gParams;
        }
        public static void ParseParam_SYSTEM_MSG(List<Int64> Params, ref Int64 Who, ref SystemMessageID MsgID) {
            Who   = Params[0];
            MsgID = (SystemMessageID)(int)Params[1];
        }
        public static string MakeGamePlayLog_SYSTEM_MSG(List<Int64> Params) {
            Int64 Who = 0;
            SystemMessageID MsgID = SystemMessageID.NONE;
            ParseParam_SYSTEM_MSG(Params, ref Who, ref MsgID);

            string ret = string.Format("Who = {0} MsgID = {1}", Who ,MsgID);
            return ret;
        }

        /// <summary>
        /// PLAYER_TURN_START
        /// </summary>
        public static List<Int64> MakeParam_PLAYER_TURN_START(Int64 Who, int TurnNo) {
            // The layout is [Who, TurnNo]. The log labels the turn as "TunrNo".
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(TurnNo);
            return gParams;
        }
        public static void ParseParam_PLAYER_TURN_START(List<Int64> Params, ref Int64 Who, ref int TurnNo) {
            Who    = Params[0];
            TurnNo = (int)Params[1];
        }
        public static string MakeGamePlayLog_PLAYER_TURN_START(List<Int64> Params) {
            Int64 Who = 0;
            int TurnNo = 0;
            ParseParam_PLAYER_TURN_START(Params, ref Who, ref TurnNo);

            string ret = string.Format("Who = {0} TunrNo={1}", Who, TurnNo);
            return ret;
        }


        /// <summary>
        /// PLAYER_BANKRUPTCY
        /// </summary>
        public static List<Int64> MakeParam_PLAYER_BANKRUPTCY(Int64 Who) {
            // PLAYER_BANKRUPTCY sends one slot: [Who].
            gParams.Clear();
            gParams.Add(Who);
            return gParams;
        }
        public static void ParseParam_PLAYER_BANKRUPTCY(List<Int64> Params, ref Int64 Who) {
            Who = Params[0];
        }
        public static string MakeGamePlayLog_PLAYER_BANKRUPTCY(List<Int64> Params) {
            Int64 Who = 0;
            ParseParam_PLAYER_BANKRUPTCY(Params, ref Who);

            string ret = string.Format("Who={0}", Who);
            return ret;
        }

        /// <summary>
        ///  DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY
        /// </summary>
        public static List<Int64> MakeParam_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(Int64 Who, Int64 AfterMoney, Int64 AfterTotalMoney, List<int> OwnBlockIDs) {
            // Three fixed slots [Who, AfterMoney, AfterTotalMoney] are followed by the player's
            // block IDs, with no count slot. A player with no blocks gives exactly three slots.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(AfterMoney);
            gParams.Add(AfterTotalMoney);
            for (int i = 0; i < OwnBlockIDs.Count; i++)gParams.Add(OwnBlockIDs[i]);
            return gParams;
        }
        public static void ParseParam_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(List<Int64> Params, ref Int64 Who, ref Int64 AfterMoney, ref Int64 AfterTotalMoney, ref List<int> OwnBlockIDs) {
            OwnBlockIDs.Clear();
            Who             = Params[0];
            AfterMoney      = Params[1];
            AfterTotalMoney = Params[2];
            // Every slot from index 3 to the end is one block ID. The list is cleared before these
            // are added.
            for (int i = 3; i < Params.Count; i++) OwnBlockIDs.Add((int)Params[i]);
        }
        public static string MakeGamePlayLog_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(List<Int64> Params)
        {
            Int64 Who = 0;
            Int64 AfterMoney = 0;
            Int64 AfterTotalMoney = 0;
            List<int> OwnBlockIDs = new List<int>();
            ParseParam_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(Params, ref Who, ref AfterMoney, ref AfterTotalMoney, ref OwnBlockIDs);

            // The decoded block IDs are not part of the log text. Only the player and the two
            // money values are printed.
            string ret = string.Format("Who={0} AfterMoney ={1} , AfterTotalMoney ={2}", Who, AfterMoney, AfterTotalMoney );
            return ret;
        }

        /// <summary>
        ///  OPEN_FESTIVAL
        /// </summary>
        public static List<Int64> MakeParam_OPEN_FESTIVAL(List<int> FestivalBlocks) {
            // There is no count slot. Every slot is one festival block.
            gParams.Clear();
            for(int i = 0; i < FestivalBlocks.Count; i++)
            {
                gParams.Add(FestivalBlocks[i]);
            }
            return gParams;
        }
        public static void ParseParam_OPEN_FESTIVAL(List<Int64> Params, ref List<int> FestivalBlocks) {
            FestivalBlocks.Clear();
            for (int i = 0; i < Params.Count; i++) {
                FestivalBlocks.Add((int)Params[i]);
            }
        }
        public static string MakeGamePlayLog_OPEN_FESTIVAL(List<Int64> Params) {
            List<int> FestivalBlocks = new List<int>();
            ParseParam_OPEN_FESTIVAL(Params, ref FestivalBlocks);

            string ret = string.Format("Block Count ={0}", FestivalBlocks.Count);
            return ret;
        }


        /// <summary>
        ///  ENDGAME_RESULT
        /// </summary>
        public static List<Int64> MakeParam_ENDGAME_RESULT(List<Int64> WinnerList, List<Int64> TotalMoneyList , List<int> TotalConcertCount) {
            // The layout is a count N, then N winners, then the money and concert lists with no
            // counts of their own. For N = 2 the list is [2, w1, w2, m1, m2, c1, c2]. The decoder
            // reads N values from each part, so all three input lists must have the same length.
            gParams.Clear();

            gParams.Add(WinnerList.Count);
            gParams.AddRange(WinnerList);
            gParams.AddRange(TotalMoneyList);
            for (int i = 0; i < TotalConcertCount.Count; i++) gParams.Add(TotalConcertCount[i]);
            return gParams;
        }
        public static void ParseParam_ENDGAME_RESULT(List<Int64> Params, ref List<Int64> WinnerList, ref List<Int64> TotalMoneyList, ref List<int> TotalConcertCount) {

            int index                   = 0;
            // This one count is reused for all three loops. Extra slots beyond 1 + 3N are ignored,
            // and too few slots make the indexer throw.
            int elements                = (int)Params[index++];
            WinnerList.Clear();
            for (int i = 0; i < elements; i++) {
                WinnerList.Add(Params[index++]);
            }

            TotalMoneyList.Clear();
            for (int i = 0; i < elements; i++) {
                TotalMoneyList.Add(Params[index++]);
            }

            TotalConcertCount.Clear();
            for (int i = 0; i < elements; i++) {
                TotalConcertCount.Add((int)Params[index++]);
            }

        }
        public static string MakeGamePlayLog_ENDGAME_RESULT(List<Int64> Params) {
            List<Int64> WinnerList = new List<Int64>();
            List<Int64> TotalMoneyList = new List<Int64>();
            List<int> TotalConcertCount = new List<int>();
            ParseParam_ENDGAME_RESULT(Params, ref WinnerList, ref TotalMoneyList , ref TotalConcertCount);

            string ret_txt = "";
            for (int i = 0; i < WinnerList.Count; i++) 
            {
                // Only the winners are logged, joined by commas with no trailing comma. For
                // example, winners 3 and 7 give "WinList =3,7".
                ret_txt += WinnerList[i];
                if (i != (WinnerList.Count - 1) ) ret_txt += ",";
            }

            string ret = string.Format("WinList ={0}", ret_txt);
            return ret;
        }

        /// <summary>
        ///  ENDGAME_WARNING_RESORT
        /// </summary>
        public static List<Int64> MakeParam_ENDGAME_WARNING_RESORT(Int64 who, int BlockID) {
            // The layout is [who, BlockID].
            gParams.Clear();
            gParams.Add(who);
            gParams.Add(BlockID);
            return gParams;
        }
        public static void ParseParam_ENDGAME_WARNING_RESORT(List<Int64> Params, ref Int64 who, ref int BlockID) {
            who     = Params[0];
            BlockID = (int)Params[1];
        }
        public static string MakeGamePlayLog_ENDGAME_WARNING_RESORT(List<Int64> Params) {
            Int64 who = 0;
            int BlockID = 0;
            ParseParam_ENDGAME_WARNING_RESORT(Params, ref who, ref BlockID);

            string ret = string.Format(" Resort who={0} BlockID ={1}", who, BlockID);
            return ret;
        }

        /// <summary>
        ///  ENDGAME_WARNING_DOME_6
        /// </summary>
        public static List<Int64> MakeParam_ENDGAME_WARNING_DOME_6(Int64 who) {
            // ENDGAME_WARNING_DOME_6 sends one slot: [who].
            gParams.Clear();
            gParams.Add(who);
            return gParams;
        }
        public static void ParseParam_ENDGAME_WARNING_DOME_6(List<Int64> Params, ref Int64 who) {
            who = (int)Params[0];
        }
        public static string MakeGamePlayLog_ENDGAME_WARNING_DOME_6(List<Int64> Params) {
            Int64 who = 0;
            ParseParam_ENDGAME_WARNING_DOME_6(Params, ref who);

            string ret = string.Format("Dome Owner = {0}", who);
            return ret;
        }

        /// <summary>
        ///  ENDGAME_WARNING_MONOPOLY_3
        /// </summary>
        public static List<Int64> MakeParam_ENDGAME_WARNING_MONOPOLY_3(Int64 who, List<int> Blocks) {
            // The layout is who followed by the block IDs, with no count slot.
            gParams.Clear();
            gParams.Add(who);
            for (int i = 0; i < Blocks.Count; i++)gParams.Add(Blocks[i]);
            return gParams;
        }
        public static void ParseParam_ENDGAME_WARNING_MONOPOLY_3(List<Int64> Params, ref Int64 who, ref List<int> Blocks) {
            who     = Params[0];
            // Every slot after index 0 is a block ID. The IDs are appended to the caller's list
            // without clearing it.
            for (int i = 1; i < Params.Count; i++) Blocks.Add((int)Params[i]);
        }
        public static string MakeGamePlayLog_ENDGAME_WARNING_MONOPOLY_3(List<Int64> Params) {
            Int64 who = 0;
            List<int> Blocks = new List<int>();
            ParseParam_ENDGAME_WARNING_MONOPOLY_3(Params, ref who, ref Blocks); 

            string ret = string.Format("Who = {0} Blocks ={1}", who , common.util.convert.ConvertIntArrayToString(Blocks.ToArray()) );
            return ret;
        }
        /// <summary>
        /// 渡されたぱらめーたたちをログデータにする
        /// </summary>
        public static string MakeGamePlayLog_System(GameOperationID OptID, List<Int64> array_param) {
            string ret = "";
            switch (OptID) {
            // BEGIN_OPT_SYSTEM is logged as SYSTEM_MSG. The remaining cases cover turn start,
            // bankruptcy, festival and the end-of-game messages.
            case GameOperationID.BEGIN_OPT_SYSTEM:
                ret = MakeGamePlayLog_SYSTEM_MSG(array_param);
                break;
            case GameOperationID.PLAYER_TURN_START:
                ret = MakeGamePlayLog_PLAYER_TURN_START(array_param);
                break;
            case GameOperationID.PLAYER_BANKRUPTCY:
                ret = MakeGamePlayLog_PLAYER_BANKRUPTCY(array_param);
                break;
            case GameOperationID.DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY:
                ret = MakeGamePlayLog_DISPOSAL_ALL_BLOCKS_FOR_BANKRUPTCY(array_param);
                break;
            case GameOperationID.OPEN_FESTIVAL:
                ret = MakeGamePlayLog_OPEN_FESTIVAL(array_param);
                break;
            case GameOperationID.ENDGAME_RESULT:
                ret = MakeGamePlayLog_ENDGAME_RESULT(array_param);
                break;
            case GameOperationID.ENDGAME_WARNING_RESORT:
                ret = MakeGamePlayLog_ENDGAME_WARNING_RESORT(array_param);
                break;
            case GameOperationID.ENDGAME_WARNING_DOME_6:
                ret = MakeGamePlayLog_ENDGAME_WARNING_DOME_6(array_param);
                break;
            case GameOperationID.ENDGAME_WARNING_MONOPOLY_3:
                ret = MakeGamePlayLog_ENDGAME_WARNING_MONOPOLY_3(array_param);
                break;
            }
            return ret;
        }
        #endregion

        #region 取得
        /// <summary>
        /// 送信されている値を表示データにして返します。
        /// </summary>
        public static string GetGameOperationParamString(GameOperationID OptID, List<Int64> array_param) {
            // Each region covers the half-open range from its own BEGIN_OPT_ value up to the next
            // region's BEGIN_OPT_ value. This relies on GameOperationID declaring those markers in
            // exactly this order. For example, an ID at or above BEGIN_OPT_MONEY but below
            // BEGIN_OPT_CONCERTHALLL goes to the money log. A new region needs its own range test
            // here, in enum order.
            if (OptID >= GameOperationID.BEGIN_OPT_SYSTEM && OptID < GameOperationID.BEGIN_OPT_MOVEPLAYER) {
                return MakeGamePlayLog_System(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_MOVEPLAYER && OptID < GameOperationID.BEGIN_OPT_MONEY) {
                return MakeGamePlayLog_MovePlayer(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_MONEY && OptID < GameOperationID.BEGIN_OPT_CONCERTHALLL) {
                return MakeGamePlayLog_Money(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_CONCERTHALLL && OptID < GameOperationID.BEGIN_OPT_RESORT) {
                return MakeGamePlayLog_ConcertHall(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_RESORT && OptID < GameOperationID.BEGIN_OPT_AWARD) {
                return MakeGamePlayLog_Resort(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_AWARD && OptID < GameOperationID.BEGIN_OPT_STARCARD) {
                return MakeGamePlayLog_Award(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_STARCARD && OptID < GameOperationID.BEGIN_OPT_BUFF) {
                return MakeGamePlayLog_Starcard(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_BUFF && OptID < GameOperationID.BEGIN_OPT_SKILL) {
                return MakeGamePlayLog_Buff(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_SKILL && OptID < GameOperationID.BEGIN_OPT_SMCARD) {
                return MakeGamePlayLog_Skill(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_SMCARD && OptID < GameOperationID.BEGIN_OPT_TAXFREE) {
                return MakeGamePlayLog_SMCard(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_TAXFREE && OptID < GameOperationID.BEGIN_OPT_MINIGAME) {
                return MakeGamePlayLog_TaxFree(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_MINIGAME && OptID < GameOperationID.BEGIN_OPT_MONOPOLY) {
                return MakeGamePlayLog_MiniGame(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_MONOPOLY && OptID < GameOperationID.BEGIN_OPT_GLOBAL_TV) {
                return MakeGamePlayLog_Monopoly(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_GLOBAL_TV && OptID < GameOperationID.BEGIN_OPT_ROLLING_DICE) {
                return MakeGamePlayLog_GlobalTV(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_ROLLING_DICE && OptID < GameOperationID.BEGIN_OPT_MISC) {
                return MakeGamePlayLog_RollingDice(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_MISC && OptID < GameOperationID.BEGIN_OPT_ETC) {
                return MakeGamePlayLog_MISC(OptID, array_param);
            } else if (OptID >= GameOperationID.BEGIN_OPT_ETC && OptID < GameOperationID.MAX ) {
                return MakeGamePlayLog_ETC(OptID, array_param);
            }
            // This text is reached only for IDs below BEGIN_OPT_SYSTEM or at or above MAX. An ID
            // inside a range that its region's switch does not handle returns an empty string
            // instead.
            return "-- Could Not Parse Params --";
        }
        #endregion
        #endregion

        #region メンバ変数
        /// <summary>
        /// 引数用バッファ
        /// </summary>
        private static List<Int64> gParams = new List<Int64>();

        #endregion
    }
}
