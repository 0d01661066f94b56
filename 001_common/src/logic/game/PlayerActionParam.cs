/*
 * Packs each player-action prompt's arguments into a flat list of long values and unpacks them
 * again, with one MakeParam/ParseParam pair per action. Every MakeParam clears and refills one
 * static list and returns that same instance, so its contents last only until the next MakeParam
 * call here; keep a copy if the result must outlive that. Each ParseParam reads by position, so
 * its read order must match the Add order of its MakeParam exactly. Enums and ints widen to long
 * going in and are cast back coming out; variable-length parts are either preceded by a count or
 * run to the list's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using common.protocol.cmd;

namespace common.logic.game
{
    public class PlayerActionParam
    {
        /// <summary>
        /// Shared output buffer for every MakeParam in this class. The ParseParam methods take a
        /// parameter of the same name that hides this field, so they read only the list passed in.
        /// </summary>
        private static List<long> Params = new List<long>();

        /// <summary>
        /// Layout is [tick, user IDs...]; for tick 500 and users 11 and 22 the result is [500, 11,
        /// 22].
        /// </summary>
        public static List<long> MakeParam_PLAYORDER_CARD_SELECT(long ServerCurrentTimeTick, List<long> AllUserIDs)
        {
            Params.Clear();
            Params.Add(ServerCurrentTimeTick);
            Params.AddRange(AllUserIDs);
            return Params;
        }

        /// <summary>
        /// Index 0 is the tick and every later entry is a user ID. The caller's list is cleared
        /// first, so it ends holding only the parsed IDs; an empty input list throws on Params[0].
        /// </summary>
        public static void ParseParam_PLAYORDER_CARD_SELECT(List<long> Params, ref long ServerCurrentTimeTick, ref List<long> AllUserIDs)
        {
            AllUserIDs.Clear();
            ServerCurrentTimeTick = Params[0];

            for (int iParam = 1; iParam < Params.Count; iParam++)
                AllUserIDs.Add(Params[iParam]);
        }

        /// <summary>
        /// Layout is a count followed by one (Who, Warning, Block) triple per entry, so n warnings
        /// give 1 + 3n values; two warnings give seven.
        /// </summary>
        public static List<long> MakeParam_AIRPLANE_DESTINATION_SELECT(List<BlockWarningInfo> WarningBlocks)
        {
            Params.Clear();
            Params.Add(WarningBlocks.Count);

            for (int i = 0; i < WarningBlocks.Count; i++)
            {
                Params.Add(WarningBlocks[i].Who);
                // The warning is widened through int so the parse side can cast the stored value
                // straight back to WarningType.
                Params.Add((int)WarningBlocks[i].Warning);
                Params.Add(WarningBlocks[i].Block);
            }

            return Params;
        }

        /// <summary>
        /// Reads the leading count, then that many triples, advancing numBlock by one per value.
        /// The count decides how much is read, so values beyond it are ignored, and a count larger
        /// than the data throws.
        /// </summary>
        public static void ParseParam_AIRPLANE_DESTINATION_SELECT(List<long> Params, ref List<BlockWarningInfo> WarningBlocks)
        {
            WarningBlocks.Clear();

            int numBlock = 0;
            int nPlayerCount = (int)Params[numBlock++];

            for (int i = 0; i < nPlayerCount; i++)
            {
                BlockWarningInfo bwInfo = new BlockWarningInfo();
                bwInfo.Who = Params[numBlock++];
                bwInfo.Warning = (WarningType)Params[numBlock++];
                bwInfo.Block = (int)Params[numBlock++];
                WarningBlocks.Add(bwInfo);
            }
        }

        /// <summary>
        /// Two counted sections sit back to back: the active-skill block IDs, then the warning
        /// triples. IDs {4, 9} and one warning (Who 7, Block 12) give [2, 4, 9, 1, 7, warning, 12].
        /// </summary>
        public static List<long> MakeParam_ROLLING_DICE(List<int> CanFireActiveSkill_BlockIDs, List<BlockWarningInfo> WarningBlocks)
        {
            Params.Clear();
            Params.Add(CanFireActiveSkill_BlockIDs.Count);
            for (int i = 0; i < CanFireActiveSkill_BlockIDs.Count; i++)
            {
                Params.Add(CanFireActiveSkill_BlockIDs[i]);
            }

            // The second count lands right after the last block ID, at index 1 + n, which is where
            // the parser looks for it.
            Params.Add(WarningBlocks.Count);

            for (int i = 0; i < WarningBlocks.Count; i++)
            {
                Params.Add(WarningBlocks[i].Who);
                Params.Add((int)WarningBlocks[i].Warning);
                Params.Add(WarningBlocks[i].Block);
            }

            return Params;
        }

        /// <summary>
        /// Reads the sections in the order they were written. numBlock carries the position from
        /// the first section into the second, so the warning count is found only after all n block
        /// IDs are consumed.
        /// </summary>
        public static void ParseParam_ROLLING_DICE(List<long> Params, ref List<int> CanFireActiveSkill_BlockIDs, ref List<BlockWarningInfo> WarningBlocks)
        {
            CanFireActiveSkill_BlockIDs.Clear();
            WarningBlocks.Clear();

            int numBlock = 0;
            int nCanActiveSkillCount = (int)Params[numBlock++];

            for (int i = 0; i < nCanActiveSkillCount; i++)
            {
                CanFireActiveSkill_BlockIDs.Add((int)Params[numBlock++]);
            }

            int nWarningCount = (int)Params[numBlock++];

            for (int i = 0; i < nWarningCount; i++)
            {
                BlockWarningInfo bwInfo = new BlockWarningInfo();
                bwInfo.Who = Params[numBlock++];
                bwInfo.Warning = (WarningType)Params[numBlock++];
                bwInfo.Block = (int)Params[numBlock++];
                WarningBlocks.Add(bwInfo);
            }
        }

        /// <summary>
        /// A single entry holding the tax dice number; its parser reads only index 0.
        /// </summary>
        public static List<long> MakeParam_ROLLING_DICE_TAX(int ServerTaxDiceNo)
        {
            Params.Clear();
            Params.Add(ServerTaxDiceNo);
            return Params;
        }

        public static void ParseParam_ROLLING_DICE_TAX(List<long> Params, ref int ServerTaxDiceNo)
        {
            ServerTaxDiceNo = (int)Params[0];
        }

        /// <summary>
        /// No count is written: the list is just the block IDs. An empty input yields an empty
        /// list, and the parser takes every entry as an ID.
        /// </summary>
        public static List<long> MakeParam_UPGRADE_CONCERT_HALL_SELECT(List<int> CanUpgradeBlockIDs)
        {
            Params.Clear();

            for (int i = 0; i < CanUpgradeBlockIDs.Count; i++)
                Params.Add(CanUpgradeBlockIDs[i]);

            return Params;
        }

        public static void ParseParam_UPGRADE_CONCERT_HALL_SELECT(List<long> Params, ref List<int> CanUpgradeBlockIDs)
        {
            CanUpgradeBlockIDs.Clear();

            for (int i = 0; i < Params.Count; i++)
                CanUpgradeBlockIDs.Add((int)Params[i]);
        }

        /// <summary>
        /// Uses the same uncounted layout as the concert hall upgrade selection; the whole list is
        /// the selectable block IDs.
        /// </summary>
        public static List<long> MakeParam_OPEN_AWARD_CONCERTHALL_SELECT(List<int> SelectableBlockIDs)
        {
            Params.Clear();

            for (int i = 0; i < SelectableBlockIDs.Count; i++)
                Params.Add(SelectableBlockIDs[i]);

            return Params;
        }

        public static void ParseParam_OPEN_AWARD_CONCERTHALL_SELECT(List<long> Params, ref List<int> SelectableBlockIDs)
        {
            SelectableBlockIDs.Clear();
            for (int i = 0; i < Params.Count; i++)
                SelectableBlockIDs.Add((int)Params[i]);
        }

        /// <summary>
        /// Layout is a count followed by four values per host option: star card instance ID, grade,
        /// and the two WhyCantBuild reasons.
        /// </summary>
        public static List<long> MakeParam_HOST_CONCERTHALL(List<ConcertHallHostParam> HostInfoList)
        {
            Params.Clear();

            Params.Add(HostInfoList.Count);

            for (int i = 0; i < HostInfoList.Count; i++)
            {
                Params.Add(HostInfoList[i].StarCardInstID);
                Params.Add((int)HostInfoList[i].CanBuildGrade);
                Params.Add((int)HostInfoList[i].Concert_Reason);
                Params.Add((int)HostInfoList[i].SMNation_Resaon);
            }

            return Params;
        }

        /// <summary>
        /// Uses fixed-stride indexing instead of a running cursor. Entry i occupies indexes 4i+1 to
        /// 4i+4, so with a count of 2 the second entry is read from indexes 5 to 8.
        /// </summary>
        public static void ParseParam_HOST_CONCERTHALL(List<long> Params, ref List<ConcertHallHostParam> HostInfoList)
        {
            HostInfoList.Clear();

            int nCount = (int)Params[0];

            for (int i = 0; i < nCount; i++)
            {
                ConcertHallHostParam infoHost = new ConcertHallHostParam();

                infoHost.StarCardInstID = Params[i * 4 + 1];
                infoHost.CanBuildGrade = (GDE_ConcertHallGrade)Params[i * 4 + 2];
                infoHost.Concert_Reason = (WhyCantBuild)Params[i * 4 + 3];
                infoHost.SMNation_Resaon = (WhyCantBuild)Params[i * 4 + 4];

                HostInfoList.Add(infoHost);
            }
        }
        /// <summary>
        /// Two values, the concert reason then the SMNation reason, read back from index 0 and
        /// index 1.
        /// </summary>
        public static List<long> MakeParam_UPGRADE_CONCERTHALL(WhyCantBuild Concert_Reason, WhyCantBuild SMNation_Resaon)
        {
            Params.Clear();

            Params.Add((int)Concert_Reason);
            Params.Add((int)SMNation_Resaon);

            return Params;
        }

        public static void ParseParam_UPGRADE_CONCERTHALL(List<long> Params, ref WhyCantBuild Concert_Reason, ref WhyCantBuild SMNation_Resaon)
        {
            Concert_Reason = (WhyCantBuild)Params[0];
            SMNation_Resaon = (WhyCantBuild)Params[1];
        }

        /// <summary>
        /// Uses the same layout as MakeParam_HOST_CONCERTHALL, so either parser reads the other's
        /// output identically.
        /// </summary>
        public static List<long> MakeParam_TAKEOVER_CONCERTHALL(List<ConcertHallHostParam> TakeOverInfoList)
        {
            Params.Clear();

            Params.Add(TakeOverInfoList.Count);

            for (int i = 0; i < TakeOverInfoList.Count; i++)
            {
                Params.Add(TakeOverInfoList[i].StarCardInstID);
                Params.Add((int)TakeOverInfoList[i].CanBuildGrade);
                Params.Add((int)TakeOverInfoList[i].Concert_Reason);
                Params.Add((int)TakeOverInfoList[i].SMNation_Resaon);
            }

            return Params;
        }

        /// <summary>
        /// Reads the same stride-four records as ParseParam_HOST_CONCERTHALL; the leading count,
        /// not the list length, decides how many are read.
        /// </summary>
        public static void ParseParam_TAKEOVER_CONCERTHALL(List<long> Params, ref List<ConcertHallHostParam> TakeOverInfoList)
        {
            TakeOverInfoList.Clear();

            int nCount = (int)Params[0];

            for (int i = 0; i < nCount; i++)
            {
                ConcertHallHostParam infoHost = new ConcertHallHostParam();

                infoHost.StarCardInstID = Params[i * 4 + 1];
                infoHost.CanBuildGrade = (GDE_ConcertHallGrade)Params[i * 4 + 2];
                infoHost.Concert_Reason = (WhyCantBuild)Params[i * 4 + 3];
                infoHost.SMNation_Resaon = (WhyCantBuild)Params[i * 4 + 4];

                TakeOverInfoList.Add(infoHost);

            }
        }

        /// <summary>
        /// Three values in fixed order: owner ID, star card instance ID, grade.
        /// </summary>
        public static List<long> MakeParam_REVIVE_CONCERTHALL(long ghostcity_owner_id, long ghostcity_starcard_inst_id, GDE_ConcertHallGrade ghostcity_grade)
        {
            Params.Clear();

            Params.Add(ghostcity_owner_id);
            Params.Add(ghostcity_starcard_inst_id);
            Params.Add((int)ghostcity_grade);

            return Params;
        }
        public static void ParseParam_REVIVE_CONCERTHALL(List<long> Params, ref long ghostcity_owner_id, ref long ghostcity_starcard_inst_id, ref GDE_ConcertHallGrade ghostcity_grade)
        {
            int numBlock = 0;

            ghostcity_owner_id = Params[numBlock++];
            ghostcity_starcard_inst_id = Params[numBlock++];

            ghostcity_grade = (GDE_ConcertHallGrade)Params[numBlock++];
        }

        /// <summary>
        /// Three header values (reason, skill type, object ID) are followed by the selectable block
        /// IDs with no count. The parser treats everything from index 3 on as block IDs.
        /// </summary>
        public static List<long> MakeParam_SELECT_SKILL_TARGET_BLOCK(WhySelectBlock select_Reason, SkillActionType skill_type, long object_id, List<int> selectable_block_list)
        {
            Params.Clear();

            Params.Add((int)select_Reason);
            Params.Add((int)skill_type);
            Params.Add(object_id);
            for (int i = 0; i < selectable_block_list.Count; i++)
                Params.Add(selectable_block_list[i]);

            return Params;
        }

        public static void ParseParam_SELECT_SKILL_TARGET_BLOCK(List<long> Params, ref WhySelectBlock select_Reason, ref SkillActionType skill_type, ref long object_id, ref List<int> selectable_block_list)
        {
            selectable_block_list.Clear();

            select_Reason = (WhySelectBlock)Params[0];
            skill_type = (SkillActionType)Params[1];
            object_id = Params[2];
            for (int i = 3; i < Params.Count; i++)
                selectable_block_list.Add((int)Params[i]);
        }

        /// <summary>
        /// Uses the same header as the block variant, with player IDs appended directly so they
        /// keep their full long range.
        /// </summary>
        public static List<long> MakeParam_SELECT_SKILL_TARGET_PLAYER(WhySelectPlayer select_reason, SkillActionType skill_type, long object_id, List<long> selectable_player_list)
        {
            Params.Clear();

            Params.Add((int)select_reason);
            Params.Add((int)skill_type);
            Params.Add(object_id);
            Params.AddRange(selectable_player_list);

            return Params;
        }

        /// <summary>
        /// Entries after the three-value header are copied as they are; a list holding only the
        /// header gives an empty player list.
        /// </summary>
        public static void ParseParam_SELECT_SKILL_TARGET_PLAYER(List<long> Params, ref WhySelectPlayer select_reason, ref SkillActionType skill_type, ref long object_id, ref List<long> selectable_player_list)
        {
            selectable_player_list.Clear();

            select_reason = (WhySelectPlayer)Params[0];
            skill_type = (SkillActionType)Params[1];
            object_id = Params[2];
            for (int i = 3; i < Params.Count; i++)
            {
                selectable_player_list.Add(Params[i]);
            }
        }


        public static List<long> MakeParam_USE_SMCARD_YESNO(int holdCardID)
        {
            Params.Clear();

            Params.Add(holdCardID);

            return Params;
        }

        public static void ParseParam_USE_SMCARD_YESNO(List<long> Params, ref int holdCardID)
        {
            holdCardID = (int)Params[0];
        }

        /// <summary>
        /// [held card, new card], read back in that order.
        /// </summary>
        public static List<long> MakeParam_DISCARD_SMCARD_SELECT(int holdCardID, int newCardID)
        {
            Params.Clear();

            Params.Add(holdCardID);
            Params.Add(newCardID);

            return Params;
        }

        public static void ParseParam_DISCARD_SMCARD_SELECT(List<long> Params, ref int holdCardID, ref int newCardID)
        {
            holdCardID = (int)Params[0];
            newCardID = (int)Params[1];
        }

        /// <summary>
        /// Layout is Payment, CurrentMoney, loan reason, count n, n (BlockID, SellPrice) pairs,
        /// count m, then m auto-selected block IDs. With n = 2 and m = 1 the list holds 4 + 4 + 1 +
        /// 1 = 10 values.
        /// </summary>
        public static List<long> MakeParam_PAYMENT_METHOD_SELECT(SelectPaymentMethodParam PaymentMethodParam)
        {
            Params.Clear();

            Params.Add(PaymentMethodParam.Payment);
            Params.Add(PaymentMethodParam.CurrentMoney);
            Params.Add((int)PaymentMethodParam.CanLoanMoney);
            Params.Add(PaymentMethodParam.CanDisposalBlocks.Count);
            for (int i = 0; i < PaymentMethodParam.CanDisposalBlocks.Count; i++)
            {
                Params.Add(PaymentMethodParam.CanDisposalBlocks[i].BlockID);
                Params.Add(PaymentMethodParam.CanDisposalBlocks[i].SellPrice);
            }

            Params.Add(PaymentMethodParam.AutoSelectedBlocks.Count);
            for (int i = 0; i < PaymentMethodParam.AutoSelectedBlocks.Count; i++)
            {
                Params.Add(PaymentMethodParam.AutoSelectedBlocks[i]);
            }

            return Params;
        }

        /// <summary>
        /// The caller supplies PaymentMethodParam with its lists already created; parsed entries
        /// are appended to those lists rather than replacing them.
        /// </summary>
        public static void ParseParam_PAYMENT_METHOD_SELECT(List<long> Params, ref SelectPaymentMethodParam PaymentMethodParam)
        {
            int numParam = 0;

            PaymentMethodParam.Payment = Params[numParam++];
            PaymentMethodParam.CurrentMoney = Params[numParam++];
            PaymentMethodParam.CanLoanMoney = (WhyCanNotLoanMoney)Params[numParam++];
            int nCount = (int)Params[numParam++];
            for (int i = 0; i < nCount; i++)
            {
                CanDisposalBlockInfo info = new CanDisposalBlockInfo();
                info.BlockID = (int)Params[numParam++];
                info.SellPrice = Params[numParam++];
                PaymentMethodParam.CanDisposalBlocks.Add(info);
            }

            int nBlockCount = (int)Params[numParam++];
            for (int i = 0; i < nBlockCount; i++)
            {
                PaymentMethodParam.AutoSelectedBlocks.Add((int)Params[numParam++]);
            }

            // CanSellBlocks is not sent; it is derived from whether any disposable block was
            // listed, so n = 0 gives false.
            PaymentMethodParam.CanSellBlocks = nCount > 0 ? true : false;
        }
    }
}
