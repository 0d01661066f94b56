/*
 * Plays and stops map-type effect sounds by clip name through SoundMgr. Play returns an instance
 * id, or 0 for an empty name, and Stop ignores an id of 0.
 */
using UnityEngine;

public class PlaySound_GameEffect
{
    public static ulong Play(string sound_name, bool bLoop=false)
    {
        if (string.IsNullOrEmpty(sound_name))
            return 0uL;

        return Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_MAP, sound_name, bLoop);
    }

    public static void Stop(ulong snd_inst_id)
    {
        if (snd_inst_id == 0uL)
            return;

        Singleton.Component.SingletonComponent<SoundMgr>.Instance.StopEffectSound(snd_inst_id, false);
    }
}
