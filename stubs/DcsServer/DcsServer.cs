// Stand-in for the DCS server of 001_JALSAVOUnityTcpClient, not the real one. It speaks the client's
// protocol (UnityProtocol packets, the library's command types): login/logout replies, PFD reads
// and writes on the table it holds, chat, discovery replies on UDP 5688, detect replies on UDP 5689.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JALSAVO.UnityTcpClient;
using Newtonsoft.Json.Linq;

public class DcsServer
{
    public DCSServerInfo Info;
    public Dictionary<string, PFDControlData> Table = new Dictionary<string, PFDControlData>();
    public int Port;
    public Action<string> Log = Console.WriteLine;
    readonly List<TcpClient> clients = new List<TcpClient>();
    TcpListener listener;

    /// <summary>The file holds {"DCSServerInfo": {...}, "PFD": [PFDControlData...]}.</summary>
    public static DcsServer Load(string file)
    {
        var j = JObject.Parse(File.ReadAllText(file));
        var server = new DcsServer { Info = j["DCSServerInfo"].ToObject<DCSServerInfo>() };
        foreach (var pfd in j["PFD"].ToObject<List<PFDControlData>>())
            server.Table[pfd.PFDName] = pfd;
        return server;
    }

    /// <summary>Listens on TCP port (0: any free one) and UDP 5689; on UDP 5688 too when discovery is on.</summary>
    public void Start(IPAddress address, int port, bool discovery)
    {
        listener = new TcpListener(address, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Run(() => { while (true) { var c = listener.AcceptTcpClient(); lock (clients) clients.Add(c); Run(() => Serve(c)); } });
        var detect = new UdpClient(new IPEndPoint(address, 5689));
        Run(() => Answer(detect, data => new byte[] { 1 }));
        if (discovery)
        {
            var search = new UdpClient(new IPEndPoint(address, 5688));
            Run(() => Answer(search, data => UnityProtocol.ResolveToList(data).OfType<UnitySearchDCSCommand>().Any()
                ? UnityProtocol.Resolve(new UnitySearchDCSCommand { DCSServerInfo = Info }) : null));
        }
    }

    static void Run(ThreadStart loop)
    {
        new Thread(() => { try { loop(); } catch { } }) { IsBackground = true }.Start();
    }

    /// <summary>Replies to each datagram's sender with what reply gives (nothing for null).</summary>
    static void Answer(UdpClient udp, Func<byte[], byte[]> reply)
    {
        while (true)
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            var answer = reply(udp.Receive(ref remote));
            if (answer != null)
                udp.Send(answer, answer.Length, remote);
        }
    }

    /// <summary>Reads one client's packets (2-byte length, then JSON) until it closes.</summary>
    void Serve(TcpClient client)
    {
        var stream = client.GetStream();
        var head = new byte[2];
        try
        {
            while (true)
            {
                stream.ReadExactly(head);
                var body = new byte[head[0] * 256 + head[1] - 2];
                stream.ReadExactly(body);
                Handle(client, UnityProtocol.Resolve(body));
            }
        }
        catch { }
        lock (clients) clients.Remove(client);
        client.Close();
        Log("client left");
    }

    void Handle(TcpClient client, UnityCommand command)
    {
        if (command is UnityLoginCommand login)
        {
            Log(login.LoginState + ": " + login.UserInfo?.UserName);
            Write(client, login);
        }
        else if (command is UnityTalkCommand talk)
        {
            Log("talk: " + talk.Content);
            Write(client, talk);
        }
        else if (command is UnityPFDDataCommand pfd)
        {
            PFDControlData data;
            lock (Table)
            {
                // A name the table lacks gets no reply, as the client expects of an unknown control.
                if (!Table.TryGetValue(pfd.PFDName, out data))
                    return;
                var value = typeof(PFDControlData).GetProperty(pfd.PFDDataType + "Value");
                if (pfd.UnityCommandAction == "Write")
                {
                    value.SetValue(data, pfd.PFDValue);
                    Log("write " + pfd.PFDName + " " + pfd.PFDDataType + " = " + pfd.PFDValue);
                    return;
                }
                pfd.ID = data.ID;
                pfd.PFDValue = (double)value.GetValue(data);
            }
            Write(client, pfd);
        }
    }

    /// <summary>Sends the commands to every client, all in one write.</summary>
    public void Send(params UnityCommand[] commands)
    {
        lock (clients)
            foreach (var c in clients)
                Write(c, commands);
    }

    static void Write(TcpClient client, params UnityCommand[] commands)
    {
        var data = commands.SelectMany(UnityProtocol.Resolve).ToArray();
        lock (client)
            client.GetStream().Write(data);
    }
}
