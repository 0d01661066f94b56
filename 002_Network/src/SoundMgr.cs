using System.Collections.Generic;
using UnityEngine;
using Singleton.Component;
using Singleton.Data;

/// <summary>
/// Plays the background music and the effect sounds. Each effect gets its own source and an id
/// (0 is none); a sound that does not loop is freed once its clip has played.
/// </summary>
public class SoundMgr : SingletonComponent<SoundMgr>
{
	private const string BGM_PATH = "Sound/BGM/";

	private class EffectSound
	{
		public AudioSource Source;
		public float EndTime;
	}

	private readonly Dictionary<ulong, EffectSound> EffectSounds = new Dictionary<ulong, EffectSound>();
	private ulong LastSoundID;
	private AudioSource BGMSource;
	private float BGMBaseVolume = 1f;

	public void PlayBGM(string _name, bool _loop, float _volume)
	{
		if (null == BGMSource)
			BGMSource = gameObject.AddComponent<AudioSource>();

		BGMSource.Stop();
		BGMSource.clip = SingletonData<ResourceMgr>.Instance.Load<AudioClip>(ResourceMgr.ResType.USE_RESDIR_BEGIN, BGM_PATH + _name);
		BGMSource.loop = _loop;
		BGMBaseVolume = _volume;
		BGMSource.volume = _volume * GameOption.BGMVolume;
		BGMSource.Play();
	}

	/// <summary>
	/// The music playing follows the option's volume as it is set.
	/// </summary>
	public void ApplyBGMVolume()
	{
		if (null != BGMSource)
			BGMSource.volume = BGMBaseVolume * GameOption.BGMVolume;
	}

	public ulong PlaySound(ResourceMgr.ResType _type, string _name, bool _loop)
	{
		AudioClip clip = SingletonData<ResourceMgr>.Instance.Load<AudioClip>(_type, _name);
		if (null == clip)
			return 0uL;

		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = _loop;
		source.volume = GameOption.FXSoundVolume;
		source.Play();

		EffectSounds.Add(++LastSoundID, new EffectSound { Source = source, EndTime = _loop ? float.MaxValue : Time.time + clip.length });
		return LastSoundID;
	}

	/// <summary>
	/// An id that is 0 or already freed is let go.
	/// </summary>
	public void StopEffectSound(ulong _sound_id, bool _fade_out)
	{
		EffectSound sound;
		if (EffectSounds.TryGetValue(_sound_id, out sound))
		{
			EffectSounds.Remove(_sound_id);
			sound.Source.Stop();
			Destroy(sound.Source);
		}
	}

	public float GetSoundLength(ResourceMgr.ResType _type, string _name)
	{
		AudioClip clip = SingletonData<ResourceMgr>.Instance.Load<AudioClip>(_type, _name);
		return (null != clip) ? clip.length : 0f;
	}

	private void Update()
	{
		List<ulong> ended = null;
		foreach (KeyValuePair<ulong, EffectSound> sound in EffectSounds)
		{
			if (sound.Value.EndTime <= Time.time)
				(ended ?? (ended = new List<ulong>())).Add(sound.Key);
		}
		if (null != ended)
		{
			foreach (ulong id in ended)
				StopEffectSound(id, false);
		}
	}
}
