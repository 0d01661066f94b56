/*
 * Static helpers that play character voices through SoundMgr. Social and system voices pick a
 * random clip suffix from a per-type list and prefix it with the artist name, and they need a
 * non-empty prefix. The other methods play, stop or measure a clip by its full name, under either
 * the artist or the normal character resource type.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaySound_Character
{
    public enum SocialVoiceType
    {
        NONE = 0,
        ARTIST_SOCIAL_ANGRY,
        ARTIST_SOCIAL_SMILE,
        ARTIST_SOCIAL_IDLE,
        ARTIST_SOCIAL_SAD,
    }

    /// <summary>
    /// Each type has two clip suffixes. NONE has no entry, so Play_SocialVoice returns without
    /// playing.
    /// </summary>
    static Dictionary<SocialVoiceType, List<string>> AllSocialVoiceDefs = new Dictionary<SocialVoiceType, List<string>>()
    {
        { SocialVoiceType.ARTIST_SOCIAL_ANGRY, new List<string>(){"Social_Angry_01", "Social_Angry_02"} },
        { SocialVoiceType.ARTIST_SOCIAL_SMILE, new List<string>(){"Social_Smile_01", "Social_Smile_02"} },
        { SocialVoiceType.ARTIST_SOCIAL_IDLE, new List<string>(){"Social_Idle_01", "Social_Idle_02"} },
        { SocialVoiceType.ARTIST_SOCIAL_SAD, new List<string>(){"Social_Sad_01", "Social_Sad_02"} },
    };

    public enum SystemVoiceType
    {
        NONE = 0,
        SYSTEM_ARTIST_GAME_START,
        SYSTEM_ARTIST_GAME_WIN,
        SYSTEM_ARTIST_GAME_LOSE,
        /// <summary>
        /// These aliases share values with GAME_WIN and GAME_LOSE, so they look up the same lists.
        /// </summary>
        WIN_CHARACTER_VOICE = SYSTEM_ARTIST_GAME_WIN, LOSE_CHARACTER_VOICE = SYSTEM_ARTIST_GAME_LOSE,
    }

    static Dictionary<SystemVoiceType, List<string>> AllSystemVoiceDefs = new Dictionary<SystemVoiceType, List<string>>()
    {
        { SystemVoiceType.SYSTEM_ARTIST_GAME_START, new List<string>(){"System_GameStart_01", "System_GameStart_01"} },
        { SystemVoiceType.SYSTEM_ARTIST_GAME_WIN, new List<string>(){"System_GameWin_01", "System_GameWin_01"} },
        { SystemVoiceType.SYSTEM_ARTIST_GAME_LOSE, new List<string>(){"System_GameLose_01", "System_GameLose_02"} },
    };

    public static void Play_SocialVoice(SocialVoiceType type, string artist_prefix = "")
    {
        if (!AllSocialVoiceDefs.ContainsKey(type))
            return;

        if (string.IsNullOrEmpty(artist_prefix))
        {
            common.log.error("Play_SocialVoice() : Invalid call");
            return;
        }

        // For example, prefix "A" and a pick of "Social_Smile_02" give "A_Social_Smile_02".
        string name = artist_prefix+"_"+GetSocialVoice(type);
        Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_CHARACTER_ARTIST, name, false);
    }

    public static void Play_SystemVoice(SystemVoiceType type, string artist_prefix = "")
    {
        if (!AllSystemVoiceDefs.ContainsKey(type))
            return;

        if( string.IsNullOrEmpty(artist_prefix) )
        {
            common.log.error("Play_SocialVoice() : Invalid call");
            return;
        }

        string name = artist_prefix+"_"+GetSystemVoice(type);
        Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_CHARACTER_ARTIST, name, false);
    }

    public static void Play_ArtistVoice(string sound_name, bool is_loop)
    {
        if (string.IsNullOrEmpty(sound_name))
            return;

        Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_CHARACTER_ARTIST, sound_name, is_loop);
    }

    /// <summary>
    /// Returns SoundMgr's instance id, or 0 for an empty name. That id is what Stop takes.
    /// </summary>
    public static ulong Play_NormalVoice(string sound_name, bool is_loop)
    {
        if (string.IsNullOrEmpty(sound_name))
            return 0uL;

        return Singleton.Component.SingletonComponent<SoundMgr>.Instance.PlaySound(ResourceMgr.ResType.SOUND_CHARACTER, sound_name, is_loop);
    }

    /// <summary>
    /// The id is passed through as given, including 0.
    /// </summary>
    public static void Stop(ulong snd_id)
    {
        Singleton.Component.SingletonComponent<SoundMgr>.Instance.StopEffectSound(snd_id, false);
    }

    public static float Length(string sound_name, bool isArtist)
    {
        if (string.IsNullOrEmpty(sound_name))
            return 0f;

        if (isArtist)
            return Singleton.Component.SingletonComponent<SoundMgr>.Instance.GetSoundLength(ResourceMgr.ResType.SOUND_CHARACTER_ARTIST, sound_name);
        else
            return Singleton.Component.SingletonComponent<SoundMgr>.Instance.GetSoundLength(ResourceMgr.ResType.SOUND_CHARACTER, sound_name);
    }

    static string GetSocialVoice(SocialVoiceType type)
    {
        if (AllSocialVoiceDefs.ContainsKey(type))
        {
            int voice_count = AllSocialVoiceDefs[type].Count;
            // Integer Random.Range excludes its upper bound, so a list of 2 yields index 0 or 1.
            int voice_index = Random.Range(0, voice_count);

            return AllSocialVoiceDefs[type][voice_index];
        }

        // The Play methods check the key first, so this empty result is not reached from them.
        return string.Empty;
    }

    static string GetSystemVoice(SystemVoiceType type)
    {
        if (AllSystemVoiceDefs.ContainsKey(type))
        {
            int voice_count = AllSystemVoiceDefs[type].Count;
            int voice_index = Random.Range(0, voice_count);

            return AllSystemVoiceDefs[type][voice_index];
        }

        return string.Empty;
    }
}
