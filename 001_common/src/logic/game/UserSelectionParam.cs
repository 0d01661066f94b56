/*
 * Packs a player's answer to each prompt into a flat list of long values and unpacks it again,
 * with one MakeParam/ParseParam pair per answer kind. As in the action-parameter packer, every
 * MakeParam clears and refills one static list and returns that same instance, so a result is
 * overwritten by the next MakeParam call here. Parsers read fixed positions, so each must read in
 * the order its MakeParam wrote. Only the payment selection has a variable-length tail; every
 * other layout has a fixed length.
 */
using System.Collections.Generic;
using common.protocol.cmd;

namespace common.logic.game
{
    public class UserSelectionParam
    {
        /// <summary>
        /// Shared output buffer for all MakeParam methods; each ParseParam's own parameter named
        /// Params hides it.
        /// </summary>
        private static List<long> Params = new List<long>();

        public static List<long> MakeParam_SelectOrderCard(long Who, int SelectedOrderCardNo)
        {
            Params.Clear();
            Params.Add(Who);
            Params.Add(SelectedOrderCardNo);

            return Params;
        }

        /// <summary>
        /// Index 0 is Who and index 1 is the card number, narrowed back to int.
        /// </summary>
        public static void ParseParam_SelectOrderCard(List<long> Params, ref long Who, ref int SelectedOrderCardNo)
        {
            Who = Params[0];
            SelectedOrderCardNo = (int)Params[1];
        }

        public static List<long> MakeParam_DiceResult(int UserDiceNo, int ActiveSkillBlockID)
        {
            Params.Clear();
            Params.Add(UserDiceNo);
            Params.Add(ActiveSkillBlockID);

            return Params;
        }

        /// <summary>
        /// The parameter names differ from the MakeParam side, but the positions match: dice number
        /// at index 0, block ID at index 1.
        /// </summary>
        public static void ParseParam_DiceResult(List<long> Params, ref int DiceNo, ref int ActiveSkillBlockID)
        {
            DiceNo = (int)Params[0];
            ActiveSkillBlockID = (int)Params[1];
        }

        /// <summary>
        /// The flag is stored as 1 or 0 ahead of the two dice and the block ID, giving four values.
        /// </summary>
        public static List<long> MakeParam_DiceResult_SERVER_MODIFY(bool bUseActiveSkill, int Dice_1, int Dice_2, int ActiveSkillBlockID)
        {
            Params.Clear();
            Params.Add(bUseActiveSkill ? 1 : 0);
            Params.Add(Dice_1);
            Params.Add(Dice_2);
            Params.Add(ActiveSkillBlockID);

            return Params;
        }

        public static void ParseParam_DiceResult_SERVER_MODIFY(List<long> Params, ref bool bUseActiveSkill, ref int Dice_1, ref int Dice_2, ref int ActiveSkillBlockID)
        {
            // Any positive value counts as true, so only 0 or a negative value yields false.
            bUseActiveSkill = Params[0] > 0 ? true : false;
            Dice_1 = (int)Params[1];
            Dice_2 = (int)Params[2];
            ActiveSkillBlockID = (int)Params[3];
        }

        public static List<long> MakeParam_DiceResult_Tax(int UserDiceNo)
        {
            Params.Clear();
            Params.Add(UserDiceNo);

            return Params;
        }

        /// <summary>
        /// Unlike most parsers here, it returns the dice number instead of writing to a ref
        /// argument.
        /// </summary>
        public static int ParseParam_DiceResult_Tax(List<long> Params)
        {
            return (int)Params[0];
        }

        public static List<long> MakeParam_SelectBlock(long Who, int SelectedBlockID)
        {
            Params.Clear();
            Params.Add(Who);
            Params.Add(SelectedBlockID);

            return Params;
        }

        public static void ParseParam_SelectBlock(List<long> Params, ref long Who, ref int SelectedBlockID)
        {
            Who = Params[0];
            SelectedBlockID = (int)Params[1];
        }

        public static List<long> MakeParam_UserSelection(UserSelectionID UsrSelectionID)
        {
            Params.Clear();
            Params.Add((int)UsrSelectionID);

            return Params;
        }

        /// <summary>
        /// Returns the selection ID read from index 0; an empty list throws.
        /// </summary>
        public static UserSelectionID ParseParam_UserSelection(List<long> Params)
        {
            return (UserSelectionID)Params[0];
        }

        /// <summary>
        /// The choice enum is widened through int after Who and cast back to
        /// MiniGame_RockPaperScissor on parse.
        /// </summary>
        public static List<long> MakeParam_MiniGame(long Who, MiniGame_RockPaperScissor Choice)
        {
            Params.Clear();
            Params.Add(Who);
            Params.Add((int)Choice);

            return Params;
        }

        public static void ParseParam_MiniGame(List<long> Params, ref long Who, ref MiniGame_RockPaperScissor Choice)
        {
            Who = Params[0];
            Choice = (MiniGame_RockPaperScissor)Params[1];
        }

        /// <summary>
        /// Fixed order: yes/no answer, star card instance ID, grade. The take-over variant uses the
        /// identical layout.
        /// </summary>
        public static List<long> MakeParam_HostConcertHall(UserSelectionID yes_or_no, long StarCardInstID, GDE_ConcertHallGrade Grade)
        {
            Params.Clear();

            Params.Add((int)yes_or_no);
            Params.Add(StarCardInstID);
            Params.Add((int)Grade);

            return Params;
        }

        public static void ParseParam_HostConcertHall(List<long> Params, ref UserSelectionID yes_or_no, ref long StarCardInstID, ref GDE_ConcertHallGrade Grade)
        {
            yes_or_no = (UserSelectionID)Params[0];
            StarCardInstID = Params[1];
            Grade = (GDE_ConcertHallGrade)Params[2];
        }

        /// <summary>
        /// Two values, the answer then the grade; no star card ID is sent for an upgrade.
        /// </summary>
        public static List<long> MakeParam_UpgradeConcertHall(UserSelectionID yes_or_no, GDE_ConcertHallGrade Grade)
        {
            Params.Clear();

            Params.Add((int)yes_or_no);
            Params.Add((int)Grade);

            return Params;
        }

        public static void ParseParam_UpgradeConcertHall(List<long> Params, ref UserSelectionID yes_or_no, ref GDE_ConcertHallGrade Grade)
        {
            yes_or_no = (UserSelectionID)Params[0];
            Grade = (GDE_ConcertHallGrade)Params[1];
        }

        public static List<long> MakeParam_TakeOverConcertHall(UserSelectionID yes_or_no, long StarCardInstID, GDE_ConcertHallGrade Grade)
        {
            Params.Clear();

            Params.Add((int)yes_or_no);
            Params.Add(StarCardInstID);
            Params.Add((int)Grade);

            return Params;
        }
        /// <summary>
        /// Reads the same three positions as ParseParam_HostConcertHall.
        /// </summary>
        public static void ParseParam_TakeOverConcertHall(List<long> Params, ref UserSelectionID yes_or_no, ref long StarCardInstID, ref GDE_ConcertHallGrade Grade)
        {
            yes_or_no = (UserSelectionID)Params[0];
            StarCardInstID = Params[1];
            Grade = (GDE_ConcertHallGrade)Params[2];
        }

        public static List<long> MakeParam_ReviveConcertHall(UserSelectionID yes_or_no)
        {
            Params.Clear();

            Params.Add((int)yes_or_no);

            return Params;
        }
        public static void ParseParam_ReviveConcertHall(List<long> Params, ref UserSelectionID yes_or_no)
        {
            yes_or_no = (UserSelectionID)Params[0];
        }

        /// <summary>
        /// Both values are player IDs kept at full long width, with the acting player first.
        /// </summary>
        public static List<long> MakeParam_SelectPlayer(long Who, long SelctedPlayer)
        {
            Params.Clear();
            Params.Add(Who);
            Params.Add(SelctedPlayer);

            return Params;
        }

        public static void ParseParam_SelectPlayer(List<long> Params, ref long Who, ref long SelectedPlayer)
        {
            Who = Params[0];
            SelectedPlayer = Params[1];
        }

        public static List<long> MakeParam_DiscardSMCard(int SMCardID)
        {
            Params.Clear();
            Params.Add(SMCardID);

            return Params;
        }

        public static void ParseParam_DiscardSMCard(List<long> Params, ref int SMCardID)
        {
            SMCardID = (int)Params[0];
        }

        /// <summary>
        /// Layout is the selection ID followed by the disposal block IDs with no count. A null
        /// DisposalBlocks writes just the selection, giving a one-entry list.
        /// </summary>
        public static List<long> MakeParam_PaymentMethodSelect(UserSelectionID UserSelection, List<int> DisposalBlocks)
        {
            Params.Clear();
            Params.Add((int)UserSelection);
            if (DisposalBlocks != null)
            {
                for (int i = 0; i < DisposalBlocks.Count; i++)
                {
                    Params.Add(DisposalBlocks[i]);
                }
            }
            return Params;
        }

        /// <summary>
        /// Block IDs are read only when the selection is PAYMENT_METHOD_DISPOSAL; any other
        /// selection ignores trailing entries and leaves DisposalBlocks untouched.
        /// </summary>
        public static void ParseParam_PaymentMethodSelect(List<long> Params, ref UserSelectionID SelectedMethod, ref List<int> DisposalBlocks)
        {
            SelectedMethod = (UserSelectionID)Params[0];
            if (SelectedMethod == UserSelectionID.PAYMENT_METHOD_DISPOSAL)
            {
                // Entries are appended to the caller's list without clearing it, so DisposalBlocks
                // must be non-null whenever disposal is chosen.
                for (int i = 1; i < Params.Count; i++)
                {
                    DisposalBlocks.Add((int)Params[i]);
                }
            }
        }
    }
}
