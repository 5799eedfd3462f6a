// The player's console: `dotnet run --project stubs/Player -- [SCENE]` starts at SCENE (Sys.Title by
// default) and reads one command a line until quit or the end of the input.
using System;
using Player;

GamePlayer player = new GamePlayer(args.Length > 0 ? args[0] : "Sys.Title");
string line;
while (!player.Quit && (line = Console.ReadLine()) != null)
{
	player.Do(line);
}
if (!player.Quit) player.Do("quit");
