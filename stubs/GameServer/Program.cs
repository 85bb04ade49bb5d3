// Stand-in for the game's server: starts it on loopback (port 5080, or the one given) and serves
// until the process is stopped.
using System;
using System.Threading;

public static class ServerProgram
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        using (var server = new GameServer(port))
        {
            Console.Error.WriteLine("game server on " + server.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
