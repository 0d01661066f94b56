/*
 * Plays a named dice sound once through SoundMgr, returning its instance id, or 0 for an empty
 * name.
 */
using UnityEngine;

public class PlaySound_Dice
{
    public static ulong Play(string sound_name)
    {
        if (string.IsNullOrEmpty(sound_name))
            return 0uL;

        return Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_DICE, sound_name, false);
    }
}
