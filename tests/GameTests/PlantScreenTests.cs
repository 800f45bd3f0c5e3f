/*
 * Builds the plant scene yanchijiaohua with valves, plates and highlight scripts through host
 * commands, then checks MainUI's search, patrol guide and toolbar against them. OpenPlant is the
 * shared setup: it restarts Session, loads the scene, adds the objects, and opens MainUI through
 * UIMgr with a working condition, running a frame after the load and again after opening. Flashing
 * and Items read state back: the Highlighter flag on a valve, and the names of the active rows in
 * a scroll content. The last two tests build their own objects without OpenPlant to check the
 * highlight, material and lookup scripts on their own.
 */
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlantScreenTests
{
    const string Ui = "Canvas/MainUI(Clone)/";
    const string Search = Ui + "QueryBG/Scroll View/Viewport/Content/";
    const string Guide = Ui + "GuideInfoPanel/Scroll View/Viewport/Content/";

    /// <summary>The plant scene yanchijiaohua with its plates, a FindController and valves, then MainUI
    /// opened as UIMgr does with the working condition "开工".</summary>
    static void OpenPlant()
    {
        Session.Start();
        SceneManager.LoadScene("yanchijiaohua");
        // NeedHidePlate names Paizi, which holds a plate. The screen test expects Paizi hidden at
        // first and shown by the plate button.
        Session.Run("frame", "add Paizi/V101WeiHao GameObject", "add Plant/FindController FindController",
            "set Plant/FindController FindController.NeedHidePlate Paizi");
        // v103 is added twice under different parents, so the same valve name reaches the search
        // twice. The first test expects this to raise no exception.
        foreach (var v in new[] { "V101", "V102", "A/v103", "B/v103" })
            Session.Run($"add Plant/{v} FlashingController", $"add Plant/{v} QuickSearchBase", $"add Plant/{v}/pos GameObject");
        UIMgr.GetInstance().OpenUI(TypeUI.MainUI, new MainUIArgs { workingConditionMsg = "开工" });
        Session.Run("frame");
    }

    /// <summary>
    /// Throws rather than returning false when the path or its Highlighter is missing.
    /// </summary>
    static bool Flashing(string path) => Session.Find(path).GetComponent<Highlighter>().flashing;

    /// <summary>
    /// Uses activeSelf, so a row hidden only because its parent is hidden still counts. Names come
    /// back in sibling order, which the array equality checks rely on.
    /// </summary>
    static string[] Items(string content) => Session.Find(content).transform.Cast<Transform>()
        .Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();

    [Fact]
    public void FacilitySearchListsTheScenesMatchesAndFlashesTheChosenValve()
    {
        OpenPlant();
        Assert.Empty(Engine.Exceptions); // a repeated valve name (v103) registers once
        // The lower-case query v10 finds V101 and V102. Neither v103 entry is expected in the
        // list.
        Session.Run("click " + Ui + "searchBtnBg/searchBtn", "type " + Ui + "QueryBG/ValueInput v10");
        Assert.Equal(new[] { "V101", "V102" }, Items(Search));
        Assert.Equal("V102", Session.Text(Search + "V102/Text"));

        // The path contains "Scroll View", so it is quoted to stay one command argument.
        Session.Run("frame", $"click \"{Search}V102\"");
        // Picking a row copies its name into the input and hides the list. searchOkBtn then closes
        // the query and flashes that valve.
        Assert.Equal("V102", Session.Find(Ui + "QueryBG/ValueInput").GetComponent<UnityEngine.UI.InputField>().text);
        Assert.False(Session.Shown(Ui + "QueryBG/Scroll View"));
        Session.Run("click " + Ui + "QueryBG/searchOkBtn");
        Assert.False(Session.Shown(Ui + "QueryBG"));
        Assert.True(Flashing("Plant/V102"));

        // A row's FindBtn flashes its valve directly, and the earlier flash on V102 is expected to
        // stop.
        Session.Run("click " + Ui + "searchBtnBg/searchBtn", "type " + Ui + "QueryBG/ValueInput 1", "frame",
            $"click \"{Search}V101/FindBtn\"");
        Assert.True(Flashing("Plant/V101"));
        Assert.False(Flashing("Plant/V102"));

        Session.Run("type " + Ui + "QueryBG/ValueInput V999", "click " + Ui + "QueryBG/searchOkBtn");
        Assert.Empty(Items(Search));
        Assert.True(Flashing("Plant/V101"));
        Assert.False(Flashing("Plant/V102"));
    }

    [Fact]
    public void PatrolGuideListsTheConditionsStepsWithTheirTargetButtons()
    {
        OpenPlant();
        Assert.Equal("开工", Session.Text(Ui + "WorkingCondition"));
        // The guide holds one plain step with no go button, followed by rows named V101 and V102.
        // The V101 row has a GoBtn.
        Assert.Equal(new[] { "Item(Clone)", "V101", "V102" }, Items(Guide));
        Assert.Equal("1.检查现场流程", Session.Text(Guide + "Item(Clone)"));
        Assert.False(Session.Shown(Guide + "Item(Clone)/GoBtn"));
        Assert.Equal("2.打开V101", Session.Text(Guide + "V101"));
        Assert.True(Session.Shown(Guide + "V101/GoBtn"));
    }

    [Fact]
    public void ScreenPanelsToggleQuitResetAndReturnToTheMenu()
    {
        OpenPlant();
        // ResetBtn is expected to move this Player-tagged object to a fixed point.
        Session.Run("add Man GameObject", "set Man GameObject.tag Player");
        Assert.False(Session.Shown("Paizi"));
        foreach (var (btn, panel) in new[] { ("HelpBtnBg/HelpBtn", "helpPanel"), ("smallMapBtnBg/smallMapBtn", "MapMask") })
        {
            Session.Run("click " + Ui + btn);
            Assert.True(Session.Shown(Ui + panel));
            Session.Run("click " + Ui + btn);
            Assert.False(Session.Shown(Ui + panel));
        }
        Session.Run("click " + Ui + "WeiHaoPaiShowBtnBg/WeiHaoPaiShowBtn");
        Assert.True(Session.Shown("Paizi"));
        // In Examine mode, the plate button hides the plates again and the search button no longer
        // shows the query. Shown would also be false if QueryBG were destroyed.
        GameInit.GetInstance().mode = WorkingMode.Examine;
        Session.Run("click " + Ui + "WeiHaoPaiShowBtnBg/WeiHaoPaiShowBtn", "click " + Ui + "searchBtnBg/searchBtn");
        Assert.False(Session.Shown("Paizi"));
        Assert.False(Session.Shown(Ui + "QueryBG"));

        Session.Run("click " + Ui + "ResetBtnBg/ResetBtn");
        Assert.Equal(new Vector3(21, 0, -11), Session.Find("Man").transform.position);

        // CancelQuit closes the dialog without a quit request. The engine records a quit request
        // rather than exiting, so RetMain can still be clicked after OkQuit.
        Session.Run("click " + Ui + "CloseBtnBg/CloseBtn", "click " + Ui + "QuitUI/bg/CancelQuit");
        Assert.False(Session.Shown(Ui + "QuitUI"));
        Assert.False(Engine.QuitRequested);
        Session.Run("click " + Ui + "CloseBtnBg/CloseBtn", "click " + Ui + "QuitUI/bg/OkQuit");
        Assert.True(Engine.QuitRequested);

        Session.Run("click " + Ui + "QuitUI/bg/RetMain", "frame");
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.True(Session.Shown("Canvas/SelectModeUI(Clone)"));
        Assert.Null(Session.Find("Canvas/MainUI(Clone)"));
        Assert.Null(Session.Find("Plant"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HighlightScriptsFlashHoldCycleAndOcclude()
    {
        Session.Start();
        Session.Run("add Fx/Alarm CSHighlighterController", "add Fx/Pump ConstantHighlighting",
            "add Fx/Tank SpectrumController", "add Fx/Wall HighlighterOccluder", "frame");
        Highlighter H(string n) => Session.Find("Fx/" + n).GetComponent<Highlighter>();
        Assert.True(H("Alarm").flashing);
        Assert.Equal(new Color(1, 0, 0, 1), H("Alarm").flashingColorMax);
        Assert.True(H("Pump").constant);
        Assert.Equal(Color.cyan, H("Pump").constantColor);
        var first = H("Tank").constantColor;
        Session.Run("frame 10");
        Assert.NotEqual(first, H("Tank").constantColor);
        Assert.True(H("Wall").occluder);
        Assert.False(H("Wall").seeThrough);
        Session.Run("set Fx/Wall HighlighterOccluder.seeThrough on", "frame");
        Assert.True(H("Wall").seeThrough);
    }

    [Fact]
    public void ClickHighlightMaterialSwapAndLookups()
    {
        Session.Start();
        const string Login = "Canvas/FirstLoginUI(Clone)/";
        Session.Run("type " + Login + "AccInput student", "type " + Login + "PwdInput 123", "click " + Login + "LoginBtn");
        SceneManager.LoadScene("yanchijiaohua");
        Session.Run("frame");
        foreach (var o in new[] { "A", "B" })
            Session.Run($"add {o} MeshRenderer", $"add {o} BoxCollider", $"add {o}/Part/Bolt MeshRenderer", $"add {o} MouseEvent_Color");
        Session.Run("frame", "send A OnMouseDown", "send B OnMouseDown");
        Color C(string p) => Session.Find(p).GetComponent<Renderer>().material.color;
        Assert.Equal(Color.white, C("A/Part/Bolt"));
        // Color addition is per channel and unclamped, and new Color(0.3f, 0.3f, 0.3f) has alpha
        // 1, so B's bolt is expected to be (1.3, 1.3, 1.3, 2). A's bolt is back to white after B
        // was clicked.
        Assert.Equal(Color.white + new Color(0.3f, 0.3f, 0.3f), C("B/Part/Bolt"));

        Session.Run("add Canvas/Shader Button", "add Canvas/Tip Button", "add Pipe/Elbow MeshRenderer",
            "add Pipe/Elbow MaterColor", "set Pipe/Elbow MeshRenderer.materials Steel",
            "add Pipe LzmRenderer", "set Pipe LzmRenderer.ma Glass", "set Pipe LzmRenderer.shaderbutton Canvas/Shader",
            "set Pipe LzmRenderer.tishibutton Canvas/Tip", "frame", "click Canvas/Shader");
        Assert.Equal("Glass", Session.Find("Pipe/Elbow").GetComponent<Renderer>().material.name);
        Session.Run("click Canvas/Shader");
        Assert.Equal("Steel", Session.Find("Pipe/Elbow").GetComponent<Renderer>().material.name);

        // FindXV, given the lower-case v101, is expected to move Cam from V101 at (4,1,6) to
        // (4,0,6.5): x is kept, y goes to 0 and z gains 0.5. Sending Reset to ModifyWeiHaoName is
        // expected to add a V101WeiHao child.
        Session.Run("add Cam Camera", "add V101/famenweihao1 GameObject", "set V101 Transform.position 4,1,6",
            "add Canvas/Query InputField", "add Canvas/Query QueryXV", "set Canvas/Query QueryXV.cam Cam",
            "type Canvas/Query v101", "call Canvas/Query QueryXV.FindXV", "add V101 ModifyWeiHaoName", "send V101 Reset");
        Assert.Equal(new Vector3(4, 0, 6.5f), Session.Find("Cam").transform.position);
        Assert.NotNull(Session.Find("V101/V101WeiHao"));

        // FindShader is expected to record Man's position from the frame after it was set, so
        // FuweiPostion brings it back to (1,2,3) after the move to (9,9,9).
        Session.Run("add Man FindShader", "set Man GameObject.tag Player", "set Man Transform.position 1,2,3", "frame",
            "set Man Transform.position 9,9,9", "call Man FindShader.FuweiPostion");
        Assert.Equal(new Vector3(1, 2, 3), Session.Find("Man").transform.position);
        Session.Run("call Man FindShader.ReturnLogin", "frame");
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Null(Session.Find("Man"));
        Assert.True(Session.Shown("Canvas/FirstLoginUI(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }
}
