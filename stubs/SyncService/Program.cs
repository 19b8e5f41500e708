// Replacement stand-in of the LanroLix Web sync service, for running and testing TellaRa.
// Usage: SyncService [--port N] [--data troop.json]. Prints the base URL (set TELLARA_SYNC_URL to it),
// then serves until stdin closes, "quit" is typed, or it is killed.
namespace SyncService
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 5077;
			string data = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port))
					i++;
				else if (args[i] == "--data" && i + 1 < args.Length)
					data = args[++i];
				else
				{
					Console.Error.WriteLine("usage: SyncService [--port N] [--data FILE]");
					return 2;
				}
			}
			using (SyncServer server = SyncServer.Start(port, data))
			{
				server.Log = line => Console.Error.WriteLine(line);
				Console.WriteLine(server.BaseUrl);
				string input;
				while ((input = Console.ReadLine()) != null && input.Trim() != "quit")
				{
				}
			}
			return 0;
		}
	}
}
