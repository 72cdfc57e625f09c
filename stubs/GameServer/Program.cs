// Stand-in for the game server: `dotnet run --project stubs/GameServer -- [--port N] [--tables DIR] [--admins ID,...]`.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 8090;
			string tables = null;
			string admins = string.Empty;
			for (int i = 0; i + 1 < args.Length; ++i)
			{
				if (args[i] == "--port")
					port = int.Parse(args[++i]);
				else if (args[i] == "--tables")
					tables = args[++i];
				else if (args[i] == "--admins")
					admins = args[++i];
			}

			Server server = new Server(tables);
			server.m_AdminIDs.UnionWith(admins.Split(',', StringSplitOptions.RemoveEmptyEntries));
			port = server.Start(port);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:{0}/ (tables: {1})", port, server.m_TableDir);

			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
		}
	}
}
