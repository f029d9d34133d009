// Stand-in for the game's server, started as
// dotnet run --project stubs/GameServer -- [--port N] [--version V] [--old V] [--seats N] [--closed]
//   [--blocked NAME] [--chat] [--hands FILE] [--website URL] [--account TEXT]
using GameServer;

Server server = new Server(Options.Parse(args)).Start();
Console.WriteLine("game server stand-in on http://localhost:" + server.Port + "/");
await Task.Delay(Timeout.Infinite);
