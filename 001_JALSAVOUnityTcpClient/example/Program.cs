// Example: a caller of the client library. example HOST PORT [PFD-NAME (FIC101)]
// Runs every call once and prints each result and every CommunicationException message.
// It ends with SearchDCS, a UDP broadcast: run it only inside its own network namespace (README).
using System;
using System.Threading;
using JALSAVO.UnityTcpClient;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        string host = args[0], pfd = args.Length > 2 ? args[2] : "FIC101";
        var service = new CommunicationService();
        service.CommunicationException += (s, e) => Console.WriteLine("CommunicationException: " + e.Exception.Message);
        service.ReceivedLoginData += (s, e) => Console.WriteLine("ReceivedLoginData: " + e.LoginState);
        service.ReceivedTalkData += (s, e) => Console.WriteLine("ReceivedTalkData: " + e.Content);
        service.Initiallize("5b0c6a3e-2f4d-4c1a-9e7b-1d2f3a4b5c6d");

        service.Login("driller");
        service.Connect(host, int.Parse(args[1]));
        for (int i = 0; i < 200 && !service.Connected; i++)
            Thread.Sleep(10);
        Console.WriteLine("Connected: " + service.Connected);
        double value = 0;
        service.GetPFDValue(pfd, PFDValueType.OP, ref value);

        service.Login("driller");
        Console.WriteLine("LoginState: " + service.LoginState + ", UserInfo: " + service.UserInfo?.UserName + " " + service.UserInfo?.ProjectInfoID);
        Console.WriteLine("GetPFDValue " + pfd + " OP: " + service.GetPFDValue(pfd, PFDValueType.OP, ref value) + " " + value);
        Console.WriteLine("GetPFDValue " + pfd + " PV: " + service.GetPFDValue(pfd, PFDValueType.PV, ref value) + " " + value);
        Console.WriteLine("GetPFDID " + pfd + ": " + service.GetPFDID(pfd));
        service.SetPFDValue(pfd, PFDValueType.OP, value + 1);
        Console.WriteLine("SetPFDValue " + pfd + " OP " + (value + 1) + ", read back: " + service.GetPFDValue(pfd, PFDValueType.OP, ref value) + " " + value);
        Console.WriteLine("GetPFDID NOSUCH: " + service.GetPFDID("NOSUCH"));
        service.SendTalkData("司钻: 已关井");
        Thread.Sleep(500);

        service.Logout();
        Console.WriteLine("LoginState: " + service.LoginState);
        service.Disconnect();
        Console.WriteLine("Connected: " + service.Connected);
        service.SendTalkData("again");
        Console.WriteLine("Detect " + host + ": " + Communicator.Instance.Detect(host));

        service.SearchDCS();
        Thread.Sleep(1000);
        foreach (var dcs in service.GetDCSServerList())
            Console.WriteLine("DCS server: " + dcs.DCSServerIP + " " + dcs.ProjectName + " " + dcs.RawMeterial + " " + dcs.DCSUserName + " " + dcs.ProjectInfoID);
    }
}
