using System;
using System.Collections.Generic;
using System.Linq;
using common.dto.web;
using Network.Web.Client;
using RenneRa.Window;
using StandIn.Server;
using UnityEngine;

namespace Tests.LobbyJobs
{
	// A returning guest (signed in earlier today) with a nickname, past the tutorial, signed in through the login window and into the lobby;
	// or a newcomer: the account as the web API makes it, signed in on a device that has not shown him the tutorial's chapters.
	public class Lobby : IDisposable
	{
		public readonly WebApi Web;
		public readonly List<string> Log;
		readonly IDisposable m_patch;

		public Lobby() : this(null)
		{
		}

		// setup: what the account holds before the login (as earlier play would have left it).
		protected Lobby(Action<Owned> setup, bool newcomer = false)
		{
			m_patch = Patch.Start();
			Web = WebApi.Start(WebApi.PORT);
			if (!newcomer)
				Account.NICKNAME = "tester";
			Account.LAST_LOGIN_DATE = DateTime.Now;
			setup?.Invoke(Web.owned);
			Log = Frames.StartAsReturningGuest();
			if (!newcomer)
				PlayerPrefs.SetInt("First_Time_Play", 1);
			Do(() => Window<UI_Window_Main_Login>(WindowID.BEGIN_OUTGAME_MAIN_WINDOW).OnBtnClick_Login());
			// The login asks for the shop list without entering; the tutorial's windows enter with it.
			if (!newcomer && !LobbyManager.Get().IsEntryLobby)
				Do(() => Status.OnRequest_ShopProductList(true));
		}

		public ClientLobbyStatus Status => LobbyManager.Get().LobbyStatus;
		public ACCOUNT Account => Web.owned.account_info;
		public int Sent => Log.Count(l => l.StartsWith("--net : send"));

		// The exceptions logged since the last call (the engine logs a callback's exception and goes on).
		public List<string> Exceptions()
		{
			var found = Log.Skip(m_checked).Where(l => l.StartsWith("[Exception]")).ToList();
			m_checked = Log.Count;
			return found;
		}
		int m_checked;

		public static T Window<T>(WindowID id) where T : WindowBase
		{
			return (T)WindowOutGameManager.Get().GetWindow(id);
		}

		// A window's own state that it keeps to itself.
		public static T Field<T>(object owner, string name)
		{
			for (var type = owner.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		public static bool Shown(WindowID id)
		{
			return WindowOutGameManager.Get().IsShownWindowLobby(id);
		}

		// Runs a handler, then frames until the web client has sent and handled all it queued.
		public void Do(Action handler)
		{
			handler();
			int idle = 0;
			Until(() => (idle = HttpProtocolManager.GetInstance().IsWaitingResponse ? 0 : idle + 1) > 5);
		}

		// Runs frames until the condition holds (the web answers arrive on the client's own thread between frames).
		public bool Until(Func<bool> done, double seconds = 20)
		{
			return Frames.Until(done, seconds);
		}

		public void Dispose()
		{
			Web.Dispose();
			m_patch.Dispose();
			PlayerPrefs.DeleteAll();
		}
	}
}
