// Entry point of the DCS server stand-in: DcsServer [TCP-PORT (6000)] [TABLE-FILE (pfd.json)].
// Console: "talk TEXT" sends a Talk message to every client; "quit" ends it.
using System;
using System.IO;
using System.Net;
using System.Threading;
using JALSAVO.UnityTcpClient;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var server = DcsServer.Load(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "pfd.json"));
        server.Start(IPAddress.Any, args.Length > 0 ? int.Parse(args[0]) : 6000, true);
        Console.WriteLine("DCS stand-in listening: TCP " + server.Port + ", UDP 5688 (discovery), UDP 5689 (detect)");
        string line;
        while ((line = Console.ReadLine()) != "quit")
        {
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            else if (line.StartsWith("talk "))
                server.Send(new UnityTalkCommand { Content = line.Substring(5) });
        }
    }
}
