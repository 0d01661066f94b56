// Stands in for the game's servers: one program on 127.0.0.1 that starts each part and runs until Ctrl+C.
using System;
using System.Threading;

namespace StandIn.Server
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var quit = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };

			using var web = WebApi.Start(WebApi.PORT);
			var certificate = TlsListener.MakeCertificate();
			using var game = GameServer.Start(web.AccountOf, certificate);
			web.Gate(GameServer.HOST, GameServer.MATCH_PORT);
			using var community = Community.Start(web.AccountOf, game, certificate);
			using var patch = Patch.Start();

			// An operator's notices, typed on the console (see Community.Notice).
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					if (line.Trim().Length > 0)
						Console.WriteLine(community.Notice(line));
			}) { IsBackground = true }.Start();
			quit.Wait();
		}
	}
}
