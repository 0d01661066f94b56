/*
 * Packs the arguments of each skill action into a flat List<long>, reads them back out, and turns
 * them into log text. For each action type a MakeParam method writes any fixed leading values and
 * then the target IDs, the matching ParseParam method reads the same positions into ref arguments,
 * and a MakeGamePlayLog method parses into fresh locals and formats them.
 * MakeGamePlayLog_SkillAction picks the log method by action type. Block IDs are widened from int
 * to long and narrowed back when parsed, while player IDs stay long. Every MakeParam method
 * refills the one static gParams list and returns that instance.
 */
namespace common.logic.game
{
    /// <summary>
    /// スキル効果のパラメータ作成クラス.
    /// 本クラスの作成・解析パラメータをキーに保持しているGTE_SkillActionTemplateから作成されたGS_SkillActionをSkillProcessorを利用して実行する
    /// </summary>
    public class SkillActionParam
    {
        /// <summary>
        /// ブロックに対するBUFFのかけ
        /// </summary>
        /// <param name="BuffID">付加するBuffのID</param>
        /// <param name="TargetBlocks">効果対象ブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_APPLY_BUFF_TO_BLOCK(int BuffID, System.Collections.Generic.List<int> TargetBlocks)
        {
            // gParams is the single static list every MakeParam method fills, so clearing first
            // drops whatever the previous MakeParam call left. The caller receives this same
            // instance, and its contents last only until the next MakeParam call for any action
            // type.
            gParams.Clear();
            // The layout is positional: index 0 holds the buff ID widened to long, and
            // ParseParam_APPLY_BUFF_TO_BLOCK reads it back from index 0, so the builder and the
            // parser have to change together.
            gParams.Add(BuffID);
            // Block IDs follow from index 1 in the caller's order, and duplicates are kept. An
            // empty TargetBlocks yields a one-element list holding only the buff ID. Example:
            // BuffID 7 with blocks [3, 5] gives [7, 3, 5].
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                // Each int block ID widens to long without loss, so the parser's cast back to int
                // restores the same value.
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="BuffID">付加するBuffのID</param>
        /// <param name="TargetBlocks">効果対象ブロック</param>
        static public void ParseParam_APPLY_BUFF_TO_BLOCK(System.Collections.Generic.List<long> Params, ref int BuffID, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Params[0] must exist, because an empty list makes the List indexer throw
            // ArgumentOutOfRangeException. The long is narrowed to int, which matches the int
            // BuffID the builder widened.
            BuffID = (int)Params[0];
            // Starting at 1 skips the buff ID, and every remaining entry is a block ID. So [7, 3,
            // 5] yields BuffID 7 and blocks [3, 5], and [7] alone yields no blocks.
            for (int i = 1; i < Params.Count; i++)
            {
                // The parsed IDs are appended and nothing is replaced. TargetBlocks is not cleared
                // here, so a list passed in with items keeps them ahead of the parsed IDs.
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_APPLY_BUFF_TO_BLOCK(System.Collections.Generic.List<long> Params)
        {
            // Zero is only a starting value for the ref argument. The parse call below either
            // overwrites it or throws before returning.
            int BuffID = 0;
            // A fresh empty list keeps the logged IDs limited to those in Params, because the
            // parse step only appends.
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_APPLY_BUFF_TO_BLOCK(Params, ref BuffID, ref TargetBlocks);

            // For [7, 3, 5] this returns "BuffID=7 TargetBlocks=[3, 5] ", and the trailing space
            // is part of the text.
            return string.Format("BuffID={0} TargetBlocks={1} ", BuffID, MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// プレイヤーに対するBUFFの投げ
        /// </summary>
        static public System.Collections.Generic.List<long> MakeParam_APPLY_BUFF_TO_PLAYER(int BuffID, System.Collections.Generic.List<long> TargetPlayers)
        {
            gParams.Clear();
            // This mirrors the block variant: the buff ID goes at index 0, then the player IDs.
            // Player IDs are already long, so AddRange copies them in unchanged.
            gParams.Add(BuffID);
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="BuffID">付加するBuffのID</param>
        /// <param name="TargetPlayers">効果対象プレイヤー</param>
        static public void ParseParam_APPLY_BUFF_TO_PLAYER(System.Collections.Generic.List<long> Params, ref int BuffID, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // This uses the same index 0 contract as the builder. An empty Params throws here
            // before GetRange runs.
            BuffID = (int)Params[0];
            // GetRange(1, Count - 1) copies every element after the buff ID. With a single-element
            // Params the count is 0 and nothing is added. Example: [4, 100, 200] yields BuffID 4
            // and players [100, 200].
            TargetPlayers.AddRange(Params.GetRange(1, Params.Count - 1));
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_APPLY_BUFF_TO_PLAYER(System.Collections.Generic.List<long> Params)
        {
            int BuffID = 0;
            // This list is a long list, unlike the block variant, so the long overload of
            // MakeArrayToString formats it below.
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_APPLY_BUFF_TO_PLAYER(Params, ref BuffID, ref TargetPlayers);

            // Example: [4, 100, 200] logs "BuffID=4 TargetPlayers=[100, 200] ".
            return string.Format("BuffID={0} TargetPlayers={1} ", BuffID, MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// ブロックに対するPassiveBUFFのかけ
        /// </summary>
        /// <param name="BuffID">付加するBuffのID</param>
        /// <param name="TargetBlocks">効果対象ブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_APPLY_PASSIVEBUFF_TO_BLOCK(int BuffID, System.Collections.Generic.List<int> TargetBlocks)
        {
            // Passive buffs use exactly the same layout as APPLY_BUFF_TO_BLOCK: buff ID first,
            // block IDs after. Two such lists can only be told apart by the action type passed
            // alongside them.
            gParams.Clear();
            gParams.Add(BuffID);
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                // Each block ID is appended in the caller's order. An empty TargetBlocks leaves
                // only the buff ID at index 0.
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="BuffID">付加するBuffのID</param>
        /// <param name="TargetBlocks">効果対象ブロック</param>
        static public void ParseParam_APPLY_PASSIVEBUFF_TO_BLOCK(System.Collections.Generic.List<long> Params, ref int BuffID, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // This reads back the layout built above. An empty Params throws at index 0, while a
            // one-element Params gives a buff ID and no blocks.
            BuffID = (int)Params[0];
            for (int i = 1; i < Params.Count; i++)
            {
                // Each long is narrowed back to int and appended to whatever TargetBlocks already
                // holds.
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_APPLY_PASSIVEBUFF_TO_BLOCK(System.Collections.Generic.List<long> Params)
        {
            int BuffID = 0;
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_APPLY_PASSIVEBUFF_TO_BLOCK(Params, ref BuffID, ref TargetBlocks);

            // The output text matches the APPLY_BUFF_TO_BLOCK log exactly. Only the "[ActionType]"
            // prefix added by MakeGamePlayLog_SkillAction tells the two apart.
            return string.Format("BuffID={0} TargetBlocks={1} ", BuffID, MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 引数のプレイヤーの所有ブロック道端期を実行
        /// </summary>
        /// <param name="TargetPlayers">道端期を行いたいプレイヤー</param>
        static public System.Collections.Generic.List<long> MakeParam_BONUS_MONEY(System.Collections.Generic.List<long> TargetPlayers)
        {
            // There is no leading scalar here, so the whole list is player IDs. An empty
            // TargetPlayers produces an empty parameter list.
            gParams.Clear();
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetPlayers">道端期を行いたいプレイヤー</param>
        static public void ParseParam_BONUS_MONEY(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // Every element is a player ID, so unlike the buff parsers this one accepts an empty
            // Params and simply adds nothing.
            TargetPlayers.AddRange(Params);
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_BONUS_MONEY(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_BONUS_MONEY(Params, ref TargetPlayers);

            // The IDs are labelled "Players" rather than TargetPlayers. For example, [100, 200]
            // logs "Players=[100, 200] ".
            return string.Format("Players={0} ", MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// 指定したコンサートブロックの売却
        /// </summary>
        /// <param name="TargetBlocks">売却を実行したいブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_DISPOSAL_CONCERT(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This is a block-only layout, with block IDs from index 0 onward and no leading
            // field. The downgrade and remove-from-block builders produce the same list shape.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                // Each int block ID widens to long, and ParseParam_DISPOSAL_CONCERT narrows it
                // back.
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">売却を実行したいブロック</param>
        static public void ParseParam_DISPOSAL_CONCERT(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // With no fixed leading field, an empty Params is valid and yields no blocks. Each
            // long is narrowed back to int.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_DISPOSAL_CONCERT(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_DISPOSAL_CONCERT(Params, ref TargetBlocks);

            // Unlike most log strings here, this one has no trailing space. For example, [2, 9]
            // logs "TargetBlocks=[2, 9]".
            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 指定したコンサートブロックの降格
        /// </summary>
        /// <param name="TargetBlocks">降格を実行したいブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_DOWNGRADE_CONCERT(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This uses the same block-only encoding as DISPOSAL_CONCERT, so an empty TargetBlocks
            // gives an empty list.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">降格を実行したいブロック</param>
        static public void ParseParam_DOWNGRADE_CONCERT(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Every entry is read as a block ID from index 0, so an empty Params adds nothing
            // instead of throwing.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_DOWNGRADE_CONCERT(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_DOWNGRADE_CONCERT(Params, ref TargetBlocks);

            // Like the disposal log, there is no trailing space. For example, [6] logs
            // "TargetBlocks=[6]".
            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// ある自分のブロックに建っているコンサートを別の自分のブロックに移動する
        /// </summary>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_EXCHANGE_CONCERT(int SrcBlockID, int DestBlockID)
        {
            // This is a fixed two-element layout: index 0 is the source block and index 1 the
            // destination. The order matters because ParseParam_EXCHANGE_CONCERT reads them by
            // position.
            gParams.Clear();
            gParams.Add(SrcBlockID);
            gParams.Add(DestBlockID);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public void ParseParam_EXCHANGE_CONCERT(System.Collections.Generic.List<long> Params, ref int SrcBlockID, ref int DestBlockID)
        {
            // At least two entries are needed, and a list with fewer makes the indexer throw.
            // Entries beyond index 1 are ignored.
            SrcBlockID = (int)Params[0];
            DestBlockID = (int)Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_EXCHANGE_CONCERT(System.Collections.Generic.List<long> Params)
        {
            int SrcBlockID = 0;
            int DestBlockID = 0;

            ParseParam_EXCHANGE_CONCERT(Params, ref SrcBlockID, ref DestBlockID);

            // Example: [12, 30] logs "SrcBlockID=12 DestBlockID=30 ".
            return string.Format("SrcBlockID={0} DestBlockID={1} ", SrcBlockID, DestBlockID);
        }
        /// <summary>
        /// HOTLINE
        /// </summary>
        /// <param name="Who">誰の</param>
        /// <param name="DestBlockID">ブロックに飛ばす</param>
        static public System.Collections.Generic.List<long> MakeParam_HOTLINE(long Who, int DestBlockID)
        {
            // Who is stored as its full long value at index 0. DestBlockID at index 1 is an int
            // widened to long.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(DestBlockID);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Who">誰の</param>
        /// <param name="DestBlockID">ブロックに飛ばす</param>
        static public void ParseParam_HOTLINE(System.Collections.Generic.List<long> Params, ref long Who, ref int DestBlockID)
        {
            // Who needs no cast because the list already holds long values; only DestBlockID is
            // narrowed to int. Both indices must exist.
            Who = Params[0];
            DestBlockID = (int)Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_HOTLINE(System.Collections.Generic.List<long> Params)
        {
            long Who = 0;
            int DestBlockID = 0;

            ParseParam_HOTLINE(Params, ref Who, ref DestBlockID);

            // Example: [100, 17] logs "Who=100 DestBlockID=17 ".
            return string.Format("Who={0} DestBlockID={1} ", Who, DestBlockID);
        }
        /// <summary>
        /// プレイヤーの移動
        /// </summary>
        /// <param name="DestBlockID">移動先ブロック</param>
        /// <param name="TargetPlayers">ターゲットのIDリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_KNOCKBACK(int DestBlockID, System.Collections.Generic.List<long> TargetPlayers)
        {
            // The destination block leads at index 0 and every player to move follows it, so one
            // list carries a single destination shared by all the targets.
            gParams.Clear();
            gParams.Add(DestBlockID);
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="DestBlockID">移動先ブロック</param>
        /// <param name="TargetPlayers">ターゲットのIDリスト</param>
        static public void ParseParam_KNOCKBACK(System.Collections.Generic.List<long> Params, ref int DestBlockID, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // Index 0 must exist. It becomes the destination, and every later entry becomes a
            // target.
            DestBlockID = (int)Params[0];
            // Example: [5, 100, 200] gives destination 5 and targets [100, 200]. [5] alone gives
            // destination 5 and an empty target list.
            TargetPlayers.AddRange(Params.GetRange(1, Params.Count - 1));
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_KNOCKBACK(System.Collections.Generic.List<long> Params)
        {
            int DestBlockID = 0;
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_KNOCKBACK(Params, ref DestBlockID, ref TargetPlayers);

            // Example: [5, 100] logs "DestBlockID=5 TargetPlayers=[100] ".
            return string.Format("DestBlockID={0} TargetPlayers={1} ", DestBlockID, MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// コンサートの移動
        /// </summary>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_MOVE_CONCERT(int SrcBlockID, int DestBlockID)
        {
            // MOVE_CONCERT uses the same source-then-destination pair as EXCHANGE_CONCERT, so the
            // list alone does not say which of the two actions it encodes.
            gParams.Clear();
            gParams.Add(SrcBlockID);
            gParams.Add(DestBlockID);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public void ParseParam_MOVE_CONCERT(System.Collections.Generic.List<long> Params, ref int SrcBlockID, ref int DestBlockID)
        {
            // Both indices are read by position, and fewer than two entries throws. Any extra
            // entries are ignored.
            SrcBlockID = (int)Params[0];
            DestBlockID = (int)Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_MOVE_CONCERT(System.Collections.Generic.List<long> Params)
        {
            int SrcBlockID = 0;
            int DestBlockID = 0;

            ParseParam_MOVE_CONCERT(Params, ref SrcBlockID, ref DestBlockID);

            return string.Format("SrcBlockID={0} DestBlockID={1} ", SrcBlockID, DestBlockID);
        }
        /// <summary>
        /// プレイヤーを釣り寄せ
        /// </summary>
        /// <param name="Caller">誰が釣り寄せるか</param>
        /// <param name="TargetPlayers">釣り寄せられるプレイヤーのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_PULLPLAYER(long Caller, System.Collections.Generic.List<long> TargetPlayers)
        {
            // Caller is already a long, so the cast leaves the value as it is. Caller leads the
            // list, and the pulled players follow it.
            gParams.Clear();
            gParams.Add((long)Caller);
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Caller">釣りよせるプレイヤーID</param>
        /// <param name="TargetPlayers">釣り寄せられるプレイヤーのリスト</param>
        static public void ParseParam_PULLPLAYER(System.Collections.Generic.List<long> Params, ref long Caller, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // Caller comes from index 0 and GetRange takes the rest. A one-element Params yields
            // the caller with no targets, and an empty one throws at index 0.
            Caller = Params[0];
            TargetPlayers.AddRange(Params.GetRange(1, Params.Count - 1));
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_PULLPLAYER(System.Collections.Generic.List<long> Params)
        {
            long Caller = 0;
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_PULLPLAYER(Params, ref Caller, ref TargetPlayers);

            // Example: [100, 200, 300] logs "Caller=100 TargetPlayers=[200, 300] ".
            return string.Format("Caller={0} TargetPlayers={1} ", Caller, MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// 指定した支配ブロックの全BuffEffectValueTypeのBUFFを解除する
        /// </summary>
        /// <param name="TargetBlocks">ターゲットのブロックIDリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_ALLTYPE_BUFF_FROM_BLOCK(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This block-only encoding is shared with the other remove-from-block actions. Only
            // the action type passed alongside the list distinguishes them.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">ターゲットのブロックIDリスト</param>
        static public void ParseParam_REMOVE_ALLTYPE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Accepts an empty Params and narrows each entry back to an int block ID.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_ALLTYPE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_REMOVE_ALLTYPE_BUFF_FROM_BLOCK(Params, ref TargetBlocks);

            // No trailing space is added. An empty Params logs "TargetBlocks=[]".
            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 指定したコンサートブロックのBuffEffectTypeがBuffのBUFFを解除
        /// </summary>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This is the same block-only list shape as REMOVE_ALLTYPE_BUFF_FROM_BLOCK. Duplicate
            // block IDs are kept as given.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public void ParseParam_REMOVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Every entry is a block ID, so there is no index that has to exist.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_REMOVE_BUFF_FROM_BLOCK(Params, ref TargetBlocks);

            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 指定したコンサートブロックのBuffEffectTypeがDebuffのBUFFを解除
        /// </summary>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_DEBUFF_FROM_BLOCK(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This is the block-only layout again, so an empty TargetBlocks encodes as an empty
            // list.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public void ParseParam_REMOVE_DEBUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Appends the narrowed IDs to TargetBlocks without clearing it first.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_DEBUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_REMOVE_DEBUFF_FROM_BLOCK(Params, ref TargetBlocks);

            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 指定したブロックのPASSIVEBUFFを解除
        /// </summary>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<int> TargetBlocks)
        {
            // This encodes only block IDs, in the caller's order, starting at index 0.
            gParams.Clear();
            for (int i = 0; i < TargetBlocks.Count; i++)
            {
                gParams.Add(TargetBlocks[i]);
            }

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlocks">解除するブロックのリスト</param>
        static public void ParseParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<int> TargetBlocks)
        {
            // Each long is narrowed to int. An empty Params adds nothing.
            for (int i = 0; i < Params.Count; i++)
            {
                TargetBlocks.Add((int)Params[i]);
            }
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_BLOCK(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<int> TargetBlocks = new System.Collections.Generic.List<int>();

            ParseParam_REMOVE_PASSIVE_BUFF_FROM_BLOCK(Params, ref TargetBlocks);

            // For example, [3, 4] logs "TargetBlocks=[3, 4]" with no trailing space.
            return string.Format("TargetBlocks={0}", MakeArrayToString(TargetBlocks));
        }
        /// <summary>
        /// 指定したプレイヤーに付与されている全BuffEffectValueTypeのBUFFを解除
        /// </summary>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_ALLTYPE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> TargetPlayers)
        {
            // This is a player-only encoding: every entry is a player ID, the same shape as
            // BONUS_MONEY and the other remove-from-player builders.
            gParams.Clear();
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public void ParseParam_REMOVE_ALLTYPE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // Appends the whole list as player IDs, so an empty Params is accepted.
            TargetPlayers.AddRange(Params);
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_ALLTYPE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_REMOVE_ALLTYPE_BUFF_FROM_PLAYER(Params, ref TargetPlayers);

            // Uses the "Players" label, so [100] logs "Players=[100] ".
            return string.Format("Players={0} ", MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// 指定したプレイヤーのBuffEffectValueTypeがBuffのBUFFを解除
        /// </summary>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> TargetPlayers)
        {
            // This produces the same player-only list as REMOVE_ALLTYPE_BUFF_FROM_PLAYER, so only
            // the action type tells them apart.
            gParams.Clear();
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public void ParseParam_REMOVE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // No index is required, and the IDs keep their long values.
            TargetPlayers.AddRange(Params);
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_BUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_REMOVE_BUFF_FROM_PLAYER(Params, ref TargetPlayers);

            return string.Format("Players={0} ", MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// 指定したプレイヤーのBuffEffectTypeがDebuffのBUFFを解除
        /// </summary>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public System.Collections.Generic.List<long> MakeParam_REMOVE_DEBUFF_FROM_PLAYER(System.Collections.Generic.List<long> TargetPlayers)
        {
            // Player IDs are copied in order, and an empty TargetPlayers gives an empty list.
            gParams.Clear();
            gParams.AddRange(TargetPlayers);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetPlayers">解除するプレイヤーのリスト</param>
        static public void ParseParam_REMOVE_DEBUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params, ref System.Collections.Generic.List<long> TargetPlayers)
        {
            // Every entry becomes a target player, appended after any existing items in
            // TargetPlayers.
            TargetPlayers.AddRange(Params);
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_REMOVE_DEBUFF_FROM_PLAYER(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<long> TargetPlayers = new System.Collections.Generic.List<long>();

            ParseParam_REMOVE_DEBUFF_FROM_PLAYER(Params, ref TargetPlayers);

            return string.Format("Players={0} ", MakeArrayToString(TargetPlayers));
        }
        /// <summary>
        /// プレイヤーに取られている支配ブロックを返す
        /// </summary>
        /// <param name="Who">誰が（ブロックを取り返す）</param>
        /// <param name="TargetBlockID">TargetPlayerが買っているブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_STEALBLOCK(long Who, int TargetBlockID)
        {
            // This is a two-element layout with a long player ID at index 0 and a block ID at
            // index 1, the same shape as HOTLINE.
            gParams.Clear();
            gParams.Add(Who);
            gParams.Add(TargetBlockID);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Who">(ブロックを取り返す人</param>
        /// <param name="TargetBlockID">TargetPlayerが買っているブロック</param>
        static public void ParseParam_STEALBLOCK(System.Collections.Generic.List<long> Params, ref long Who, ref int TargetBlockID)
        {
            // Indices 0 and 1 must exist. Only the block ID is narrowed to int.
            Who = Params[0];
            TargetBlockID = (int)Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_STEALBLOCK(System.Collections.Generic.List<long> Params)
        {
            long Who = 0;
            int TargetBlockID = 0;

            ParseParam_STEALBLOCK(Params, ref Who, ref TargetBlockID);

            // Example: [100, 8] logs "Who=100 TargetBlockID=8 ".
            return string.Format("Who={0} TargetBlockID={1} ", Who, TargetBlockID);
        }
        /// <summary>
        /// コンサートから特殊ステータスを取得
        /// </summary>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_STEALBUFF_CONCERT(int SrcBlockID, int DestBlockID)
        {
            // Source and destination block IDs go in that order, and ParseParam_STEALBUFF_CONCERT
            // reads them back by position.
            gParams.Clear();
            gParams.Add(SrcBlockID);
            gParams.Add(DestBlockID);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="SrcBlockID">交換元となるブロック</param>
        /// <param name="DestBlockID">交換先となるブロック</param>
        static public void ParseParam_STEALBUFF_CONCERT(System.Collections.Generic.List<long> Params, ref int SrcBlockID, ref int DestBlockID)
        {
            // Fewer than two entries makes the indexer throw. Both values are narrowed to int.
            SrcBlockID = (int)Params[0];
            DestBlockID = (int)Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_STEALBUFF_CONCERT(System.Collections.Generic.List<long> Params)
        {
            int SrcBlockID = 0;
            int DestBlockID = 0;

            ParseParam_STEALBUFF_CONCERT(Params, ref SrcBlockID, ref DestBlockID);

            return string.Format("SrcBlockID={0} DestBlockID={1} ", SrcBlockID, DestBlockID);
        }
        /// <summary>
        /// 指定したプレイヤーから通行料を徴収.
        /// </summary>
        /// <param name="WhoTo">誰に支払うか</param>
        /// <param name="WhoFroms">支払い元</param>
        static public System.Collections.Generic.List<long> MakeParam_STEALMONEY(long WhoTo, System.Collections.Generic.List<long> WhoFroms)
        {
            // The receiving player leads and every paying player follows. So [100, 200, 300] means
            // 100 is WhoTo and 200 and 300 are WhoFroms.
            gParams.Clear();
            gParams.Add(WhoTo);
            gParams.AddRange(WhoFroms);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="WhoTo">誰に支払うか</param>
        /// <param name="WhoFroms">支払い元</param>
        static public void ParseParam_STEALMONEY(System.Collections.Generic.List<long> Params, ref long WhoTo, ref System.Collections.Generic.List<long> WhoFroms)
        {
            // WhoTo comes from index 0 and must exist. An empty Params throws before GetRange
            // runs.
            WhoTo = Params[0];
            // WhoFroms gets every later entry, or none if Params holds only the receiver.
            WhoFroms.AddRange(Params.GetRange(1, Params.Count - 1));
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_STEALMONEY(System.Collections.Generic.List<long> Params)
        {
            System.Collections.Generic.List<long> WhoFroms = new System.Collections.Generic.List<long>();
            long WhoTo = 0;

            ParseParam_STEALMONEY(Params, ref WhoTo, ref WhoFroms);

            // This string starts with a space and has a space before the equals sign of WhoFroms,
            // for example " WhoTo=100 WhoFroms =[200, 300] ".
            return string.Format(" WhoTo={0} WhoFroms ={1} ", WhoTo, MakeArrayToString(WhoFroms));
        }
        /// <summary>
        /// 通行料を回避
        /// </summary>
        /// <param name="WhoFrom">回避元のプレイヤー</param>
        /// <param name="WhoTo">回避する人</param>
        static public System.Collections.Generic.List<long> MakeParam_TAX_EVASION(long WhoFrom, long WhoTo)
        {
            // WhoFrom goes first and WhoTo second. Both are kept as long, so neither side is
            // narrowed.
            gParams.Clear();
            gParams.Add(WhoFrom);
            gParams.Add(WhoTo);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        static public void ParseParam_TAX_EVASION(System.Collections.Generic.List<long> Params, ref long WhoFrom, ref long WhoTo)
        {
            // Position alone decides the roles, so swapping the arguments in MakeParam_TAX_EVASION
            // swaps them here too.
            WhoFrom = Params[0];
            WhoTo = Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_TAX_EVASION(System.Collections.Generic.List<long> Params)
        {
            long WhoFrom = 0;
            long WhoTo = 0;

            ParseParam_TAX_EVASION(Params, ref WhoFrom, ref WhoTo);

            // Example: [100, 200] logs "WhoFrom=100 WhoTo=200 ".
            return string.Format("WhoFrom={0} WhoTo={1} ", WhoFrom, WhoTo);
        }
        /// <summary>
        /// ある自分のブロックに建っているコンサートを他プレイヤーのブロックに移動する
        /// </summary>
        /// <param name="TargetBlockID">交換元となるブロック</param>
        /// <param name="WhoTo">交換先となるブロック</param>
        static public System.Collections.Generic.List<long> MakeParam_TRANSFER_CONCERT(int TargetBlockID, long WhoTo)
        {
            // This is a mixed layout: a block ID at index 0, widened from int, and WhoTo at index
            // 1, kept as the long type the other builders use for player IDs.
            gParams.Clear();
            gParams.Add(TargetBlockID);
            gParams.Add(WhoTo);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="TargetBlockID">交換元となるブロック</param>
        /// <param name="WhoTo">交換先となるブロック</param>
        static public void ParseParam_TRANSFER_CONCERT(System.Collections.Generic.List<long> Params, ref int TargetBlockID, ref long WhoTo)
        {
            // Only index 0 is narrowed to int, and WhoTo keeps its full long value. Both indices
            // must exist.
            TargetBlockID = (int)Params[0];
            WhoTo = Params[1];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_TRANSFER_CONCERT(System.Collections.Generic.List<long> Params)
        {
            long WhoTo = 0;
            int TargetBlockID = 0;

            ParseParam_TRANSFER_CONCERT(Params, ref TargetBlockID, ref WhoTo);

            // The comma before WhoTo and the two trailing spaces are part of the text, for example
            // "TargetBlockID=8 ,WhoTo=100  ".
            return string.Format("TargetBlockID={0} ,WhoTo={1}  ", TargetBlockID, WhoTo);
        }
        /// <summary>
        /// プレイヤーを移動
        /// </summary>
        /// <param name="Who">移動するプレイヤー</param>
        static public System.Collections.Generic.List<long> MakeParam_MOVE_PLAYER(long Who)
        {
            // The list has a single element holding only the player ID.
            gParams.Clear();
            gParams.Add(Who);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Who">移動するプレイヤー</param>
        static public void ParseParam_MOVE_PLAYER(System.Collections.Generic.List<long> Params, ref long Who)
        {
            // Any entries after index 0 are ignored, and an empty Params throws.
            Who = Params[0];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_MOVE_PLAYER(System.Collections.Generic.List<long> Params)
        {
            long Who = 0;

            ParseParam_MOVE_PLAYER(Params, ref Who);

            // Ends with two spaces, for example "Who=100  ".
            return string.Format("Who={0}  ", Who);
        }
        /// <summary>
        /// プレイヤーをランダム移動
        /// </summary>
        /// <param name="Who">移動するプレイヤー</param>
         static public System.Collections.Generic.List<long> MakeParam_TELEPORT_PLAYER(long Who)
        {
            // Uses the same single-element layout as MOVE_PLAYER, so only the action type
            // separates the two.
            gParams.Clear();
            gParams.Add(Who);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Who">移動するプレイヤー</param>
        static public void ParseParam_TELEPORT_PLAYER(System.Collections.Generic.List<long> Params, ref long Who)
        {
            // Reads only index 0, which must exist.
            Who = Params[0];
        }
         /// <summary>
         /// ログ用パラメータ作成
         /// </summary>
        static public string MakeGamePlayLog_TELEPORT_PLAYER(System.Collections.Generic.List<long> Params)
        {
            long Who = 0;

            ParseParam_TELEPORT_PLAYER(Params, ref Who);

            return string.Format("Who={0}  ", Who);
        }
        /// <summary>
        /// プレイヤーをサイコロを振らせる
        /// </summary>
        /// <param name="Who">移動するプレイヤー</param>
        static public System.Collections.Generic.List<long> MakeParam_ONE_MORE_DICE(long Who)
        {
            // This is the single-element layout once more, with just the player ID at index 0.
            gParams.Clear();
            gParams.Add(Who);

            return gParams;
        }
        /// <summary>
        /// パラメータからパース.
        /// </summary>
        /// <param name="Params">ActionTableで保持しているパラメータ</param>
        /// <param name="Who">移動するプレイヤー</param>
        static public void ParseParam_ONE_MORE_DICE(System.Collections.Generic.List<long> Params, ref long Who)
        {
            // Entries beyond index 0 are ignored, and an empty Params throws.
            Who = Params[0];
        }
        /// <summary>
        /// ログ用パラメータ作成
        /// </summary>
        static public string MakeGamePlayLog_ONE_MORE_DICE(System.Collections.Generic.List<long> Params)
        {
            long Who = 0;

            ParseParam_ONE_MORE_DICE(Params, ref Who);

            return string.Format("Who={0}  ", Who);
        }
        /// <summary>
        /// Builds one log line for a skill action: the enum name in brackets, followed by the text
        /// from the matching MakeGamePlayLog_ helper. Params must follow the layout of that same
        /// action type, because each helper reads by position. A list that is too short throws
        /// inside the parser.
        /// </summary>
        static public string MakeGamePlayLog_SkillAction(global::GDE_SkillActionType ActionType, System.Collections.Generic.List<long> Params)
        {
            // With an empty default, any ActionType that has no case below, including NONE, logs
            // just the bracketed name followed by a space.
            string AdditionInfo = "";
            // Each case passes Params unchanged to its helper, and each helper parses into its own
            // fresh locals, so Params is only read.
            switch(ActionType)
            {
                case global::GDE_SkillActionType.APPLY_BUFF_TO_BLOCK:
                    AdditionInfo = MakeGamePlayLog_APPLY_BUFF_TO_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.APPLY_BUFF_TO_PLAYER:
                    AdditionInfo = MakeGamePlayLog_APPLY_BUFF_TO_PLAYER(Params);
                    break;
                case global::GDE_SkillActionType.APPLY_PASSIVEBUFF_TO_BLOCK:
                    AdditionInfo = MakeGamePlayLog_APPLY_PASSIVEBUFF_TO_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.BONUS_MONEY:
                    AdditionInfo = MakeGamePlayLog_BONUS_MONEY(Params);
                    break;
                case global::GDE_SkillActionType.DISPOSAL_CONCERT:
                    AdditionInfo = MakeGamePlayLog_DISPOSAL_CONCERT(Params);
                    break;
                case global::GDE_SkillActionType.DOWNGRADE_CONCERT:
                    AdditionInfo = MakeGamePlayLog_DOWNGRADE_CONCERT(Params);
                    break;
                case global::GDE_SkillActionType.EXCHANGE_CONCERT:
                    AdditionInfo = MakeGamePlayLog_EXCHANGE_CONCERT(Params);
                    break;
                case global::GDE_SkillActionType.HOTLINE:
                    AdditionInfo = MakeGamePlayLog_HOTLINE(Params);
                    break;
                case global::GDE_SkillActionType.KNOCKBACK:
                    AdditionInfo = MakeGamePlayLog_KNOCKBACK(Params);
                    break;
                case global::GDE_SkillActionType.MOVE_CONCERT:
                    AdditionInfo = MakeGamePlayLog_MOVE_CONCERT(Params);
                    break;
                // NONE has no parameters to describe, so AdditionInfo stays empty.
                case global::GDE_SkillActionType.NONE:
                    break;
                case global::GDE_SkillActionType.PULLPLAYER:
                    AdditionInfo = MakeGamePlayLog_PULLPLAYER(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_ALLTYPE_BUFF_FROM_BLOCK:
                    AdditionInfo = MakeGamePlayLog_REMOVE_ALLTYPE_BUFF_FROM_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_ALLTYPE_BUFF_FROM_PLAYER:
                    AdditionInfo = MakeGamePlayLog_REMOVE_ALLTYPE_BUFF_FROM_PLAYER(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_BUFF_FROM_BLOCK:
                    AdditionInfo = MakeGamePlayLog_REMOVE_BUFF_FROM_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_BUFF_FROM_PLAYER:
                    AdditionInfo = MakeGamePlayLog_REMOVE_BUFF_FROM_PLAYER(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_DEBUFF_FROM_BLOCK:
                    AdditionInfo = MakeGamePlayLog_REMOVE_DEBUFF_FROM_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_DEBUFF_FROM_PLAYER:
                    AdditionInfo = MakeGamePlayLog_REMOVE_DEBUFF_FROM_PLAYER(Params);
                    break;
                case global::GDE_SkillActionType.REMOVE_PASSIVE_BUFF_FROM_BLOCK:
                    AdditionInfo = MakeGamePlayLog_REMOVE_PASSIVE_BUFF_FROM_BLOCK(Params);
                    break;
                case global::GDE_SkillActionType.STEALBLOCK:
                    AdditionInfo = MakeGamePlayLog_STEALBLOCK(Params);
                    break;
                case global::GDE_SkillActionType.STEALBUFF_CONCERT:
                    AdditionInfo = MakeGamePlayLog_STEALBUFF_CONCERT(Params);
                    break;
                case global::GDE_SkillActionType.STEALMONEY:
                    AdditionInfo = MakeGamePlayLog_STEALMONEY(Params);
                    break;
                case global::GDE_SkillActionType.TAX_EVASION:
                    AdditionInfo = MakeGamePlayLog_TAX_EVASION(Params);
                    break;
                case global::GDE_SkillActionType.TRANSFER_CONCERT:
                    AdditionInfo = MakeGamePlayLog_TRANSFER_CONCERT(Params);
                    break;
            }

            // Example: APPLY_BUFF_TO_BLOCK with [7, 3, 5] gives "[APPLY_BUFF_TO_BLOCK] BuffID=7
            // TargetBlocks=[3, 5] ", and NONE gives "[NONE] ".
            return string.Format("[{0}] {1}", ActionType.ToString(), AdditionInfo);
        }


        /// <summary>
        /// Formats block IDs as a bracketed list separated by a comma and a space: "[]" when empty,
        /// "[4]" for one item, "[1, 2, 3]" for three.
        /// </summary>
        static string MakeArrayToString(System.Collections.Generic.List<int> int_array)
        {
            string Result = "[";
            for(int i = 0; i < int_array.Count; i++)
            {
                Result += int_array[i].ToString();
                // The separator is skipped after the last element, so no trailing comma appears.
                // An empty list never enters the loop and returns "[]".
                if(i != int_array.Count-1)
                    Result += ", ";
            }
            Result += "]";
            return Result;
        }

        /// <summary>
        /// Formats the same way as the int overload but for lists of long. Overload resolution
        /// picks this version whenever a List&lt;long&gt; is passed.
        /// </summary>
        static string MakeArrayToString(System.Collections.Generic.List<long> int_array)
        {
            string Result = "[";
            for (int i = 0; i < int_array.Count; i++)
            {
                Result += int_array[i].ToString();
                if (i != int_array.Count - 1)
                    Result += ", ";
            }
            Result += "]";
            return Result;
        }

        /// <summary>
        /// This is the shared output buffer for every MakeParam method. Each builder clears and
        /// refills it and returns this same instance, so a result kept across another MakeParam
        /// call is replaced by the newer parameters.
        /// </summary>
        static System.Collections.Generic.List<long> gParams = new System.Collections.Generic.List<long>();
    }
}
