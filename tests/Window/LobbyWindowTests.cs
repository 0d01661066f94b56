using RenneRa.Window;
using Xunit;
using static Tests.LobbyJobs.Lobby;

namespace Tests.Window
{
	// After login the lobby's windows are registered; each swipe window opens by its id and closes.
	[Collection("Engine")]
	public class LobbyWindowTests : IClassFixture<LobbyJobs.Lobby>
	{
		readonly LobbyJobs.Lobby m_lobby;

		public LobbyWindowTests(LobbyJobs.Lobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void Each_swipe_window_opens_by_its_id_and_closes()
		{
			Assert.True(LobbyManager.Get().IsEntryLobby);
			// BEGINE_SWIPE_WINDOW and END_SWIPE_WINDOW are bounds only; just the ids strictly
			// between them are opened.
			for (WindowID id = WindowID.BEGINE_SWIPE_WINDOW + 1; id < WindowID.END_SWIPE_WINDOW; id++)
			{
				m_lobby.Do(() => WindowOutGameManager.Get().ShowWindowLobby(id));
				Assert.True(Shown(id), id.ToString());
				m_lobby.Do(() => WindowOutGameManager.Get().HideWindowLobby(id));
				// Closing is polled with Until, while opening is asserted at once.
				Assert.True(m_lobby.Until(() => !Shown(id)), id.ToString());
			}
			// Checked once, after every window.
			Assert.Empty(m_lobby.Exceptions());
		}
	}
}
