// Stand-in for the game's login and game servers (not a game server): replies from a file.
// dotnet run --project stubs/GameServer -- [replyfile] [loginPort] [gamePort] [httpPort]
using System;
using System.IO;
using System.Threading;

class Program
{
    static void Main(string[] args)
    {
        string file = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "replies.txt");
        GameServerStandIn server = GameServerStandIn.Start(File.ReadAllText(file),
            args.Length > 1 ? int.Parse(args[1]) : 4811, args.Length > 2 ? int.Parse(args[2]) : 4812, args.Length > 3 ? int.Parse(args[3]) : 4813);
        Console.WriteLine("GameServer stand-in: login port " + server.LoginPort + ", game port " + server.GamePort + ", http port " + server.HttpPort + ", replies from " + file);
        Thread.Sleep(Timeout.Infinite);
    }
}
