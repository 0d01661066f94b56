/*
 * Static helpers for legacy Animation components, each returning early when the component is null.
 * PlayAnimation restarts a clip from time zero at a given speed, while ReadyAni and ResetAni pose
 * an object at a clip's first frame. ReadyAni queues a stop that this component's LateUpdate
 * applies to the whole Animation before clearing the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class AnimationUtil : Singleton.Component.SingletonComponent<AnimationUtil>
{
  /// <summary>
  /// Shared by every caller; ReadyAni adds to it and each LateUpdate stops every queued Animation,
  /// then empties it.
  /// </summary>
  static List<LateUpdateCommand_Stop> LateUpdateCommands = new List<LateUpdateCommand_Stop>();

	protected override void AwakeInstance()
	{
	}

	protected override bool InitInstance()
	{
		return true;
	}

	protected override void ReleaseInstance()
	{
	}


  void LateUpdate()
  {
    if (LateUpdateCommands.Count == 0)
      return;

    for (int i = 0; i < LateUpdateCommands.Count; i++)
    {
      LateUpdateCommands[i]._Anim.Stop();
    }

    LateUpdateCommands.Clear();
  }




	public static void PlayAnimation(Animation Anim, string AnimName, WrapMode mode, float AnimSpeed = 1.0f)
	{
		if (null == Anim) return;

		// GetClip yields null for an unknown name, which the UnityEngine.Object bool conversion
		// treats as false.
		if (!Anim.GetClip(AnimName))
		{
			common.log.error("AnimationUtil.PlayAnimation() ==> No Clip..  {0}", AnimName);
			return;
		}

		Anim[AnimName].time = 0.0f;
		Anim[AnimName].normalizedSpeed = 1.0f;
		Anim[AnimName].speed = AnimSpeed;
		Anim[AnimName].weight = 1.0f;
		Anim.wrapMode = mode;
		Anim.Play(AnimName);
	}

	public static void StopAnimation(Animation Anim)
	{
		if (null == Anim) return;
		Anim.Stop();
	}

	public static void StopAnimation(Animation Anim, string ClipName)
	{
		if (null == Anim) return;
		Anim.Stop(ClipName);
	}

	public static bool IsPlayingAnimation(Animation Anim, string ClipName)
	{
		if (null != Anim) return Anim.IsPlaying(ClipName);

		return false;
	}


	public static void ReadyAni(Animation Anim, string ClipName)
	{
		if (null == Anim) return;

		Anim[ClipName].normalizedTime = 0.0f;
		Anim[ClipName].normalizedSpeed = 0.0f;
		Anim[ClipName].speed = 0.0f;

		Anim.Sample();
		// Playing at speed zero holds the clip at its start instead of advancing it.
		Anim.Play(ClipName);

    LateUpdateCommands.Add(new LateUpdateCommand_Stop(Anim));
	}

	public static void ResetAni(Animation Anim, string ClipName)
	{
		if (null == Anim) return;

		Anim[ClipName].normalizedTime = 0.0f;
		Anim[ClipName].normalizedSpeed = 0.0f;
		Anim[ClipName].speed = 0.0f;
		// Enabled only around Sample, so the first-frame pose is written once and the state is
		// left disabled.
		Anim[ClipName].enabled = true;

		Anim.Sample();

		Anim[ClipName].enabled = false;
	}

	public static float GetAniLength(Animation Anim, string ClipName)
	{
		if (null != Anim) return Anim.GetClip(ClipName).length;

		return 0.0f;
	}

	private class LateUpdateCommand_Stop
	{
		public LateUpdateCommand_Stop(Animation anim)
		{
			_Anim = anim;
		}

		public Animation _Anim = null;
	}
}
