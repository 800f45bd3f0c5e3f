/*
 * Runs the drilling scene from DrillScene.txt and checks the console fields, dials and effects as
 * they are driven by the hook axis, the console buttons, the controller, the console hardware and
 * density changes. Start must come first in every test. It restarts the session, clears the
 * DataControl and YiliuControl singletons and other static state, runs the scene script, and sets
 * the well state and input type before GameManage is activated. The helpers read console
 * InputFields by path and parse them as floats wherever a number is compared.
 */
using System.IO;
using System.Reflection;
using Manage.Control;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The drilling scene as the Player builds it (DrillScene.txt).</summary>
public class DrillingTests
{
    /// <summary>
    /// Path prefixes: B, Z and T are panels under allParam, and Panel holds the accident message.
    /// </summary>
    const string C = "司钻/Canvas (1)/", B = C + "allParam/backGround/", Z = C + "allParam/zuanjingxuanhuanBackGround/",
        T = C + "allParam/TestUI/", Panel = C + "AccidentShowPanel";

    static void Start(string wellState, string operateType = "Keyboard")
    {
        Session.Start();
        foreach (var t in new[] { typeof(DataControl), typeof(YiliuControl) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Clearing the callback, the step index and the temp data keeps an earlier test's drill
        // from carrying over into this one.
        GameManage._OnApplicationOn = null;
        JingPenShiGuStep.CurrentStepIndex = 0;
        UIView.Instance.tempData = new OperateData();
        // GameManage is activated last, so it starts with the well state and input type already
        // set.
        Session.Run("run \"" + Path.Combine(Host.FindRoot(), "tests", "GameTests", "DrillScene.txt") + "\"",
            "set GameManage GameManage.wellState " + wellState, "set GameManage GameManage.oPerateType " + operateType, "active GameManage on");
    }

    static void Click(string path) => Session.Run("click \"" + path + "\"");
    static string Field(string path) => Session.Find(path).GetComponent<InputField>().text;
    static float Num(string path) => float.Parse(Field(path));
    static float Angle(string path) => Session.Find(path).transform.localEulerAngles.z;

    [Fact]
    public void SimulationFillsTheConsoleAndTheAxisMovesTheHookBetweenItsLimits()
    {
        Start("起钻");
        Session.Run("frame 50");
        // The expected pressure is computed from the flow read back. For example, q = 20.8 gives
        // 9.72 × 432.64 / 0.96 / 576 ≈ 7.61, and a needle at 360 − 7.61 × 2.25 ≈ 342.9°.
        float q = Num(B + "rukouInput"), p = 9.72f * q * q / 0.96f / 576;
        Assert.InRange(q, 20.75f, 20.86f);
        Assert.InRange(Num(B + "bengyaInputField"), p - 0.02f, p + 0.02f);
        Assert.Equal(360 - p / 100 * 225, Angle(B + "bengyadial/PivotHand"), 0.1);
        Assert.Equal("28.98", Field(Z + "dicengyalidial/dicengyaliInput"));
        Assert.Equal("26.43", Field(B + "youcheHeightInputField"));

        // 3500 frames of up-axis take the hook to 61.85. After the slips are released, the same
        // 3500 frames bring it back to 26.43.
        Session.Run("axis VerticalSelt 1", "frame 3500");
        Assert.Equal("61.85", Field(B + "youcheHeightInputField"));
        Assert.Equal(47.5f, Session.Find("dagou").transform.localPosition.y, 3);
        Assert.Equal("541.00", Field(B + "hangingLadInputField"));

        Click(T + "zuanjuInputField/扣卡瓦");
        // With the slips set, lowering leaves the height at 61.85, and the hanging load reads 0.
        Session.Run("axis VerticalSelt -1", "frame 100");
        Assert.Equal("61.85", Field(B + "youcheHeightInputField"));
        Assert.Equal("0.00", Field(B + "hangingLadInputField"));
        Click(T + "zuanjuInputField/松卡瓦");
        Session.Run("frame 3500");
        Assert.Equal("26.43", Field(B + "youcheHeightInputField"));
        Assert.Equal("541.00", Field(B + "hangingLadInputField"));
    }

    [Fact]
    public void ConsoleControlsChangeWhatDataControlComputes()
    {
        Start("钻进");
        Session.Run("frame 100");
        // The rate and depth are read before the clicks so the changes can be compared afterwards.
        float rop = Num(B + "jixiezhuansuInputField"), depth = Num(B + "jingshenInputField");
        Click(Z + "addbeng1volumBtn");
        Click(Z + "addbeng2volumBtn");
        Click(Z + "reducebeng2volumBtn");
        Click(Z + "rotateSpeedAddBtn");
        Session.Run("frame 100");
        Assert.Equal("70", Field(B + "bengSpeedInput"));
        Assert.Equal("70.00", Field(B + "topDriveSpeedInput"));
        Assert.Equal(rop * 49 / 36, Num(B + "jixiezhuansuInputField"), 0.05);
        Assert.True(Num(B + "jingshenInputField") > depth);

        // Types an item and a count of 1, then tightens. Both totals read 3050, and the hanging
        // load reads 541 + 4.8 − 50 = 495.8.
        Session.Run("type \"" + T + "zuanjuInputField\" 钻杆立柱", "type \"" + T + "zuanjuNumInputField\" 1");
        Click(T + "zuanjuInputField/液压大钳紧扣");
        Session.Run("frame 30");
        Assert.Equal("3050.00", Field(T + "井下滞留钻具总长度"));
        Assert.Equal("3050.00", Field(T + "大钩吊挂钻具总长度"));
        Assert.Equal(541 + 4.8 - 50, Num(B + "hangingLadInputField"), 0.1);
        Click(T + "zuanjuInputField/液压大钳松扣");
        Session.Run("frame 30");
        // After loosening, the two totals split into 3021.50 and 28.50, which still add up to
        // 3050.
        Assert.Equal("3021.50", Field(T + "井下滞留钻具总长度"));
        Assert.Equal("28.50", Field(T + "大钩吊挂钻具总长度"));
        Session.Run("type \"" + T + "zuanjuInputField\" 钻杆X");
        // With an unknown item name, Host.Echo still returns true for the click, and the
        // KeyNotFoundException shows up only in the log.
        Assert.True(Host.Echo("click \"" + T + "zuanjuInputField/钻进接立根\""));
        Assert.Contains(Session.Log, l => l.StartsWith("Error: KeyNotFoundException"));

        Session.Run("toggle \"" + Z + "bengselectParent/beng1\" off");
        Click(Z + "addbeng1volumBtn");
        Session.Run("frame 50");
        Assert.Equal("30", Field(B + "bengSpeedInput"));

        // The qingqukou button flips its text between 松扣 and 紧扣. On 紧扣, the jin slips image is
        // shown and song is hidden.
        Click(B + "qingqukou");
        Assert.Equal("松扣", Session.Text(B + "qingqukou/Text"));
        Click(B + "qingqukou");
        Assert.Equal("紧扣", Session.Text(B + "qingqukou/Text"));
        Assert.True(Session.Shown(B + "slips/jin") && !Session.Shown(B + "slips/song"));
    }

    [Fact]
    public void GameControllerStickRaisesTheHookAsTheKeyboardAxisDoesAndItsButtonsBrakeAndSoundTheHorn()
    {
        Start("起钻", "HangShank");
        Session.Run("axis LeftStickY 1", "frame 200");
        Assert.Equal("26.92", Field(B + "youcheHeightInputField"));
        // Action1 holds the height at 26.92 for 100 frames. Action3 logs the horn on its first
        // frame.
        Session.Run("axis Action1 1", "frame 100");
        Assert.Equal("26.92", Field(B + "youcheHeightInputField"));
        Assert.DoesNotContain("气喇叭响", Session.Log);
        Session.Run("axis Action3 1", "frame");
        Assert.Contains("气喇叭响", Session.Log);
    }

    [Fact]
    public void ConsoleHardwareSetsThePumpSpeeds()
    {
        var device = new ConsoleDevice(0);
        device.SetReading(0, 40);
        device.SetReading(1, 20);
        Start("钻进", "Hard");
        // One frame after ReceiveInfo is added, readings 0 and 1 have become the two pump speeds.
        Session.Run("add Console ReceiveInfo", "set Console ReceiveInfo.port " + device.Port, "frame");
        Assert.Equal(40, DataControl.Instance.data.pumpSpeed_1);
        Assert.Equal(20, DataControl.Instance.data.pumpSpeed_2);
        device.SetReading(0, 10);
        Session.Run("frame 100");
        Assert.Equal(10, DataControl.Instance.data.pumpSpeed_1);
        // Pumps at 10 and 20 make 30 against the earlier 60, so the inlet flow is expected near
        // 20.75 × 30 / 60 = 10.375.
        Assert.InRange(Num(B + "rukouInput"), 20.75f * 30 / 60, 20.75f * 30 / 60 + 0.1f);
        device.Stop();
    }

    [Fact]
    public void DensityMismatchGivesOverflowAndTheArmedProcedureABlowout()
    {
        Start("钻进");
        Click(Z + "desityInput/reduceDensity");
        // Lowering the density runs 1510 frames without an accident. After raising it, the
        // overflow appears between frames 1490 and 1510.
        Session.Run("frame 1510");
        Assert.False(Session.Shown(Panel));
        Click(Z + "desityInput/addDensity");
        Session.Run("frame 1490");
        Assert.False(Session.Shown(Panel));
        Session.Run("frame 20");
        Assert.Equal("发生溢流事故，请及时处理", Session.Text(Panel + "/Text"));
        Assert.True(Session.Shown("效果/溢流"));

        // The response is the horn, three cuts on each pump, both preventers and the choke. After
        // 1500 frames the step index is 6 and the overflow message is still shown.
        Session.Run("send 钻台/气喇叭 OnMouseDown");
        for (int i = 0; i < 3; i++)
        {
            Click(Z + "reducebeng1volumBtn");
            Click(Z + "reducebeng2volumBtn");
        }
        Session.Run("frame 5", "send 钻台/环形防喷器 OnMouseDown", "send 钻台/闸板防喷器 OnMouseDown", "send 钻台/节流阀 OnMouseDown", "frame 1500");
        Assert.Equal(6, JingPenShiGuStep.CurrentStepIndex);
        Assert.Equal("发生溢流事故，请及时处理", Session.Text(Panel + "/Text"));

        // A second choke click turns the overflow into a blowout within two frames, hiding the
        // overflow effect and showing the evacuation.
        Session.Run("send 钻台/节流阀 OnMouseDown", "frame 2");
        Assert.Equal("发生井喷事故，请及时逃离现场", Session.Text(Panel + "/Text"));
        Assert.False(Session.Shown("效果/溢流"));
        Assert.True(Session.Shown("效果/井喷") && Session.Shown("效果/人员撤离"));
        Session.Run("frame 510");
        Assert.True(Session.Shown("效果/back"));
        // Kept so the overflow object of the unloaded scene can still be checked after the reload.
        var oldOverflow = Session.Find("效果/溢流");
        Session.Run("click 效果/back", "frame");
        Assert.Null(Session.Find("司钻"));

        // Entering the drilling scene again starts a new simulation; the old scene's controllers no longer answer.
        Session.Run("load 钻进", "frame", "run \"" + Path.Combine(Host.FindRoot(), "tests", "GameTests", "DrillScene.txt") + "\"",
            "set GameManage GameManage.wellState 钻进", "set GameManage GameManage.oPerateType Keyboard", "active GameManage on", "frame 1490");
        // A fresh simulation: the depth is back near 2970, and no accident has shown within 1490
        // frames.
        Assert.InRange(Num(B + "jingshenInputField"), 2970, 2975);
        Assert.False(Session.Shown(Panel));
        var spindle = Session.Find("dagou/旋转/顶驱转轴").transform;
        float y = spindle.localEulerAngles.y;
        Session.Run("frame");
        // The spindle turns 12° in one frame. Adding 360 before the modulus keeps the difference
        // positive across the wrap at 0°.
        Assert.Equal(12, (spindle.localEulerAngles.y - y + 360) % 360, 1);
        Session.Run("frame 20");
        Assert.True(Session.Shown("效果/溢流") && !oldOverflow.activeSelf);
    }

    [Fact]
    public void StandDialsLeverArcViewsAndAnimation()
    {
        Start("起钻");
        // Clicking the knob opens xianui titled with the knob's name. Entering 2 and confirming
        // turns the knob to 60° and the gauge needle to 67.5°.
        Session.Run("point 钻台/转速设定", "button 0 down", "frame", "button 0 up", "frame 10", "point");
        Assert.Equal("转速设定", Session.Text("钻台/xianui/name"));
        Session.Run("type 钻台/xianui/zhi 2", "call 钻台 SiZuanTai.xiandingque", "frame 200");
        Assert.False(Session.Shown("钻台/xianui"));
        Assert.Equal(60, Angle("钻台/转速设定"), 0.01);
        Assert.Equal(67.5, Angle("钻台/转速表/指针"), 0.5);
        Assert.Equal(0, AnimKongZhi.shangxia);

        var lever = Session.Find("钻台/手柄");
        Session.Run("send 钻台/手柄 OnMouseDown");
        Assert.True(lever.GetComponent<SiZuan_Operate>().isOn && lever.transform.localRotation == Quaternion.Euler(-90, 90, -90));

        float needle = Angle(B + "bengyadial/PivotHand");
        Assert.InRange(needle, 300, 359);
        // The arc fills in proportion to the needle's sweep. For example, a needle at 342.9° gives
        // (360 − 342.9) / 270 ≈ 0.063.
        Assert.Equal((360 - needle) / 270, Session.Find(B + "bengyadial/arc").GetComponent<Image>().fillAmount, 3);

        // Switch hides the rig and GameManage and shows 拆卸模型 with its own skybox. A second call
        // restores both.
        Session.Run("call 切换 ChangeActiveState.Switch");
        Assert.True(!Session.Shown("钻机模型") && Session.Shown("拆卸模型") && !Session.Shown("GameManage"));
        Assert.Equal("拆卸天空", RenderSettings.skybox.name);
        Session.Run("call 切换 ChangeActiveState.Switch");
        Assert.True(Session.Shown("钻机模型") && Session.Shown("GameManage"));

        Session.Run("axis VerticalSelt 1", "frame 200");
        Assert.Equal(1, AnimKongZhi.shangxia);
        // While the hook moves up, shangxia is 1 and fl follows the hook's world height.
        Assert.Equal(Session.Find("dagou").transform.position.y, AnimKongZhi.fl, 3);

        var spindle = Session.Find("dagou/旋转/顶驱转轴").transform;
        Session.Run("set dagou/旋转/顶驱转轴 Transform.localEulerAngles 270,0,0", "frame 10");
        // Compared through the rotated up vector, because localEulerAngles can read back an
        // equivalent triple other than (270, 0, 0).
        Assert.True(Vector3.Distance(Quaternion.Euler(270, 0, 0) * Vector3.up, spindle.localRotation * Vector3.up) < 0.001f);
    }
}
