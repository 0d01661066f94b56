/*
 * Maps each MapSoundType to a fixed clip name and plays it through SoundMgr as a map sound,
 * looping or not. Play returns the sound's instance id, or 0 when the type has no clip. Stop takes
 * that id and ignores 0, so a failed Play can be passed to Stop as-is.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaySound_Map
{
    /// <summary>
    /// Only types with an entry in MapSoundDefs play anything. NONE has none, and a new member
    /// without an entry makes Play return 0 without playing.
    /// </summary>
    public enum MapSoundType
    {
        NONE = 0,
        CONSTRUCT_CH_1,
        CONSTRUCT_CH_2,
        CONSTRUCT_CH_3,
        DESTRUCT_CH,
        GHOSTCITY_CH,
        DOWNGRADE_CH,
        AIRPORT_START,
        AIRPORT_END,
        CONSTRUCT_RESORT_1,
        CONSTRUCT_RESORT_2,
        DESTRCUT_RESORT_1,
        DESTRCUT_RESORT_2,
        TAX_MONEY_STEP_IN_1,
        TAX_MONEY_STEP_IN_2,
        TAX_MONEY_STEP_IN_3,
        TAX_MONEY_STEP_OUT_1,
        TAX_MONEY_STEP_OUT_2,
        TAX_MONEY_STEP_OUT_3,
        MINIGAME_OPEN,
        MINIGAME_READY,
        MINIGAME_IDLE_LOOP,
        MINIGAME_RESULT,
        MINIGAME_CLOSE,
        TAX_OPEN,
        TAX_IDLE_LOOP,
        TAX_CLOSE,
        STUDIO_APPEAR,
        STUDIO_DISAPPEAR,
        STUDIO_GATE
    }

    /// <summary>
    /// These names are passed to SoundMgr exactly as written, including differences in casing such
    /// as "In" and "out".
    /// </summary>
    static Dictionary<MapSoundType, string> MapSoundDefs = new Dictionary<MapSoundType, string>()
    {
        { MapSoundType.CONSTRUCT_CH_1,  "ConcertHall_Grade_Construct_0_to_1"},
        { MapSoundType.CONSTRUCT_CH_2,  "ConcertHall_Grade_Construct_0_to_2"},
        { MapSoundType.CONSTRUCT_CH_3,  "ConcertHall_Grade_Construct_0_to_3"},
        { MapSoundType.DESTRUCT_CH,     "ConcertHall_Grade_Destruct"},
        { MapSoundType.GHOSTCITY_CH,    "ConcertHall_Grade_GhostCity"},
        { MapSoundType.DOWNGRADE_CH,    "ConcertHall_Grade_DownGrade"},
        { MapSoundType.AIRPORT_START,   "Block_AirPlane_Start"},
        { MapSoundType.AIRPORT_END,     "Block_AirPlane_End"},
        { MapSoundType.CONSTRUCT_RESORT_1,  "Block_Resort_Construct_1"},
        { MapSoundType.CONSTRUCT_RESORT_2,  "Block_Resort_Construct_2"},
        { MapSoundType.DESTRCUT_RESORT_1,   "Block_Resort_Destruct_1"},
        { MapSoundType.DESTRCUT_RESORT_2,   "Block_Resort_Destruct_2"},
        { MapSoundType.TAX_MONEY_STEP_IN_1, "Block_Tax_Money_step1_In"},
        { MapSoundType.TAX_MONEY_STEP_IN_2, "Block_Tax_Money_step2_In"},
        { MapSoundType.TAX_MONEY_STEP_IN_3, "Block_Tax_Money_step3_In"},
        { MapSoundType.TAX_MONEY_STEP_OUT_1,"Block_Tax_Money_step1_out"},
        { MapSoundType.TAX_MONEY_STEP_OUT_2,"Block_Tax_Money_step2_out"},
        { MapSoundType.TAX_MONEY_STEP_OUT_3,"Block_Tax_Money_step3_out"},
        { MapSoundType.MINIGAME_OPEN,   "BG_CenterHall_Minigame_Open"},
        { MapSoundType.MINIGAME_READY,  "BG_CenterHall_Minigame_Ready"},
        { MapSoundType.MINIGAME_IDLE_LOOP,  "BG_CenterHall_Minigame_Idle_Loop"},
        { MapSoundType.MINIGAME_RESULT, "BG_CenterHall_Minigame_Result"},
        { MapSoundType.MINIGAME_CLOSE,  "BG_CenterHall_Minigame_Close"},
        { MapSoundType.TAX_OPEN, "BG_TaxGame_Start"},
        { MapSoundType.TAX_IDLE_LOOP, "BG_TaxGame_Loop"},
        { MapSoundType.TAX_CLOSE, "BG_TaxGame_End"},
        { MapSoundType.STUDIO_APPEAR, "Block_Studio_Appear"},
        { MapSoundType.STUDIO_DISAPPEAR, "Block_Studio_Disappear"},
        { MapSoundType.STUDIO_GATE, "Block_Studio_Gate"},
    };

    /// <summary>
    /// When bLoop is true the returned id is kept by the caller, since passing it to Stop is how
    /// this class ends the loop.
    /// </summary>
    public static ulong Play(MapSoundType type, bool bLoop=false)
    {
        if ( ! MapSoundDefs.ContainsKey(type))
            return 0uL;

        // The indexer follows the ContainsKey check, so it cannot throw for a missing key.
        string sound_name = MapSoundDefs[type];

        return Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_MAP, sound_name, bLoop);
    }

    public static void Stop(ulong snd_inst_id)
    {
        if (snd_inst_id == 0uL)
            return;

        Singleton.Component.SingletonComponent<SoundMgr>.Instance.StopEffectSound(snd_inst_id, false);
    }
}
