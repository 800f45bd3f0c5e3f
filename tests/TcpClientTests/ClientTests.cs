// 001's client (CommunicationService over the Communicator singleton) against the DCS stand-in on
// 127.0.0.1, started in-process once: Communicator binds UDP 5688 once per process, so one service
// serves every test, and the tests run one at a time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JALSAVO.UnityTcpClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClientTests
{
    /// <summary>
    /// Project ID handed to Initiallize; the login test expects UserInfo.ProjectInfoID to echo it,
    /// and the search replies below are built with it.
    /// </summary>
    const string Project = "5b0c6a3e-2f4d-4c1a-9e7b-1d2f3a4b5c6d";
    /// <summary>
    /// Loaded from pfd.json next to the test assembly; its Table gives the expected control IDs, as
    /// in the FIC101 ID check.
    /// </summary>
    static readonly DcsServer server = DcsServer.Load(Path.Combine(AppContext.BaseDirectory, "pfd.json"));
    /// <summary>
    /// One service is shared by every test, so each test first brings it into the state it needs
    /// (Connect or LogIn) instead of assuming a fresh client.
    /// </summary>
    static readonly CommunicationService service = new CommunicationService();
    /// <summary>
    /// Events are raised off the test thread, hence concurrent queues; tests clear them before
    /// acting and compare whole contents, so a leftover entry from an earlier test would fail an
    /// equality assert.
    /// </summary>
    static readonly ConcurrentQueue<string> errors = new ConcurrentQueue<string>(), talks = new ConcurrentQueue<string>();
    static readonly ConcurrentQueue<UnityLoginState> logins = new ConcurrentQueue<UnityLoginState>();

    /// <summary>
    /// Runs once before the first test; port 0 lets the OS pick a free port, read later through
    /// server.Port, and the handlers are attached before Initiallize so no event raised during it
    /// is lost.
    /// </summary>
    static ClientTests()
    {
        server.Log = s => { };
        server.Start(IPAddress.Loopback, 0, false);
        service.CommunicationException += (s, e) => errors.Enqueue(e.Exception.Message);
        service.ReceivedTalkData += (s, e) => talks.Enqueue(e.Content);
        service.ReceivedLoginData += (s, e) => logins.Enqueue(e.LoginState);
        service.Initiallize(Project);
    }

    /// <summary>
    /// Checks done before each 10 ms sleep and gives up once more than ms has passed; with the
    /// default 2000 ms that is about 200 polls, and a condition already true returns true at once.
    /// </summary>
    static bool Until(Func<bool> done, int ms = 2000)
    {
        for (var t = Stopwatch.StartNew(); !done(); Thread.Sleep(10))
            if (t.ElapsedMilliseconds > ms)
                return false;
        return true;
    }

    /// <summary>
    /// Connected is only awaited, not expected right after Connect returns.
    /// </summary>
    static void Connect()
    {
        service.Connect("127.0.0.1", server.Port);
        Assert.True(Until(() => service.Connected));
    }

    /// <summary>
    /// Logs in only when not already logged in, then empties errors and logins so asserts see just
    /// what the test body causes.
    /// </summary>
    static void LogIn()
    {
        Connect();
        if (service.LoginState != UnityLoginState.Login)
            service.Login("driller");
        errors.Clear();
        logins.Clear();
    }

    [Fact]
    public void LoginGivesStateUserInfoAndEvent()
    {
        // Logout first so Login is a real state change; logins is cleared after it, leaving only
        // the Login event, and the asserts run with no wait, so Login must have set state and
        // raised the event before returning.
        Connect();
        service.Logout();
        logins.Clear();
        service.Login("driller");
        Assert.Equal(UnityLoginState.Login, service.LoginState);
        Assert.Equal("driller", service.UserInfo.UserName);
        Assert.Equal(Project, service.UserInfo.ProjectInfoID);
        Assert.Equal(new[] { UnityLoginState.Login }, logins);
    }

    [Fact]
    public void LogoutGivesLogoutState()
    {
        LogIn();
        service.Logout();
        Assert.Equal(UnityLoginState.Logout, service.LoginState);
        // Exactly one Logout event, and logging out of a live session reports no error.
        Assert.Equal(new[] { UnityLoginState.Logout }, logins);
        Assert.Empty(errors);
    }

    [Fact]
    public void ReadsOPAndPV()
    {
        LogIn();
        double op = 0, pv = 0;
        // Success is the return value; the value itself comes back through the ref argument.
        Assert.True(service.GetPFDValue("FIC101", PFDValueType.OP, ref op));
        Assert.True(service.GetPFDValue("FIC101", PFDValueType.PV, ref pv));
        Assert.Equal((45.5, 12.3), (op, pv));
    }

    [Fact]
    public void ReadsIDAndReportsAnUnknownName()
    {
        LogIn();
        // The unknown name yields one error message that contains the name; LogIn cleared errors,
        // so it is the only one.
        Assert.Equal(server.Table["FIC101"].ID, service.GetPFDID("FIC101"));
        Assert.Equal(Guid.Empty, service.GetPFDID("NOSUCH"));
        Assert.Equal(new[] { "错误: 控件 NOSUCH 不存在!" }, errors);
    }

    [Fact]
    public void WritesThenReadsBack()
    {
        LogIn();
        double pv = 0;
        // Reading the same control right after the write must already see 9.5.
        service.SetPFDValue("PIC201", PFDValueType.PV, 9.5);
        Assert.True(service.GetPFDValue("PIC201", PFDValueType.PV, ref pv));
        Assert.Equal(9.5, pv);
    }

    [Fact]
    public void ChatsBothWays()
    {
        LogIn();
        talks.Clear();
        service.SendTalkData("已关井");
        // The client's own talk comes back through ReceivedTalkData, so the round trip is awaited
        // rather than asserted at once.
        Assert.True(Until(() => talks.Contains("已关井")));
        server.Send(new UnityTalkCommand { Content = "开泵" });
        Assert.True(Until(() => talks.Contains("开泵")));
    }

    [Fact]
    public void SplitsSeveralPacketsArrivingInOneRead()
    {
        LogIn();
        talks.Clear();
        // Three commands in one Send so they can reach the client in a single read; the client has
        // to split them and raise the events in order.
        server.Send(new UnityTalkCommand { Content = "1" }, new UnityTalkCommand { Content = "2" }, new UnityTalkCommand { Content = "3" });
        Assert.True(Until(() => talks.Count == 3));
        Assert.Equal(new[] { "1", "2", "3" }, talks);
    }

    [Fact]
    public void ReportsNotLoggedInAndNotConnected()
    {
        LogIn();
        // While logged out, GetPFDValue, GetPFDID and SendTalkData each report not logged in;
        // after Disconnect, Login and GetPFDValue each report no connection, giving the five
        // messages in that order.
        service.Logout();
        double v = 0;
        Assert.False(service.GetPFDValue("FIC101", PFDValueType.OP, ref v));
        Assert.Equal(Guid.Empty, service.GetPFDID("FIC101"));
        service.SendTalkData("x");
        service.Disconnect();
        service.Login("driller");
        Assert.False(service.GetPFDValue("FIC101", PFDValueType.OP, ref v));
        Assert.Equal(new[] { "错误:用户没有登录!", "错误:用户没有登录!", "错误:用户没有登录!",
            "错误:没有与DCS建立连接。", "错误:没有与DCS建立连接。" }, errors);
    }

    [Fact]
    public void ReconnectsRightAfterADisconnect()
    {
        // Ten rounds; the 50 ms pause then checks that tearing down the old connection does not
        // mark the new one as lost.
        for (int i = 0; i < 10; i++)
        {
            LogIn();
            service.Disconnect();
            service.Connect("127.0.0.1", server.Port);
            Assert.True(Until(() => service.Connected));
            Thread.Sleep(50);
            Assert.True(service.Connected);
            service.Login("driller");
            Assert.Equal(UnityLoginState.Login, service.LoginState);
        }
    }

    /// <summary>
    /// A peer that stops reading and then resets the connection while the client's writes are
    /// still in flight: the failed writes are reported and the process goes on.
    /// </summary>
    [Fact]
    public void ReportsWritesThatThePeerResets()
    {
        // Drops the shared server and connects to a bare listener instead; the next test's LogIn
        // reconnects to the server.
        service.Disconnect();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        // A small receive buffer plus 200 packets of a 60000-character talk keeps client writes
        // pending when the reset comes.
        listener.Server.ReceiveBufferSize = 4096;
        listener.Start();
        service.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using var peer = listener.AcceptTcpClient();
        listener.Stop();
        Assert.True(Until(() => service.Connected));
        errors.Clear();
        var talk = UnityProtocol.Resolve(new UnityTalkCommand { Content = new string('x', 60000) });
        for (int i = 0; i < 200; i++)
            Communicator.Instance.Send(talk);
        // Linger on with a zero timeout makes Close reset the connection instead of closing it
        // gracefully.
        peer.Client.LingerState = new LingerOption(true, 0);
        peer.Close();
        // The client must both see the connection as gone and report at least one error.
        Assert.True(Until(() => !service.Connected && !errors.IsEmpty));
    }

    [Fact]
    public void DetectAnswersWhereAServerListens()
    {
        Assert.True(Communicator.Instance.Detect("127.0.0.1"));
        Assert.False(Communicator.Instance.Detect("127.0.0.2"));
    }

    /// <summary>
    /// The reply path of SearchDCS without a broadcast: replies sent to 127.0.0.1:5688 from two
    /// addresses, after a request (empty server info) that is not listed. The broadcast itself is
    /// tested in network namespaces below.
    /// </summary>
    [Fact]
    public void KeepsOneServerPerIPRefreshedAndDropsIt5sAfterItsLastReply()
    {
        // Two sockets on different loopback addresses so replies arrive from two source IPs.
        using var one = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        using var two = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0));
        var target = new IPEndPoint(IPAddress.Loopback, 5688);
        Action<UdpClient, string> reply = (udp, name) =>
        {
            var data = UnityProtocol.Resolve(new UnitySearchDCSCommand { DCSServerInfo = new DCSServerInfo { ProjectInfoID = Guid.Parse(Project), ProjectName = name } });
            udp.Send(data, data.Length, target);
        };
        // A request carrying no server info, sent from two; the first wait expects one entry, from
        // one's reply.
        var request = UnityProtocol.Resolve(new UnitySearchDCSCommand());
        two.Send(request, request.Length, target);
        reply(one, "A");
        Assert.True(Until(() => service.GetDCSServerList().Length == 1));
        var first = service.GetDCSServerList()[0].Timestamp;
        // Lets the next reply get a later timestamp than the first.
        Thread.Sleep(50);
        reply(one, "B");
        reply(two, "C");
        Assert.True(Until(() => service.GetDCSServerList().Length == 2 && service.GetDCSServerList()[0].ProjectName == "B"));
        var list = service.GetDCSServerList();
        Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, list.Select(s => s.DCSServerIP));
        Assert.True(list[0].Timestamp > first);
        var sent = Stopwatch.StartNew();
        // No more replies are sent; both entries must expire, and since the timer starts slightly
        // after the last replies the lower bound is 4900 ms, with up to 8000 ms allowed for the
        // expiry check to run.
        Assert.True(Until(() => service.GetDCSServerList().Length == 0, 10000));
        Assert.InRange(sent.ElapsedMilliseconds, 4900, 8000);
    }

    /// <summary>
    /// The example against the stand-in, each in a network namespace of its own (netns-run.sh), so
    /// SearchDCS broadcasts only there. CI runs as root with iproute2, so namespaces can be made.
    /// </summary>
    [Fact]
    public void ExampleFindsTheStandInBySearchDCSInNamespaces()
    {
        // Walks up from the output directory until the solution file is found, to locate the
        // script.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "drilling-safety.slnx")))
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        var run = Process.Start(new ProcessStartInfo("bash") { ArgumentList = { Path.Combine(root, "001_JALSAVOUnityTcpClient/example/netns-run.sh"),
            Path.Combine(AppContext.BaseDirectory, "DcsServer.dll"), Path.Combine(AppContext.BaseDirectory, "example.dll") }, RedirectStandardOutput = true });
        var output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        Assert.True(run.ExitCode != 77, "netns-run.sh could not make network namespaces (exit 77)");
        // Each line is printed by the example run inside the namespaces.
        Assert.Contains("LoginState: Login, UserInfo: driller " + Project, output);
        Assert.Contains("GetPFDValue FIC101 PV: True 12.3", output);
        Assert.Contains("ReceivedTalkData: 司钻: 已关井", output);
        Assert.Contains("Detect 10.203.0.1: True", output);
        Assert.Contains("DCS server: 10.203.0.1 钻井井控 钻井液 dcs", output);
        Assert.DoesNotContain("DCS server: 10.203.0.2", output);
    }
}
