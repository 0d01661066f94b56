/*
 * Unity component singleton that owns one NetProcessor per flow type and drives at most one at a
 * time. AwakeInstance builds and initialises the Match, Game and ValidateGame processors.
 * StartNetProcess picks one and starts it, and Update drives it each frame. The reference is
 * dropped when the processor's Update reports completion or when EndNetProcess is called.
 * SendEvent forwards text commands to the running processor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Network;
using Network.Web;
using Network.Game;

using Singleton.Data;
using Singleton.Component;

using common;
using common.protocol;
using common.protocol.g2c;

public class NetProcessorManager : SingletonComponent<NetProcessorManager>
{
	public enum NetProcessorType
	{
		None,
		Match,
		PartyMatch,
		Game,
		ValidateGame,
	}

	/// <summary>
	/// Only Match, Game and ValidateGame are added, so looking up None or PartyMatch in
	/// StartNetProcess throws KeyNotFoundException.
	/// </summary>
	private Dictionary<NetProcessorType, NetProcessor> AllNetProcessor = new Dictionary<NetProcessorType, NetProcessor>();
	public NetProcessor CurrentProcessor { get; protected set; }

	#region Interface

	protected override void AwakeInstance()
	{
		AllNetProcessor.Add(NetProcessorType.Match, new NetProcessor_Match());
		AllNetProcessor.Add(NetProcessorType.Game, new NetProcessor_Game());
		AllNetProcessor.Add(NetProcessorType.ValidateGame, new NetProcessor_ValidateGame());

		foreach (var pair in AllNetProcessor)
		{
			pair.Value.Init();
		}
	}

	protected override bool InitInstance()
	{
		return true;
	}

	protected override void ReleaseInstance()
	{
	}

	private void Update()
	{
		// A false return means the processor has finished and already run its callback, so the
		// reference is dropped.
		if (CurrentProcessor != null && !CurrentProcessor.Update())
		{
			CurrentProcessor = null;
		}
	}

	
	public void StartNetProcess(NetProcessorType Type, CallbackInt OnComplete, NetProcessor.NetStateID InitState)
	{
		if (CurrentProcessor != null)
		{
			log.error("NetProcessorManager.StartNetProcess() ==> (CurrentProcessor != null)");

			// The earlier processor is only logged and dropped here; the requested one starts
			// right after.
			CurrentProcessor = null;
		}
		
		CurrentProcessor = AllNetProcessor[Type];
		CurrentProcessor.Start(OnComplete,InitState);
	}

	public void EndNetProcess()
	{
		if (CurrentProcessor != null)
		{
			CurrentProcessor.End();
		}

		CurrentProcessor = null;
	}

	public void SendEvent(string msg)
	{
		if (CurrentProcessor != null)
		{
			CurrentProcessor.SendEvent(msg);
		}
	}


	#endregion

}
