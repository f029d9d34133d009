// The host's part, started as dotnet run --project stubs/Player -- [--server URL] [--data DIR]:
// loads the login scene and reads commands, one a line, from standard input.
using Player;

string server = DataStatic.Server, data = Path.Combine(Environment.CurrentDirectory, "player-data");
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--server") server = args[i + 1];
    else if (args[i] == "--data") data = args[i + 1];
}

Scenes.Register();
var session = new Session(server, data);
session.Start().ForEach(Console.WriteLine);
string line;
while (!session.Quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0 || line.StartsWith('#')) continue;
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    if (line.Trim() == "quit") break;
    session.Run(line).ForEach(Console.WriteLine);
}
