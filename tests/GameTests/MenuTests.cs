/*
 * Drives the menus shown after login through Session's host commands and checks which pages are
 * shown, which scene is active and what was logged. The constructor restarts the Session and
 * clears two static values, XuznZheLei.monomerName and the Communication instance, so nothing from
 * an earlier test carries over. Login types the account and password and clicks the login button.
 * Most tests call it first and then work on the SelectModeUI page under Sm. Tests that need a
 * second pass call Session.Start again and log in anew.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu screens after login: mode selection, loading, the overflow-drill menu, the study pages and hints.</summary>
public class MenuTests
{
    /// <summary>
    /// Prefix for the mode-selection page. With the trailing slash trimmed it is the page's own
    /// path, so Find returning null means the page was destroyed rather than hidden.
    /// </summary>
    const string Sm = "Canvas/SelectModeUI(Clone)/";
    const string Yl = "Canvas/SelectYiLiuModeUI(Clone)/";

    public MenuTests()
    {
        Session.Start();
        XuznZheLei.monomerName = null;
        // The field is private and static, so reflection sets it to null. If the field is renamed,
        // GetField returns null and the test fails here with a NullReferenceException.
        typeof(Communication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Session.Run feeds the three commands in order, so both fields are filled before the login
    /// button is clicked.
    /// </summary>
    static void Login() => Session.Run("type Canvas/FirstLoginUI(Clone)/AccInput student",
        "type Canvas/FirstLoginUI(Clone)/PwdInput 123", "click Canvas/FirstLoginUI(Clone)/LoginBtn");

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void TechnologyLearningShowsTopicsDocumentsAndPanels()
    {
        Login();
        Session.Run("click " + Sm + "TechnologyLearningBtn");
        Assert.True(Session.Shown(Sm + "FirstSelectBg"));
        Session.Run("click " + Sm + "SecondSelectBg/second/videoInterpretationBtn");
        Assert.True(Session.Shown(Sm + "SecondSelectBg/second/Video"));
        Assert.False(Session.Shown(Sm + "SecondSelectBg/second/Text"));
        Session.Run("click " + Sm + "SecondSelectBg/second/textInterpretationBtn");
        Assert.True(Session.Shown(Sm + "SecondSelectBg/second/Text"));
        Assert.False(Session.Shown(Sm + "SecondSelectBg/second/Video"));

        var viewer = Session.Find(Sm + "SecondSelectBg/PDFViewer");
        // The viewer is fetched once before the loop and checked after each topic click, so every
        // topic must reopen the same viewer object.
        foreach (Transform topic in Session.Find(Sm + "FirstSelectBg").transform)
        {
            // This topic loads a scene instead of opening the viewer. The loop skips it, and it is
            // clicked last, after which the Canvas is expected to be empty.
            if (topic.name == "井控相关概念") continue;
            Session.Run("click " + Sm + "FirstSelectBg/" + topic.name);
            Assert.True(viewer.activeInHierarchy, topic.name);
            Assert.Equal("PDF/操作规程.pdf", viewer.GetComponent<Paroxe.PdfRenderer.PDFViewer>().FileName);
            Session.Run("click " + Sm + "SecondSelectBg/PDFViewer/_Internal/CloseBtn");
            Assert.False(viewer.activeInHierarchy);
            Assert.True(Session.Shown(Sm + "FirstSelectBg"));
        }
        // Log holds every line the game wrote since Session.Start, so this catches a failed
        // document lookup for any topic in the loop.
        Assert.DoesNotContain(Session.Log, l => l.Contains("no document"));

        Session.Run("click " + Sm + "FirstSelectBg/井控相关概念", "frame");
        Assert.Equal("井场设备认知", Scene);
        Assert.Empty(Session.Find("Canvas").transform);
    }

    [Fact]
    public void DrillingAccidentsEquipmentAndBackLoadTheirScenes()
    {
        Login();
        Session.Run("click " + Sm + "SDAndDCSOperateBtn");
        Assert.True(Session.Shown(Sm + "AccidentBg"));
        Session.Run("click " + Sm + "AccidentBg/井喷事故", "frame");
        Assert.Equal("井喷事故", Scene);
        // Each accident scene has a LoginUI quit button that loads Login again, and the mode page
        // is expected back there so the next click works.
        Session.Run("click Canvas/LoginUI(Clone)/QuitBtn", "frame");
        Assert.Equal("Login", Scene);
        Session.Run("click " + Sm + "SDAndDCSOperateBtn", "click " + Sm + "AccidentBg/井漏事故", "frame");
        Assert.Equal("钻进", Scene);
        Session.Run("click Canvas/LoginUI(Clone)/QuitBtn", "frame");

        Session.Start();
        Login();
        Session.Run("click " + Sm + "EquipmentToLearnBtn", "click " + Sm + "EquipmentBg/井控设备");
        Assert.Equal("闸板防喷器", XuznZheLei.monomerName);
        Session.Run("frame");
        Assert.Equal("dantichaizhuangexport", Scene);

        Session.Start();
        Login();
        Session.Run("click " + Sm + "OKUptBtn");
        Assert.True(Session.Shown("Canvas/FirstLoginUI(Clone)"));
        // OKUptBtn returns to the first login page and destroys the mode page rather than hiding
        // it.
        Assert.Null(Session.Find(Sm.TrimEnd('/')));
    }

    [Fact]
    public void LoadingLoadsAsynchronouslyThenClosesUnlessNoModeWasChosen()
    {
        Login();
        Session.Run("click " + Sm + "HSEBtn");
        // Loading is asynchronous. The loading page is up and the scene is still Login until one
        // frame runs; after that frame the page is gone.
        Assert.True(Session.Shown("Canvas/LoadingUI(Clone)"));
        Assert.Equal("Login", Scene);
        Session.Run("frame");
        Assert.Equal("HSE", Scene);
        Assert.Null(Session.Find("Canvas/LoadingUI(Clone)"));

        // With no mode chosen the loading page stays and asks for one.
        Session.Start();
        Login();
        // This path skips choosing a mode. After three frames the scene has loaded, yet the
        // loading page stays and the log holds the prompt as one exact line.
        Session.Run("click " + Sm + "OKNextBtn", "click " + Yl + "qizuanBtn", "frame 3");
        Assert.Equal("起钻", Scene);
        Assert.True(Session.Shown("Canvas/LoadingUI(Clone)"));
        Assert.Contains("请先选择模式再进入", Session.Log);
    }

    [Fact]
    public void OverflowDrillMenuAndDcsJoinScreenAreReached()
    {
        Login();
        Session.Run("click " + Sm + "SDAndDCSOperateBtn");
        foreach (var (button, scene) in new[] { ("qizuanBtn", "起钻"), ("xiazuanBtn", "下钻"), ("zuanjinBtn", "钻进") })
        {
            Session.Run("click " + Sm + "OKNextBtn");
            // Opening the drill page removes the mode page. Quitting from the drill scene brings
            // it back, which the next pass of the loop needs.
            Assert.Null(Session.Find(Sm.TrimEnd('/')));
            Session.Run("click " + Yl + button, "frame");
            Assert.Equal(scene, Scene);
            Assert.Null(Session.Find("Canvas/LoadingUI(Clone)"));
            Assert.True(Session.Shown("Canvas/LoginUI(Clone)"));
            Session.Run("click Canvas/LoginUI(Clone)/QuitBtn", "frame");
            Assert.Equal("Login", Scene);
            Assert.True(Session.Shown(Sm.TrimEnd('/')));
            Assert.Null(Session.Find("Canvas/LoginUI(Clone)"));
        }
        Session.Run("click " + Sm + "OKNextBtn", "click " + Yl + "OKUptBtn");
        Assert.True(Session.Shown("Canvas/FirstLoginUI(Clone)"));
        Assert.Null(Session.Find(Yl.TrimEnd('/')));
    }

    [Fact]
    public void StudyPanelsSwitchAndReturnToTheTechnologyList()
    {
        Login();
        // The study objects are built by hand after the HSE scene loads: two panels, the
        // controller and its two fields, then a call that shows one panel by its name.
        Session.Run("click " + Sm + "HSEBtn", "frame",
            "add 学习/劳保 GameObject", "add 学习/消防 GameObject", "add 学习 OtherStudyControl",
            "set 学习 OtherStudyControl.laobao 学习/劳保", "set 学习 OtherStudyControl.xiaofangqicai 学习/消防",
            "call 学习 OtherStudyControl.SetStudtOBJActice 劳保用品");
        Assert.True(Session.Shown("学习/劳保"));
        Assert.False(Session.Shown("学习/消防"));
        Session.Run("call 学习 OtherStudyControl.SetStudtOBJActice 消防器材");
        Assert.False(Session.Shown("学习/劳保"));
        Assert.True(Session.Shown("学习/消防"));
        Session.Run("call 学习 OtherStudyControl.QuitStudy");
        Assert.False(Session.Shown("学习/消防"));
        Assert.True(Session.Shown(Sm + "TechnologyLearningBtn"));

        // An unregistered page is refused and leaves the page list usable.
        Assert.Null(UIMgr.GetInstance().OpenUI(TypeUI.StartUI));
        Assert.Null(UIMgr.GetInstance().OpenPopUI(TypeUI.StartUI, null));
        Session.Run("click " + Sm + "OKUptBtn");
        Assert.True(Session.Shown("Canvas/FirstLoginUI(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HintClosesItselfAfterFourSecondsAndLeavesOtherPages()
    {
        Session.Run("click Canvas/FirstLoginUI(Clone)/LoginBtn");
        Assert.Equal("账号或密码不能为空", Session.Text("Canvas/HintUI(Clone)/Bg/Text"));
        Login();
        // The hint from the empty-field login must still be shown 190 frames later and must be
        // gone within 20 more frames, while the mode page behind it stays.
        Session.Run("frame 190");
        Assert.True(Session.Shown("Canvas/HintUI(Clone)"));
        Session.Run("frame 20");
        Assert.Null(Session.Find("Canvas/HintUI(Clone)"));
        Assert.True(Session.Shown(Sm.TrimEnd('/')));
    }
}
