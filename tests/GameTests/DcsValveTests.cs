/*
 * Exercises Communication, FindController, the valve popup, the tooltip and the chat against the
 * station, and calls WcfClass and SQLDbHelper directly. The constructor resets Communication's
 * static singleton, its login flag, the valve table and FanmenZT.isRotate, so no state carries
 * over from one test to the next. Start can optionally join a team through the database, and then
 * starts the station link. Poll then lets two seconds of wall-clock time pass and runs a frame, so
 * that the station's hand values are copied in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using HighlightingSystem;
using JALSAVO.WinFormNews;
using UnityEngine;
using Xunit;

/// <summary>DCS mode: valve openings polled from the instructor station, the opening popup and the
/// wheels, the tooltip, chat, pump and lamp clicks, and the station and SQL Server calls no screen uses yet;
/// both stand-ins started here on 127.0.0.1, the scene content from DcsScene.txt.</summary>
public class DcsValveTests : IDisposable
{
    const string Pop = "Canvas/ValveUI/Panel";
    readonly SqlServer sql = new SqlServer(0, Path.Combine(Host.FindRoot(), "002_Com", "DcsSchema.sql")) { Log = _ => { } };
    readonly DcsStation station = new DcsStation();
    /// <summary>
    /// A property rather than a field, so each use reads Communication.Instance anew after the
    /// constructor has cleared it.
    /// </summary>
    static Communication Dcs => Communication.Instance;

    public DcsValveTests()
    {
        Session.Start();
        // Communication's singleton, its login state, the valve table and the turning flag outlive a restart.
        typeof(Communication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Communication.isLogin = false;
        Communication.hsHands.Clear();
        FanmenZT.isRotate = false;
    }

    public void Dispose()
    {
        station.Stop();
        sql.Stop();
    }

    string Conn => "Data Source=127.0.0.1," + sql.Port + ";User ID=sa;Password=sa";

    /// <summary>Joins today's team as LoginUI does, then starts the station link as MainUI does.</summary>
    void Start(bool join = true)
    {
        if (join)
        {
            sql.AddTeam("127.0.0.1 dcs");
            Dcs.InitConnectDCSSqlByProjectData(Conn);
            // The connect runs on its own thread, so the flag is polled for up to 15 seconds
            // before the list is read and Join is called.
            Assert.True(SpinWait.SpinUntil(() => Dcs.ConnectSqlServer, 15000));
            Dcs.UpdateServerList();
            Assert.True(Dcs.Join("w1", 0));
        }
        // Runs in both cases. Without join, only the station link starts and no team exists in the
        // database.
        Dcs.InitDCSStartGame();
    }

    /// <summary>A helper whose connection has opened (it opens on a thread of its own).</summary>
    SQLDbHelper Db()
    {
        var db = new SQLDbHelper(Conn);
        // The wait reads Communication's flag, so the helper's connection counts as open once that
        // flag is set.
        Assert.True(SpinWait.SpinUntil(() => Dcs.ConnectSqlServer, 15000));
        return db;
    }

    static void Scene() => Session.Run("run \"" + Path.Combine(Host.FindRoot(), "tests", "GameTests", "DcsScene.txt") + "\"");

    /// <summary>Communication polls the station once two seconds of wall-clock time have passed.</summary>
    static void Poll()
    {
        // 2050 ms is just over the two-second interval, so the frame that follows polls the
        // station.
        Thread.Sleep(2050);
        Session.Run("frame");
    }

    /// <summary>
    /// Presses and releases the left button with the pointer on the wheel, with one frame in
    /// between, then clears the pointer.
    /// </summary>
    static void Click(string valve) => Session.Run($"point {valve}/famen_lun", "button 0 down", "frame", "button 0 up", "point");

    /// <summary>
    /// The world z angle lies in 0 to 360, so a wheel turned through whole turns reads only the
    /// remainder.
    /// </summary>
    static float Angle(string valve) => Session.Find(valve + "/famen_lun").transform.eulerAngles.z;

    /// <summary>
    /// Flattens every row of every table into strings. Convert.ToString turns DBNull into an empty
    /// string, which is why empty slots compare as "".
    /// </summary>
    static string[][] Rows(DataSet d) => d.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>())
        .Select(r => r.ItemArray.Select(Convert.ToString).ToArray()).ToArray();

    [Fact]
    public void ValveOpeningsFollowTheStationAfterEachPoll()
    {
        station.SetHand("V101;10");
        station.SetHand("v102;20");
        Start(false);
        Poll();
        // Lookups ignore case both ways: V101 is found as sent and later as v101, and v102 is
        // found as V102.
        Assert.Equal("10", FindController.Instance.GetShouFaKaiDu("V101"));
        Assert.Equal("20", FindController.Instance.GetShouFaKaiDu("v102"));
        station.SetHand("V101;30");
        station.SetHand("V102;40");
        Poll();
        Assert.Equal("30", FindController.Instance.GetShouFaKaiDu("v101"));
        Assert.Equal("40", FindController.Instance.GetShouFaKaiDu("V102"));

        // A lower-case valve that QuickSearchBase registered first: its wheel still takes the opening.
        station.SetHand("V105;50");
        Poll();
        Session.Run("add v105 FlashingController", "add v105 QuickSearchBase", "add v105/famen_lun FanmenZT", "frame 300");
        // At 20 openings per turn, 50 is 900°, which reads as 180. Setting 55 makes it 990°, which
        // reads as 270.
        Assert.Equal(180, Angle("v105"), 1);    // 2.5 turns
        // Set by its lower-case name, its wheel turns again (0.25 turns); a valve the station has no opening for is refused.
        Assert.True(FindController.Instance.SetFaMenRotate("v105", "55"));
        Assert.False(FindController.Instance.SetFaMenRotate("V109", "55"));
        Session.Run("frame 40");
        Assert.Equal(270, Angle("v105"), 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClickingAValveShowsItsOpeningAndYesSetsTheStationAndTurnsTheWheel()
    {
        station.SetHand("V101;20");
        station.SetHand("V102;0");
        station.StartClicked = true;
        Start();
        Scene();
        Poll();
        Session.Run("frame 180");   // 2 s after waking, each wheel takes up the station's opening
        // At 20 the wheel has turned exactly one whole turn, so it reads 0 again.
        Assert.Equal(0, Angle("V101"), 1);
        Click("V101");
        Assert.True(Session.Shown(Pop));
        Assert.Equal("V101", Session.Text(Pop + "/Name"));
        Assert.Equal("20.00", Session.Text(Pop + "/OldOP"));
        Session.Run("type " + Pop + "/Input 150");
        Assert.Equal("请输入正确阀开度:0-100", Session.Text(Pop + "/Error"));

        Session.Run("slide " + Pop + "/Slider 45", "click " + Pop + "/OPYesBut");
        Assert.False(Session.Shown(Pop));
        Assert.Equal("45", station.Hands["V101"]);
        // isRotate stays raised while the wheel turns and drops once the turn has finished within
        // the 95 frames.
        Assert.True(FanmenZT.isRotate);
        Session.Run("frame 95");    // 1.25 turns, 1.5 s a turn
        Assert.False(FanmenZT.isRotate);
        Assert.Equal(270, Angle("V101"), 1);

        Click("V102");
        Session.Run("slide " + Pop + "/Slider 50", "click " + Pop + "/OPYesBut", "frame 76");
        Assert.Equal("50", station.Hands["V102"]);
        Assert.Equal(315, Angle("V102"), 1);    // a quarter-turn valve half open: -45°

        // After DisPose, the popup reports that it is not logged in, and Yes only closes it, so
        // the station keeps 45.
        Dcs.DisPose();
        Click("V101");
        Assert.Equal("未登录DCS", Session.Text(Pop + "/OldOP"));
        Session.Run("slide " + Pop + "/Slider 60", "click " + Pop + "/OPYesBut");
        Assert.False(Session.Shown(Pop));
        Assert.Equal("45", station.Hands["V101"]);
        Assert.Empty(Engine.Exceptions);
        // Unity logs "couldn't be called" when an Invoke names a method it cannot find, so its
        // absence shows the popup's delayed OpenSlider call resolved.
        Assert.DoesNotContain(Session.Log, l => l.Contains("couldn't be called"));   // Invoke("OpenSlider")
    }

    [Fact]
    public void HoveringAValveWheelShowsItsNameAndOpeningAndLeavingHidesIt()
    {
        station.SetHand("V101;37.9");
        station.SetHand("V102;0");
        Start(false);
        Scene();
        Poll();
        // One frame of hovering shows the tip. The opening 37.9 is shown as 37, with the fraction
        // dropped.
        Session.Run("point V101/famen_lun", "frame");
        Assert.True(Session.Shown("Canvas/TipUI/Tip"));
        Assert.Equal("<b><color=#FFE548FF>阀门名称：</color></b><color=#FFFFFFFF>V101</color>\n"
            + "<b><color=#FFE548FF>阀门开度：</color></b><color=#FFFFFFFF>37</color>", Session.Text("Canvas/TipUI/Tip/Text"));
        // The wheel's Highlighter flashes while it is hovered and stops once the pointer is
        // cleared.
        Assert.True(Session.Find("V101/famen_lun").GetComponent<Highlighter>().flashing);
        Session.Run("point", "frame");
        Assert.False(Session.Shown("Canvas/TipUI/Tip"));
        Assert.False(Session.Find("V101/famen_lun").GetComponent<Highlighter>().flashing);
    }

    [Fact]
    public void ChatShowsOthersAndOwnMessagesAndSendInfoReachesEveryone()
    {
        Scene();
        // Sent before Start, so nothing goes out. Instead a Send line with the not-logged-in
        // notice is added, and it stays first in the list below.
        Session.Run("type Canvas/Chat/Input 收到", "call Canvas/Chat Talking.SendInfo");
        station.StartClicked = true;
        Start();
        // Messages said with 0 are shown, except the bare 开始. The one said with 9 is not shown.
        // The own message follows, prefixed with "w1 >> 全部:" and a line break.
        foreach (var m in new[] { "教员: 关闭V101", "dcs 开始演练", "开始" }) station.Say(0, m);
        station.Say(9, "给别人的");
        Session.Run("frame 20", "call Canvas/Chat Talking.SendInfo", "frame 20");
        var lines = Session.Find("Canvas/Chat/Content").transform.Cast<Transform>()
            .Select(t => t.name + " " + t.GetChild(0).GetComponent<UnityEngine.UI.Text>().text.Trim());
        Assert.Equal(new[] { "Send(Clone) 未登录DCS无法通信", "Get(Clone) 教员: 关闭V101", "Get(Clone) dcs 开始演练",
            "Send(Clone) w1 >> 全部: \n收到" }, lines);
        Assert.Equal(new[] { "开始", "给别人的", @"w1 >> 全部: \u000a收到" }, new WcfClass().ReadInfo(9).Skip(2));
    }

    [Fact]
    public void PumpAndLampClicksAreSentOnlyAsTheSwitchStateAsks()
    {
        station.SetHand("P-101;0");
        station.SetHand("V101;20");
        Start(false);
        // P-101 starts at 0. The four KaiGuanStartStopZhu calls yield only two MainClick
        // operations, and after the first three calls the station's value for P-101 reads 1.
        Dcs.KaiGuanStartStopZhu("P-101", false);
        Dcs.KaiGuanStartStopZhu("P-101", true);
        Dcs.KaiGuanStartStopZhu("P-101", true);
        Assert.Equal("1", station.Hands["P-101"]);
        Dcs.KaiGuanStartStopZhu("P-101", false);
        Assert.True(Dcs.bOld);
        // The standby and lamp calls add SpareClick and Click for the same pump, in the order they
        // are called.
        Dcs.KaiGuanStartStopBei();
        Dcs.KaiGuanLamp();
        Assert.Equal(new[] { "P-101;MainClick", "P-101;MainClick", "P-101;SpareClick", "P-101;Click" }, station.Operations);
    }

    [Fact]
    public void StationCallsExchangeAutoAndHandDataAndClientOperations()
    {
        var wcf = new WcfClass();
        // init(3, 2) creates three auto values, each starting at "0".
        Assert.True(wcf.init(3, 2));
        Assert.Equal(new[] { "0", "0", "0" }, wcf.GetAutoDatas());
        Assert.True(wcf.SetAutoDatas(new[] { "1", "0", "5" }));
        Assert.Equal(new[] { "1", "0", "5" }, wcf.GetAutoDatas());
        Assert.True(wcf.SetHandDatas(new[] { "V101;20", "V102;30" }));
        Assert.Equal(new[] { "V101;20", "V102;30" }, wcf.GetHandDatas());
        Assert.True(wcf.WriteListFromClient("V101;45"));
        Assert.Equal(new[] { "V101;45" }, wcf.ReadClientOperations());
        // The first read emptied the list. A read with nothing pending returns one empty string,
        // not an empty array, and ReadInfo(7) below does the same.
        Assert.Equal(new[] { "" }, wcf.ReadClientOperations());
    }

    [Fact]
    public void StationJoinsThisMachineSendsSingleMessagesAndReadsWorkingConditionRows()
    {
        var wcf = new WcfClass();
        // Registers this machine with the station exactly once.
        Assert.True(WcfClass.JoinDCS());
        Assert.Single(station.Joined);
        Assert.True(wcf.WriteListInfoSingle("关闭V101", 6));
        Assert.Equal(new[] { "关闭V101" }, wcf.ReadInfo(6));
        Assert.Equal(new[] { "" }, wcf.ReadInfo(7));
        station.Selects[1] = new List<string> { "开工\t打开V101", "停工\t关闭V101" };
        Assert.Equal(@"开工\u0009打开V101,停工\u0009关闭V101", WcfClass.GongKuangName(1));
        Assert.Equal(new[] { new[] { "开工", "打开V101" }, new[] { "停工", "关闭V101" } }, WcfClass.ReadData(1));
    }

    [Fact]
    public void TeamsAreCreatedFoundSetWorkingAndDeleted()
    {
        var db = Db();
        // The creation time is passed as text. Together with the name and both numbers, it is what
        // finds the new id again.
        string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Assert.True(db.InsertIntoMultiUser_Teams("127.0.0.1 t2", "二队", 2, 3, now));
        string id = db.GetMultiUser_Teams_ID("127.0.0.1 t2", "二队", 2, 3, now);
        Assert.Equal(new[] { "二队", "2", "3" }, Rows(db.GetMultiUserCreateInfoFromID(id)).Single());
        // While the team is waiting it is listed as its name, a colon and the id padded to ten
        // characters.
        Assert.Equal("127.0.0.1 t2: " + id.PadLeft(10), Rows(db.GetMultiUserTeamNameAndUID_WAITING()).Single()[0]);
        // Marks the team as working: it leaves the waiting list but stays in the full list until
        // it is deleted.
        db.UpdateMultiUser_Teams(id);
        Assert.Empty(Rows(db.GetMultiUserTeamNameAndUID_WAITING()));
        Assert.Single(Rows(db.GetMultiUserTeamNameAndUID_ALL()));
        db.DeleteFromMultiUser_Teams(id);
        Assert.Empty(Rows(db.GetMultiUserTeamNameAndUID_ALL()));
    }

    [Fact]
    public void MembersTakeOnlyFreeSlotsAndLeaveOnlyTheirOwn()
    {
        var db = Db();
        string id = sql.AddTeam("127.0.0.1 dcs").ToString();
        // Slot 2 goes to n2, and n3 is then refused because the slot is already taken.
        Assert.True(db.UpdateMultiUserNC2345("n2", id, 2));
        Assert.False(db.UpdateMultiUserNC2345("n3", id, 2));
        Assert.True(db.UpdateMultiUserWC12345("w5", id, 5));
        Assert.Equal(new[] { "1", "127.0.0.1 dcs", "n2", "", "", "", "5", "", "", "", "", "w5" }, Rows(db.GetMultiUsers(id)).Single());
        // Leaving succeeds only for the member who holds that slot: n3 cannot clear slot 2, and w5
        // cannot clear slot 4.
        Assert.False(db.UpdateMultiUserNC2345Ti("n3", id, 2));
        Assert.True(db.UpdateMultiUserNC2345Ti("n2", id, 2));
        Assert.False(db.UpdateMultiUserWC12345Ti("w5", id, 4));
        Assert.True(db.UpdateMultiUserWC12345Ti("w5", id, 5));
        Assert.Equal(new[] { "1", "127.0.0.1 dcs", "", "", "", "", "5", "", "", "", "", "" }, Rows(db.GetMultiUsers(id)).Single());
    }

    [Fact]
    public void SectionsAreListedForTheProjectAndKeptPerMember()
    {
        var db = Db();
        const string P = "3a6c5704-5404-4a8c-9847-024c00ee9345";
        // Inserted as 2, then 1, then one row under another project. Only the two rows under P
        // come back, with 1 before 2.
        foreach (var (key, n, name, project) in new[] { ("s2", 2, "二区", P), ("s1", 1, "一区", P), ("x", 0, "别的", "x") })
            sql.Run("INSERT INTO WorkSection VALUES (@id, @n, @name, @p)", new Dictionary<string, object> { ["@id"] = key, ["@n"] = n, ["@name"] = name, ["@p"] = project });
        Assert.Equal(new[] { "一区", "二区" }, Rows(db.GetWorkSections()).Select(r => r[1]));
        string id = sql.AddTeam("127.0.0.1 dcs").ToString();
        db.UpdateMultiUserWC12345("w3", id, 3);
        // The section is stored in the member's own column, WC3GD for slot 3. A member without a
        // section reads as empty.
        db.UpdateMultiUser_Section("w3", "二区", id);
        Assert.Equal("二区", sql.Run("SELECT WC3GD FROM MultiUser_Teams").Rows[0][0]);
        Assert.Equal("二区", db.GetUserSection(id, "w3"));
        Assert.Equal("", db.GetUserSection(id, "w4"));
    }

    [Fact]
    public void TapCountsCountTheProjectsTapsOncePerNameAndKind()
    {
        var db = Db();
        // p1 has two auto taps. Its hand count is also 2, because V101 appears twice as a hand tap
        // but counts once, and counts once more as a sensor.
        foreach (var (table, name, project) in new[] { ("AutoTapEntity", "A1", "p1"), ("AutoTapEntity", "A2", "p1"), ("AutoTapEntity", "A3", "p2"),
            ("HandTapEntity", "V101", "p1"), ("HandTapEntity", "V101", "p1"), ("HandTapEntity", "V102", "p2"), ("SensorEntity", "V101", "p1") })
            sql.Run("INSERT INTO " + table + " VALUES (@name, @p)", new Dictionary<string, object> { ["@name"] = name, ["@p"] = project });
        Assert.Equal("2", db.GetAutoTapCount("p1"));
        Assert.Equal("2", db.GetHandTapCount("p1"));
    }
}
