using StandIn;
using Xunit;

namespace Tests.LobbyJobs
{
	[Collection("Engine")]
	public class StoreTests : IClassFixture<Lobby>
	{
		readonly Lobby m_lobby;

		public StoreTests(Lobby lobby)
		{
			m_lobby = lobby;
		}

		[Fact]
		public void Login()
		{
			foreach (var l in m_lobby.Log) System.Console.WriteLine(l);
			Assert.True(LobbyManager.Get().IsEntryLobby);
		}
	}
}
