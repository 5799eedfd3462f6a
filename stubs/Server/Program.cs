// Starts the stand-in game server on 127.0.0.1:PORT (default 8080) until it is stopped.
using System;
using System.Threading;
using Server;

GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
Console.WriteLine("[server] listening on 127.0.0.1:" + server.Port);
Thread.Sleep(Timeout.Infinite);
