/*
 * Drives the equipment-learning screens through the harness's text commands: each test starts a
 * session, builds objects with components and field links, runs frames, and then asserts on
 * visibility, texts, active scene names and component fields. Build and DemoScene assemble a root
 * while it is inactive, so every field link is set before the root activates. Menu, Part and
 * PlayOrder supply shared command lists and frame-by-frame animation tracking.
 * XuznZheLei.monomerName and OrderName._tishiBtnCallBack are static and outlive a single test, so
 * the constructor resets them first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.GalneRel.prisator;
using Mogoson.UCamera;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>Equipment cognition: device introduction, disassembly demo, exam countdown, rig parts, videos.</summary>
public class EquipmentTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test; without it, a
    /// device choice or hint callback left by one test would change what the next test sees.
    /// </summary>
    public EquipmentTests()
    {
        XuznZheLei.monomerName = string.Empty;
        OrderName._tishiBtnCallBack = null;
    }

    /// <summary>
    /// Looks a component up by its full object path; it is used both to read state and, with
    /// Assert.Null, to check that a component is absent.
    /// </summary>
    static T Get<T>(string path) => Session.Find(path).GetComponent<T>();

    /// <summary>Builds a root's content while it is inactive ("~" stands for "ROOT/"), then activates
    /// it, as a loaded scene does.</summary>
    static void Build(string root, params string[] commands)
    {
        // Components added under an inactive root do not run Awake or OnEnable yet, so every later
        // set command is already in place when the final active command turns the root on.
        Session.Run("add " + root + " GameObject", "active " + root + " off");
        // Example: with root Intro, "add ~P/kaifaUI GameObject" becomes "add Intro/P/kaifaUI
        // GameObject"; a command without "~" passes through unchanged.
        Session.Run(commands.Select(c => c.Replace("~", root + "/")).ToArray());
        Session.Run("active " + root + " on");
    }

    /// <summary>
    /// Path prefix of the device panel that the first test builds under Intro/P/D.
    /// </summary>
    const string Info = "Intro/P/D/";

    [Fact]
    public void DeviceIntroductionShowsTheChosenDeviceAndExitClearsTheChoice()
    {
        Session.Start();
        const string Login = "Canvas/FirstLoginUI(Clone)/", Select = "Canvas/SelectModeUI(Clone)/";
        // Logs in with the student account, enters equipment learning and clicks one device
        // button; the scene name and the texts asserted below follow from that click.
        Session.Run("type " + Login + "AccInput student", "type " + Login + "PwdInput 123", "click " + Login + "LoginBtn",
            "click " + Select + "EquipmentToLearnBtn", "click " + Select + "EquipmentBg/井控设备", "frame 2",
            "add \"Main Camera\" AroundAlignCamera");
        Assert.Equal("dantichaizhuangexport", SceneManager.GetActiveScene().name);
        // "@" is expanded here and "~" afterwards inside Build, so "add @Models/闸板防喷器 GameObject"
        // becomes "add ~P/D/Models/闸板防喷器 GameObject" and then "add Intro/P/D/Models/闸板防喷器
        // GameObject". Only the two models tagged danti are subject to the hiding checked below;
        // 反射探头 is untagged.
        Build("Intro", new[] {
            "add ~P/kaifaUI GameObject", "add @Models/闸板防喷器 GameObject", "add @Models/Other GameObject",
            "add @Models/反射探头 GameObject", "set @Models/闸板防喷器 GameObject.tag danti", "set @Models/Other GameObject.tag danti",
            "add @showEquipImage RawImage", "add @工作原理/退出 Button", "add @Name Text", "add @Text Text", "add @Making GameObject",
            "add @Parts/闸板防喷器 OrderName", "add @Parts/Other OrderName", "add @PartName Text",
            "add ~Choose GameObject", "add ~Exit GameObject", "active ~P/kaifaUI off", "active ~P/D off",
            "active @Making off", "active ~Choose off",
            "add @Models Jieshao", "set @Models Jieshao.jstext @Text", "set @Models Jieshao.nametext @Name", "set @Models Jieshao.zhizuoUI @Making",
            "set @Models Jieshao.mainCamera \"Main Camera\"", "add @Parts LzmWuTi", "set @Parts LzmWuTi.MingText @PartName",
            "add Intro XuznZheLei", "add Intro s3gameCon", "set Intro XuznZheLei.TuiChuGame ~Exit",
            "set Intro XuznZheLei.kaifaUI ~P/kaifaUI", "set Intro XuznZheLei.dantixinxi ~P/D",
            "set Intro s3gameCon.TuiChuGame ~Exit", "set Intro s3gameCon.selectDeivceUI ~Choose",
            "set Intro s3gameCon.deviceIntroduceUI ~P" }.Select(c => c.Replace("@", "~P/D/")).ToArray());

        // With a device chosen, the general panel kaifaUI stays hidden; the null case at the end
        // of this test shows the reverse.
        Assert.False(Session.Shown("Intro/P/kaifaUI"));
        // The chosen model stays visible, and so does the untagged 反射探头.
        Assert.True(Session.Shown(Info + "Models/闸板防喷器") && Session.Shown(Info + "Models/反射探头"));
        // The other danti model and the part entry named Other are both hidden.
        Assert.False(Session.Shown(Info + "Models/Other") || Session.Shown(Info + "Parts/Other"));
        Assert.Equal("闸板防喷器", Session.Text(Info + "Name"));
        // The description is the file StreamingAssets/Produce/<device>.txt read verbatim, so
        // editing that file changes the expected value.
        Assert.Equal(File.ReadAllText(Path.Combine(Session.StreamingAssets, "Produce", "闸板防喷器.txt")), Session.Text(Info + "Text"));
        Assert.Equal("闸板防喷器", Session.Text(Info + "PartName"));
        // The orbit camera script is off while the introduction is up; loadSceneanChai turns it on
        // further down.
        Assert.False(Get<AroundAlignCamera>("Main Camera").enabled);
        Session.Run("call " + Info + "Models Jieshao.GongZuoYuanLi");
        Assert.True(Session.Shown(Info + "Making"));

        // Leaving through s3gameCon: TuiChuUI and then TuiChuQueDing clear the static choice and
        // swap the panels back to the chooser.
        Session.Run("call Intro s3gameCon.TuiChuUI", "call Intro s3gameCon.TuiChuQueDing");
        Assert.Equal(string.Empty, XuznZheLei.monomerName);
        Assert.True(Session.Shown("Intro/Choose"));
        Assert.False(Session.Shown("Intro/P") || Session.Shown("Intro/Exit"));
        // Intro is turned off and back on with P already visible before loadSceneanChai is called.
        Session.Run("active Intro off", "active Intro/P on", "active Intro on", "call Intro s3gameCon.loadSceneanChai");
        Assert.True(Session.Shown("Intro/P/kaifaUI"));
        Assert.True(Get<AroundAlignCamera>("Main Camera").enabled);
        // Choosing Other and then confirming exit through XuznZheLei loads the Login scene and
        // still leaves monomerName empty.
        Session.Run("call Intro XuznZheLei.XuanDanTi Other", "call Intro XuznZheLei.TuiChuQueDing", "frame");
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(string.Empty, XuznZheLei.monomerName);

        // Opened before any device was ever chosen: the general panel.
        XuznZheLei.monomerName = null;
        // A fresh Intro that holds only XuznZheLei: with monomerName null, kaifaUI is shown and D
        // is hidden, the reverse of the first build.
        Build("Intro", "add ~kaifaUI GameObject", "add ~D GameObject", "add ~Exit GameObject", "active ~kaifaUI off", "active ~D off",
            "add Intro XuznZheLei", "set Intro XuznZheLei.TuiChuGame ~Exit", "set Intro XuznZheLei.kaifaUI ~kaifaUI", "set Intro XuznZheLei.dantixinxi ~D");
        Assert.True(Session.Shown("Intro/kaifaUI"));
        Assert.False(Session.Shown("Intro/D"));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Shared LZMIntUIcat menu commands, reused under whatever root Build receives (UI in the demo,
    /// Exam and Exam2 for the timer). sp gets two objects separated by ";", and both start hidden.
    /// </summary>
    static readonly string[] Menu = { "add ~Menu GameObject", "add ~Ok GameObject", "add ~Quit GameObject", "add ~Help GameObject",
        "add ~Ghost GameObject", "add ~Labels GameObject", "add ~开始安装 GameObject", "active ~Menu off", "active ~Ghost off",
        "active ~Labels off", "add ~ LZMIntUIcat", "set ~ LZMIntUIcat.caidan ~Menu", "set ~ LZMIntUIcat.Chaique ~Ok",
        "set ~ LZMIntUIcat.tuichujiemian ~Quit", "set ~ LZMIntUIcat.bangzhuui ~Help", "set ~ LZMIntUIcat.sp ~Ghost;~Labels" };

    /// <summary>Loads YanShiScene as s3gameCon does; builds the demo 闸阀 of the parts, its buttons and the menu.</summary>
    static void DemoScene(string[] parts, params string[] content)
    {
        Session.Start();
        // The two frames let the scene load finish. The camera is tagged MainCamera so that a
        // lookup of the main camera finds it.
        Session.Run("add Scene s3gameCon", "call Scene s3gameCon.loadSceneYanShi", "frame 2",
            "add Cam Camera", "set Cam GameObject.tag MainCamera");
        Assert.Equal("YanShiScene", SceneManager.GetActiveScene().name);
        // UI holds the step counter, the Start button with its label text, and the Label button
        // that DemoAnim is wired to below.
        Build("UI", Menu.Concat(new[] { "add ~Step Text", "add ~Start/Text Text", "add ~Start Button", "add ~Label Button" }).ToArray());
        // The part paths are joined with ";" into DemoAnim.part in the given order, which is the
        // disassembly order the tests assert.
        Build("闸阀", content.Concat(new[] { "add 闸阀 DemoAnim", "set 闸阀 DemoAnim.part " + string.Join(";", parts), "set 闸阀 DemoAnim.buText UI/Step",
            "set 闸阀 DemoAnim.ChaiAnTextBool UI/Start/Text", "set 闸阀 DemoAnim.WzbqButton UI/Label", "set 闸阀 DemoAnim.StartButton UI/Start" }).ToArray());
        Session.Run("frame");
    }

    /// <summary>
    /// Part("闸阀/A") yields the Canvas add, an Animation with clip out, and the Part tag. Part(path,
    /// false) drops the two Animation lines, so the object has no clip of its own. The paths carry
    /// no "~", so Build leaves them as given.
    /// </summary>
    static string[] Part(string path, bool clip = true) => new[] { "add " + path + "/Canvas Canvas" }.Concat(clip
        ? new[] { "add " + path + " Animation", "set " + path + " Animation.clip out" } : new string[0])
        .Append("set " + path + " GameObject.tag Part").ToArray();

    /// <summary>Runs frames and lists the parts in the order their animations start.</summary>
    static List<string> PlayOrder(int frames, string[] parts)
    {
        var order = new List<string>();
        // The baseline is taken before the first frame, so a part already playing is listed only
        // if it stops and starts again. Every part passed in needs an Animation component for
        // these lookups.
        var was = parts.Select(p => Get<Animation>(p).isPlaying).ToArray();
        for (int i = 0; i < frames; i++)
        {
            Session.Run("frame");
            var now = parts.Select(p => Get<Animation>(p).isPlaying).ToArray();
            // A part is listed once per change from not playing to playing. Parts that start on
            // the same frame appear in array order, and a part that starts and stops between two
            // checks is not seen.
            order.AddRange(parts.Where((p, j) => now[j] && !was[j]));
            was = now;
        }
        return order;
    }

    [Fact]
    public void DisassemblyPlaysEachPartForwardAndReassemblyPlaysThemBackInReverse()
    {
        string[] parts = { "闸阀/A", "闸阀/B", "闸阀/C" };
        DemoScene(parts, parts.SelectMany(p => Part(p)).ToArray());
        // Start begins disassembly with the first part, which gets a FlashingController.
        Session.Run("click UI/Start", "frame");
        Assert.Equal("1/3", Session.Text("UI/Step"));
        Assert.NotNull(Get<FlashingController>(parts[0]));
        // With the menu opened by CaiDan, 200 frames pass without the step moving; after JiXu, 50
        // frames reach step 2.
        Session.Run("call UI LZMIntUIcat.CaiDan", "frame 200");
        Assert.Equal("1/3", Session.Text("UI/Step"));
        Session.Run("call UI LZMIntUIcat.JiXu", "frame 50");
        Assert.Equal("2/3", Session.Text("UI/Step"));

        // Only the parts already reached (A and B at step 2 of 3) get their Canvas shown.
        // bantouming toggles the ghost object, so its second call hides it again.
        Session.Run("click UI/Label", "call UI LZMIntUIcat.bantouming", "call UI LZMIntUIcat.biaoqian");
        Assert.True(Session.Shown(parts[0] + "/Canvas") && Session.Shown(parts[1] + "/Canvas"));
        Assert.False(Session.Shown(parts[2] + "/Canvas"));
        Assert.True(Session.Shown("UI/Ghost") && Session.Shown("UI/Labels"));
        Session.Run("call UI LZMIntUIcat.bantouming");
        Assert.False(Session.Shown("UI/Ghost"));

        // Within 120 frames only C starts, so A and B are not replayed; the last step ends
        // disassembly and switches the Start label.
        Assert.Equal(new[] { parts[2] }, PlayOrder(120, parts));
        Assert.Equal("3/3", Session.Text("UI/Step"));
        Assert.Equal("开始安装", Session.Text("UI/Start/Text"));
        // Reassembly plays the clips in reverse order C, B, A at speed -1, and the counter runs
        // down to 0/3.
        Session.Run("call UI LZMIntUIcat.chaijiequeding", "click UI/Start");
        Assert.Equal(parts.Reverse(), PlayOrder(200, parts));
        Assert.Equal(-1, Get<Animation>(parts[0])["out"].speed);
        Assert.Equal("0/3", Session.Text("UI/Step"));
        Assert.Equal("安装完成", Session.Text("UI/Start/Text"));
        Assert.True(Session.Shown("UI/Start"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APartWithoutItsOwnClipPlaysItsParentsClipBothWays()
    {
        string[] parts = { "闸阀/A", "闸阀/A/Bolt", "闸阀/A/Bolt/Nut" };
        // Bolt, the middle part, has no Animation, yet the step still advances through it, and it
        // flashes as step 2.
        DemoScene(parts, Part(parts[0]).Concat(Part(parts[1], false)).Concat(Part(parts[2])).ToArray());
        Session.Run("click UI/Start", "frame 60");
        Assert.Equal("2/3", Session.Text("UI/Step"));
        Assert.NotNull(Get<FlashingController>(parts[1]));
        Session.Run("frame 120");
        Assert.Equal("3/3", Session.Text("UI/Step"));
        Assert.True(Session.Shown("UI/Start"));
        Session.Run("call UI LZMIntUIcat.chaijiequeding", "click UI/Start", "frame 60");
        Assert.Equal("1/3", Session.Text("UI/Step"));
        // At 1/3, the parent A's clip is already set to play backwards.
        Assert.Equal(-1, Get<Animation>(parts[0])["out"].speed);
        Session.Run("frame 120");
        Assert.Equal("0/3", Session.Text("UI/Step"));
        Assert.Equal("安装完成", Session.Text("UI/Start/Text"));
        Assert.Empty(Engine.Exceptions);

        // The last part has no clip of its own: reassembly starts with its parent's clip.
        parts = new[] { "闸阀/A", "闸阀/A/Bolt" };
        // Both passes finish within 120 frames each, ending at 0/2.
        DemoScene(parts, Part(parts[0]).Concat(Part(parts[1], false)).ToArray());
        Session.Run("click UI/Start", "frame 120", "call UI LZMIntUIcat.chaijiequeding", "click UI/Start", "frame 120");
        Assert.Equal("0/2", Session.Text("UI/Step"));
        Assert.Equal("安装完成", Session.Text("UI/Start/Text"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ExamCountdownRunsFromTheFileAndHoldsWhileTheMenuIsOpen()
    {
        Session.Start();
        Session.Run("load TimeScene", "frame");
        // The timer reuses the menu commands, so CaiDan and JiXu can hold and resume it.
        var timer = Menu.Concat(new[] { "add ~Time Text", "add ~ LzmTimeJS", "set ~ LzmTimeJS.timetext ~Time" }).ToArray();
        Build("Exam", timer);
        // Readings: 00:04:59 after 75 frames, 00:03:59 after 3000 more, no change across 500
        // frames with the menu open, then two seconds less after 125 frames once resumed.
        Session.Run("frame 75");
        Assert.Equal("00:04:59", Session.Text("Exam/Time"));
        Session.Run("frame 3000");
        Assert.Equal("00:03:59", Session.Text("Exam/Time"));
        Session.Run("call Exam LZMIntUIcat.CaiDan", "frame 500");
        Assert.Equal("00:03:59", Session.Text("Exam/Time"));
        Session.Run("call Exam LZMIntUIcat.JiXu", "frame 125");
        Assert.Equal("00:03:57", Session.Text("Exam/Time"));

        // The start value comes from this file. It is written before Exam2 is built, and the
        // second timer then reads 00:00:01 after 75 frames and 00:00:00 after 200 more.
        File.WriteAllText(Path.Combine(Session.StreamingAssets, "分钟.txt"), "2");
        Build("Exam2", timer);
        Session.Run("frame 75");
        Assert.Equal("00:00:01", Session.Text("Exam2/Time"));
        Session.Run("frame 200");
        Assert.Equal("00:00:00", Session.Text("Exam2/Time"));
    }

    [Fact]
    public void RigPartsShowTheirIntroductionAndAClickIdentifiesAPart()
    {
        Session.Start();
        // Showing 绞车 after 天车台 turns 天车台's Animator off and its Image back on, even though that
        // Image was switched off above.
        Session.Run("add UI/Text Text", "add UI/Text ShowEquipProduce", "set UI/Text ShowEquipProduce._text UI/Text",
            "add UI/List/天车台 Image", "add UI/List/天车台 Animator", "add UI/List/绞车 Image", "add UI/List/绞车 Animator",
            "set UI/List/天车台 Image.enabled off",
            "call UI/Text ShowEquipProduce.ShowProduce 天车台", "call UI/Text ShowEquipProduce.ShowProduce 绞车");
        Assert.StartsWith("绞车:", Session.Text("UI/Text"));
        Assert.False(Get<Animator>("UI/List/天车台").enabled);
        Assert.True(Get<Image>("UI/List/天车台").enabled);

        // A left click on the CanSelect-tagged Winch selects it; a second left click on Mast does
        // not take the selection over.
        Session.Run("add Cam Camera", "add Cam MouseTranslate", "set Cam GameObject.tag MainCamera",
            "add UI/Name/Text Text", "active UI/Name off", "add Cam BoundRenderManager",
            "set Cam BoundRenderManager.equipText UI/Name", "add Winch BoxCollider", "add Mast BoxCollider",
            "set Winch GameObject.tag CanSelect", "set Mast GameObject.tag CanSelect",
            "point Winch", "button 0 down", "frame", "button 0 up", "point Mast", "button 0 down", "frame", "button 0 up");
        Assert.Equal("Winch", Session.Text("UI/Name/Text"));
        Assert.NotNull(Get<BoundRender>("Winch"));
        Assert.Null(Get<BoundRender>("Mast"));
        Assert.Equal("Winch", Get<MouseTranslate>("Cam").aimTrans.name);
        // A right click clears everything: the label is hidden, BoundRender is removed and
        // aimTrans is null.
        Session.Run("button 1 down", "frame", "button 1 up");
        Assert.False(Session.Shown("UI/Name"));
        Assert.Null(Get<BoundRender>("Winch"));
        Assert.Null(Get<MouseTranslate>("Cam").aimTrans);
    }

    [Fact]
    public void PartsDragAndShowTheirGhostsWhileHeld()
    {
        Session.Start();
        // The first drag starts without pointing at Block, and the block stays at (0,0,10). Once
        // the pointer is on it, the same 100,60-pixel move lands it at (100,60,10) with z kept.
        Session.Run("add Cam Camera", "set Cam GameObject.tag MainCamera", "add Block BoxCollider",
            "add Block ModelDragSelf", "set Block Transform.position 0,0,10", "frame", "mouse 960 540",
            "send Block OnBeginDrag", "mouse 1060 600", "send Block OnDrag");
        Assert.Equal(new Vector3(0, 0, 10), Session.Find("Block").transform.position);
        Session.Run("mouse 960 540", "point Block", "send Block OnBeginDrag", "mouse 1060 600", "send Block OnDrag");
        Assert.Equal(new Vector3(100, 60, 10), Session.Find("Block").transform.position);

        // UIDragSelf keeps the grab offset: grabbing at (150,120) on a pane at (100,100) gives an
        // offset of (50,20), so moving to (300,300) puts the pane at (250,280). A drag begun on
        // the child Btn leaves the pane in place.
        Session.Run("add Pane Image", "add Pane/Btn Image", "add Pane UIDragSelf", "set Pane Transform.position 100,100,0", "frame",
            "mouse 150 120", "send Pane OnBeginDrag", "mouse 300 300", "send Pane OnDrag",
            "send Pane OnBeginDrag Pane/Btn", "mouse 0 0", "send Pane OnDrag Pane/Btn");
        Assert.Equal(new Vector3(250, 280, 0), Session.Find("Pane").transform.position);

        // Body is moved to (5,5,5) before the press, yet its shadow appears at the earlier
        // (1,2,3). B's shadow is placed under Parts beside Body's, not under Body.
        Build("Rig", "add ~Parts/Body/B MeshMethod", "add ~Parts/Body MeshMethod", "add ~Parts/Body TouchMove", "add ~Parts/Body BoxCollider",
            "set ~Parts/Body Transform.position 1,2,3", "add ~Parts MeshManager", "set ~Parts MeshManager.itemsParent ~Parts");
        Session.Run("set Rig/Parts/Body Transform.position 5,5,5", "point Rig/Parts/Body", "button 0 down", "frame");
        Assert.True(Session.Shown("Rig/Parts/Body_shadow") && Session.Shown("Rig/Parts/B_shadow"));
        Assert.Equal(new Vector3(1, 2, 3), Session.Find("Rig/Parts/Body_shadow").transform.position);
        // Releasing the button hides both shadows again.
        Session.Run("button 0 up", "frame");
        Assert.False(Session.Shown("Rig/Parts/Body_shadow") || Session.Shown("Rig/Parts/B_shadow"));
        // Parts right under a root that holds MeshManager.
        Build("Loose", "add ~Body MeshMethod", "set ~Body Transform.position 1,2,3", "add Loose MeshManager", "set Loose MeshManager.itemsParent Loose");
        // Here too the shadow takes the part's position and sits directly under Loose.
        Assert.Equal(new Vector3(1, 2, 3), Session.Find("Loose/Body_shadow").transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TurntableSpinsUntilDraggedHintButtonCallsBackAndExitLoadsTheMainScene()
    {
        Session.Start();
        // After 51 frames the table has turned about 10 degrees on y.
        Session.Run("add Table prisatorRotateNormal", "frame 51");
        Assert.InRange(Session.Find("Table").transform.eulerAngles.y, 9.5f, 10.5f);
        Session.Run("button 1 down", "axis \"Mouse X\" -1", "frame 10", "button 1 up", "axis \"Mouse X\" 0");
        var turntable = Get<prisatorRotateNormal>("Table");
        Assert.InRange(Session.Find("Table").transform.eulerAngles.y, 15f, 40f);
        // Auto-rotation stays off for at least 145 frames after the drag and is back on within 10
        // more.
        Session.Run("frame 145");
        Assert.False(turntable.isRotate);
        Session.Run("frame 10");
        Assert.True(turntable.isRotate);

        int hints = 0;
        // Without a callback, pointer down leaves isClick false. With OrderName._tishiBtnCallBack
        // set, it sets isClick and calls the callback once. Pointer up clears isClick.
        Session.Run("add Hint Com.GalneRel.prisator.Test", "send Hint OnPointerDown");
        var hint = Get<Com.GalneRel.prisator.Test>("Hint");
        Assert.False(hint.isClick);
        OrderName._tishiBtnCallBack = () => hints++;
        Session.Run("send Hint OnPointerDown");
        Assert.True(hint.isClick && hints == 1);
        Session.Run("send Hint OnPointerUp");
        Assert.False(hint.isClick);

        // The prefab object is inactive, yet CreatInstall's clone is shown; DestroyInstall removes
        // it before loadSceneMain switches to MainScene with a LoadingUI under Canvas.
        Session.Run("add Install GameObject", "set Install Transform.position 1,2,3", "active Install off", "add Menu s3gameCon",
            "set Menu s3gameCon.installPreafab Install", "call Menu s3gameCon.CreatInstall");
        Assert.True(Session.Shown("Install(Clone)"));
        Session.Run("call Menu s3gameCon.DestroyInstall", "add Menu gameController", "call Menu gameController.loadSceneMain", "frame");
        Assert.Null(Session.Find("Install(Clone)"));
        Assert.True(Session.Shown("Canvas/LoadingUI(Clone)"));
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VideoPlayersPlayPauseSkipSeekAndGoFullScreen()
    {
        Session.Start();
        const string U = "call V/Player PlayVideoOnUGUI.", D = "call Full/Player PlayVideoOnUGUIdnati.";
        Build("V", "add ~Player VideoPlayer", "add ~Player RawImage", "set ~Player VideoPlayer.clip Video", "add ~Btn Image",
            "add ~Bar Slider", "add ~Player PlayVideoOnUGUI", "set ~Player PlayVideoOnUGUI.pl ~Btn",
            "set ~Player PlayVideoOnUGUI.sp play;pause", "set ~Player PlayVideoOnUGUI.sli ~Bar");
        var player = Get<VideoPlayer>("V/Player");
        // After play, the toggle button shows the pause sprite from sp.
        Session.Run("frame 110", U + "play", "frame 100");
        Assert.Equal("pause", Get<Image>("V/Btn").sprite.name);
        // Two qianjin and one houtui leave the time at 4.2 and the slider at 0.4.
        Session.Run(U + "qianjin", U + "qianjin", U + "houtui", "frame");
        Assert.Equal(4.2, player.time, 3);
        Assert.Equal(0.4f, Get<Slider>("V/Bar").value, 3);
        // After a second play and 280 frames, qianjin brings the time to 9.8.
        Session.Run(U + "play", "frame 280", U + "qianjin");
        Assert.Equal(9.8, player.time, 2);

        Build("Full", "add ~Player RawImage", "add ~Player VideoPlayer", "set ~Player VideoPlayer.clip Video", "add ~Btn Image",
            "add ~BigBtn Image", "add ~Bar Slider", "add ~BigBar Slider", "active ~Bar off", "add ~Player PlayVideoOnUGUIdnati",
            "set ~Player PlayVideoOnUGUIdnati.pl ~Btn;~BigBtn", "set ~Player PlayVideoOnUGUIdnati.sp play;pause",
            "set ~Player PlayVideoOnUGUIdnati.sli ~Bar;~BigBar", "add Full fangda", "set Full fangda.shipintr ~Player",
            "set ~Player RectTransform.anchorMin 0.2,0.2", "set ~Player RectTransform.anchorMax 0.6,0.6");
        // quan stretches the anchors to the full parent with anchorMax (1,1); yuan later restores
        // the 0.6,0.6 set in Build. The big bar already follows playback at 0.1.
        Session.Run("frame 50", "call Full fangda.quan");
        var rect = (RectTransform)Session.Find("Full/Player").transform;
        Assert.Equal(new Vector2(1, 1), rect.anchorMax);
        Assert.Equal(0.1f, Get<Slider>("Full/BigBar").value, 2);
        // With huadongtiao called first, the big bar still reads 0.5 ten frames after the slide,
        // and releasing button 0 then puts the time at 5.02.
        Session.Run(D + "huadongtiao", "slide Full/BigBar 0.5", "frame 10");
        Assert.Equal(0.5f, Get<Slider>("Full/BigBar").value);
        Session.Run("button 0 down", "button 0 up", "frame");
        var full = Get<VideoPlayer>("Full/Player");
        Assert.Equal(5.02, full.time, 2);
        // houtui moves back two seconds, from 5.02 to 3.02.
        Session.Run(D + "play", D + "houtui", "frame");
        Assert.Equal(3.02, full.time, 2);
        Assert.Equal("pause", Get<Image>("Full/BigBtn").sprite.name);
        Session.Run("call Full fangda.yuan");
        Assert.Equal(new Vector2(0.6f, 0.6f), rect.anchorMax);
        Assert.Empty(Engine.Exceptions);
    }
}
