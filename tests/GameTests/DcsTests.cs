/*
 * Drives LoginUI and MainUI in DCS mode through Session commands and checks three things: which
 * teams Refresh lists, how login checks the operator name and claims a team slot, and what MainUI
 * shows once the station answers. xUnit builds a new instance for each test, so each test gets a
 * fresh game from the constructor, and Dispose stops both servers afterwards. Connect is the
 * shared first step. It waits for Communication's connecting thread to report success or failure,
 * and only then refreshes the room list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>DCS mode: LoginUI's room list and join over the SQL Server stand-in, and MainUI's DCS start
/// over the instructor-station stand-in, both started here on 127.0.0.1.</summary>
public class DcsTests : IDisposable
{
    const string Ui = "Canvas/LoginUI(Clone)/";
    const string Main = "Canvas/MainUI(Clone)/";
    /// <summary>
    /// The server's log output is discarded, and its schema is read from 002_Com under the
    /// repository root.
    /// </summary>
    readonly SqlServer sql = new SqlServer(0, Path.Combine(Host.FindRoot(), "002_Com", "DcsSchema.sql")) { Log = _ => { } };
    readonly DcsStation station = new DcsStation();

    public DcsTests()
    {
        Session.Start();
        // Communication's singleton and its static login state outlive a restart of the game.
        typeof(Communication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Communication.isLogin = false;
        Communication.hsHands.Clear();
        // Set before LoginUI is opened, so the screen starts in SDAndDCSOperate mode with a Paizi
        // object already present.
        Session.Run("set GameInit GameInit.operateMode SDAndDCSOperate", "add Paizi GameObject");
        UIMgr.GetInstance().OpenUI(TypeUI.LoginUI);
    }

    public void Dispose()
    {
        station.Stop();
        sql.Stop();
    }

    /// <summary>Types the server address, clicks Refresh, waits for the connecting thread, then
    /// refreshes again once the one-second lock is over.</summary>
    void Connect(int port, bool connects = true)
    {
        // Cleared so that a failure line left by an earlier connect cannot end the wait below.
        Session.Log.Clear();
        Session.Run("type " + Ui + "ServerIpInput 127.0.0.1," + port, "click " + Ui + "Refresh");
        // Waits at most 15 seconds for either the connected flag or the logged failure line. The
        // assert that follows tells which of the two ended the wait.
        SpinWait.SpinUntil(() => Communication.Instance.ConnectSqlServer || Session.Log.ToArray().Any(l => l.Contains("连接数据库失败")), 15000);
        Assert.Equal(connects, Communication.Instance.ConnectSqlServer);
        Session.Run("frame 60", "click " + Ui + "Refresh");
    }

    /// <summary>
    /// The dropdown's option texts. With no joinable team, they hold only the single prompt entry.
    /// </summary>
    string[] Rooms() => Session.Find(Ui + "IP_Dropdown").GetComponent<Dropdown>().options.Select(o => o.text).ToArray();

    void Hint(string text)
    {
        Assert.Equal(text, Session.Text("Canvas/HintUI(Clone)/Bg/Text"));
        Session.Run("frame 250");
    }

    [Fact]
    public void RefreshListsTodaysWaitingTeamsAndLoginNeedsTheDatabase()
    {
        // Binding port 0 and then stopping the listener leaves a local port with nothing listening
        // on it, so the connect attempt to it fails.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int closed = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Connect(closed, false);
        Assert.Equal(new[] { "请在DCS创建房间" }, Rooms());
        Session.Run("type " + Ui + "out_OperatorInput w1", "click " + Ui + "LoginBtn");
        Hint("数据库连接失败，请检测服务器IP");

        Connect(sql.Port);
        Assert.Equal(new[] { "请在DCS创建房间" }, Rooms());

        // Only the last of the three teams is listed, because the first is dated 2000-01-01 and
        // the second is WORKING.
        sql.AddTeam("127.0.0.1 old");
        sql.Run("UPDATE MultiUser_Teams SET CreateTime = @t", new Dictionary<string, object> { ["@t"] = "2000-01-01" });
        sql.Run("UPDATE MultiUser_Teams SET TeamState = @s WHERE ID = @id", new Dictionary<string, object> { ["@s"] = "WORKING", ["@id"] = sql.AddTeam("127.0.0.1 busy") });
        long id = sql.AddTeam("127.0.0.1 dcs");
        Session.Run("frame 60", "click " + Ui + "Refresh");
        // Each entry is the name, a colon and the id padded to ten characters. For id 3 the text
        // ends in nine spaces and then 3.
        Assert.Equal(new[] { "127.0.0.1 dcs: " + id.ToString().PadLeft(10) }, Rooms());
    }

    [Fact]
    public void JoinChecksTheNameClaimsTheFirstFreeOuterSlotAndSavesTheAddress()
    {
        long id = sql.AddTeam("127.0.0.1 dcs");
        // WC1 is taken beforehand, so the join has to pass over it and take WC2.
        sql.Run("UPDATE MultiUser_Teams SET WC1 = @w", new Dictionary<string, object> { ["@w"] = "other w0" });
        // A stored connection text whose address is still empty takes the typed one.
        UIMgr.GetInstance().CloseUI(TypeUI.LoginUI, true);
        Session.Run("frame");
        const string Rest = ";Initial Catalog=DCS;User ID=sa;Password=sa;Connect Timeout=3";
        // Data Source is left empty here. The last assert shows the saved text with the typed
        // address and port put in and the rest kept unchanged.
        System.IO.File.WriteAllText(Path.Combine(Session.StreamingAssets, "数据库.txt"), "Data Source=" + Rest);
        // Reopened only after the file has been written. The frame above lets the closed screen go
        // first.
        UIMgr.GetInstance().OpenUI(TypeUI.LoginUI);
        Connect(sql.Port);
        Session.Run("click " + Ui + "LoginBtn");
        Hint("外操信息不能为空");
        Session.Run("type " + Ui + "out_OperatorInput x1", "click " + Ui + "LoginBtn");
        Hint("外操首字符必须为w");
        // A team whose outer slots are all taken is not joined.
        sql.Run("UPDATE MultiUser_Teams SET WC2 = @w, WC3 = @w, WC4 = @w, WC5 = @w", new Dictionary<string, object> { ["@w"] = "other w9" });
        Session.Run("type " + Ui + "out_OperatorInput w1", "click " + Ui + "LoginBtn");
        Hint("请先在DCS创建房间");
        Assert.False(Communication.isLogin);
        sql.Run("UPDATE MultiUser_Teams SET WC2 = NULL, WC3 = NULL, WC4 = NULL, WC5 = NULL");

        // The name is typed in upper case but stored and saved in lower case: WC2 ends in " w1"
        // and UID.txt holds w1.
        Session.Run("type " + Ui + "out_OperatorInput W1", "click " + Ui + "LoginBtn");
        var slots = sql.Run("SELECT WC1, WC2, WC3 FROM MultiUser_Teams").Rows[0];
        Assert.Equal("other w0", slots[0]);
        Assert.EndsWith(" w1", (string)slots[1]);
        Assert.Equal(DBNull.Value, slots[2]);
        Assert.True(Communication.isLogin);
        Assert.True(Session.Shown("Canvas/MainUI(Clone)"));
        Assert.Null(Session.Find("Canvas/LoginUI(Clone)"));

        string File(string name) => System.IO.File.ReadAllText(Path.Combine(Session.StreamingAssets, name));
        // Besides claiming the slot, a successful join writes these five files under
        // StreamingAssets.
        Assert.Equal("6", File("UserNum.txt"));
        Assert.Equal("w1", File("UID.txt"));
        Assert.Equal("127.0.0.1", File("队长IP.txt"));
        Assert.Equal(id.ToString(), File("TeamID.txt"));
        Assert.Equal("Data Source=127.0.0.1," + sql.Port + Rest, File("数据库.txt"));
    }

    [Fact]
    public void PlantScreenShowsTheWorkModeTheLampAndFollowsTheTrendFlag()
    {
        sql.AddTeam("127.0.0.1 dcs");
        // The work mode and two hand values are set on the station before login, so MainUI finds
        // them on its first request.
        station.WorkMode = "事故工况";
        station.SetHand("V101;50");
        station.SetHand("P-101;0");
        Connect(sql.Port);
        Session.Run("type " + Ui + "out_OperatorInput w1", "click " + Ui + "LoginBtn");
        Assert.Equal("事故工况", Session.Text(Main + "WorkingCondition"));

        // While the station's start flag is unset, the lamp shows the not-connected state and the
        // game stays in Examine mode.
        Session.Run("frame 60");
        Assert.True(Session.Shown(Main + "stateNoConnect"));
        Assert.False(Session.Shown(Main + "stateConnect"));
        Assert.Equal(WorkingMode.Examine, GameInit.GetInstance().mode);

        // Setting both flags moves the lamp to connected and the mode to Practise within 60
        // frames.
        station.StartClicked = station.Trend = true;
        Session.Run("frame 60");
        Assert.True(Session.Shown(Main + "stateConnect"));
        Assert.False(Session.Shown(Main + "stateNoConnect"));
        Assert.Equal(WorkingMode.Practise, GameInit.GetInstance().mode);

        // The hand-valve poll runs on GameInit._update once two seconds have passed.
        Thread.Sleep(2100);
        Session.Run("frame 1");
        // The station sent V101, yet the value is found by its lower-case name.
        Assert.Equal("50", Communication.Instance.GetShouFaKaiDu("v101"));
        Assert.Empty(Engine.Exceptions);

        // The station's address file as a text editor saves it, with a line break at the end.
        System.IO.File.WriteAllText(Path.Combine(Session.StreamingAssets, "队长IP.txt"), "127.0.0.1\r\n");
        // A WcfClass is constructed first. The static ReadServerWorkMode then still reaches the
        // station even with the line break left in the address file.
        new JALSAVO.WinFormNews.WcfClass();
        Assert.Equal("事故工况", JALSAVO.WinFormNews.WcfClass.ReadServerWorkMode());
    }
}
