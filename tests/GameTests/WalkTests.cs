/*
 * Exercises the site-walking scripts one at a time. Each test starts a Session, builds bare
 * GameObjects with host add, set and active commands, feeds keys, mouse, axes and frames, then
 * reads transforms, flags and component state. C and T fetch a component or transform by path.
 * Near compares vectors by distance. Several game types keep static fields
 * (MiniMapDrawLine.isClearLine, ShiDian.bo, ShiYanBuZhou.buzhou and others) that outlive a test,
 * so tests that read them set them first. Test parallelism is off for the assembly, which these
 * shared statics and the single Session need.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Walking the site: cameras, movement, the tour shell, the minimap, UI widgets and the tool tasks.</summary>
public class WalkTests
{
    /// <summary>
    /// Session.Find returns null for a missing path, so C and T throw instead of yielding null.
    /// </summary>
    static T C<T>(string path) where T : Component => Session.Find(path).GetComponent<T>();
    static Transform T(string path) => Session.Find(path).transform;
    /// <summary>
    /// Compares vectors by distance, 0.05 by default, so small float error in positions reached
    /// over many frames doesn't fail a test. The failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float eps = 0.05f) => Assert.True(Vector3.Distance(expected, actual) < eps, $"{expected} != {actual}");

    [Fact]
    public void FlyCameraMovesAndTurnsOrbitCamerasTurnAndZoomWithinLimits()
    {
        Session.Start();
        // W is held for 50 frames and E with LeftShift for 25 frames, expected to end at (0,4,4).
        // A right-button drag of 480 pixels from (960,540) then turns the yaw to 90 degrees.
        Session.Run("add Fly CameraFlyController", "key W down", "frame 50", "key W up", "key E down", "key LeftShift down", "frame 25",
            "key E up", "key LeftShift up", "mouse 960 540", "button 1 down", "frame", "mouse 1440 540", "frame", "button 1 up");
        Near(new Vector3(0, 4, 4), T("Fly").position);
        Assert.Equal(90, T("Fly").eulerAngles.y, 1);

        // The camera stays inactive while RPG_Camera1 is added and cameraPivot is set, so the
        // script's Awake runs only once its pivot is known.
        Session.Run("add Pivot GameObject", "add Rpg Camera", "set Rpg GameObject.tag MainCamera", "active Rpg off", "add Rpg RPG_Camera1",
            "set Rpg RPG_Camera1.cameraPivot Pivot", "active Rpg on", "frame", "button 1 down", "axis \"Mouse X\" 1", "frame 30", "axis \"Mouse X\" 0");
        Session.Run("axis \"Mouse ScrollWheel\" 1", "frame 60");
        // Mouse X at 1 for 30 frames with the right button held is expected to reach 240 degrees,
        // 8 per frame.
        Assert.InRange(T("Rpg").eulerAngles.y, 239, 241);
        // Scrolling in for 60 frames stops at a distance of 1.8 from the pivot at the origin, and
        // scrolling out for 60 frames stops at 6. These are the zoom limits named in the test.
        Assert.Equal(1.8f, T("Rpg").position.magnitude, 1);
        Session.Run("axis \"Mouse ScrollWheel\" -1", "frame 60", "axis \"Mouse ScrollWheel\" 0", "button 1 up");
        Assert.Equal(6f, T("Rpg").position.magnitude, 1);

        // The orbit starts 10 units from the target at the origin. 18 frames of Mouse X at 1 give
        // a quarter turn to (-10,0,0), 5 degrees per frame, and 4 frames of scroll pull it to a
        // radius of 8, 0.5 per frame.
        Session.Run("add Target GameObject", "add Orbit Rotate_Cam_Target", "set Orbit Transform.position 0,0,-10",
            "set Orbit Rotate_Cam_Target.target Target", "button 1 down", "axis \"Mouse X\" 1", "frame 18", "axis \"Mouse X\" 0", "button 1 up");
        Near(new Vector3(-10, 0, 0), T("Orbit").position);
        Session.Run("axis \"Mouse ScrollWheel\" 1", "frame 4", "axis \"Mouse ScrollWheel\" 0");
        Near(new Vector3(-8, 0, 0), T("Orbit").position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CharacterWalksAndRunsNpcStopsAtLastPointObjectsBobSpinAndMarkerHides()
    {
        Session.Start();
        // Walker gets CharacterController and Animator before CharacterController1, whose speed is
        // set before the first frame. Forward input for 10 frames is expected to reach z 0.9 with
        // walk set.
        Session.Run("add Walker CharacterController", "add Walker Animator", "add Walker CharacterController1",
            "set Walker CharacterController1.speed 2", "frame", "axis Vertical 1", "key W down", "frame 10");
        Near(new Vector3(0, 0, 0.9f), T("Walker").position, 0.01f);
        Assert.True(C<Animator>("Walker").GetBool("walk"));
        // Sideways input for 90 frames adds x 1.4. Animated then switches to running, and the next
        // forward press is expected to set run while z stays at 0.9.
        Session.Run("axis Vertical 0", "key W up", "axis Horizontal 1", "frame 90", "axis Horizontal 0",
            "call Walker CharacterController1.Animated", "axis Vertical 1", "key W down", "frame 10");
        Near(new Vector3(1.4f, 0, 0.9f), T("Walker").position, 0.01f);
        Assert.True(C<Animator>("Walker").GetBool("run"));
        Session.Run("axis Vertical 0", "key W up", "frame");
        Assert.False(C<Animator>("Walker").GetBool("walk") || C<Animator>("Walker").GetBool("run"));

        // The NPC follows P0, P1 and P2 and is expected to stop exactly on the last point within
        // 120 frames, clearing the run flag that was set by hand.
        Session.Run("add P0 GameObject", "add P1 GameObject", "set P1 Transform.position 0,0,5", "add P2 GameObject",
            "set P2 Transform.position 5,0,5", "add Npc Animator", "add Npc NavigationHyp", "set Npc NavigationHyp.hypPathPoints P0;P1;P2",
            "call Npc Animator.SetBool run on", "frame 120");
        Assert.Equal(new Vector3(5, 0, 5), T("Npc").position);
        Assert.False(C<Animator>("Npc").GetBool("run"));

        // With moveY on, Bob's height after 50 frames is expected to be sin(1.2). With speedX and
        // speedZ zeroed, Spin turns only about y, 40 degrees in 50 frames.
        Session.Run("add Bob MovementController", "set Bob MovementController.moveY on", "add Spin RotationController",
            "set Spin RotationController.speedX 0", "set Spin RotationController.speedZ 0", "frame 50");
        Assert.Equal(Mathf.Sin(1.2f), T("Bob").position.y, 2);
        Assert.Equal(40, T("Spin").eulerAngles.y, 1);

        // The marker ignores a trigger from Guide. A trigger from Player hides the marker and
        // disables its collider, and reading that collider also requires Marker still to exist.
        Session.Run("add Player BoxCollider", "add Guide BoxCollider", "add Marker BoxCollider", "add Marker DaoDaTr", "frame",
            "send Marker OnTriggerEnter Guide");
        Assert.True(Session.Shown("Marker"));
        Session.Run("send Marker OnTriggerEnter Player");
        Assert.False(Session.Shown("Marker") || C<BoxCollider>("Marker").enabled);
    }

    [Fact]
    public void TourShellLogsInSwitchesCameraLampResetsChatsAndExits()
    {
        Session.Start();
        Session.Run("add Player BoxCollider", "add Player/Lamp GameObject", "active Player/Lamp off", "add Canvas/Login/XueHao InputField",
            "add Canvas/Login/XingMing InputField", "add Canvas/Name Text", "add Canvas/Map/Chat Text",
            "add Canvas/Map/Input InputField", "add Canvas/Map/Scroll ScrollRect", "active Canvas/Map off");
        foreach (var p in new[] { "Exit", "Line", "Cover", "Weather", "MapPanel" }) Session.Run($"add Canvas/{p} GameObject", $"active Canvas/{p} off");
        // Cam is inactive while its three camera scripts are added and wired. The fly controller
        // is disabled, so only RPG_Camera1 is enabled at the start.
        Session.Run("add Canvas/Map tongxun", "set Canvas/Map tongxun.shuru Canvas/Map/Input", "set Canvas/Map tongxun.scr Canvas/Map/Scroll",
            "set Canvas/Map tongxun.liaotian Canvas/Map/Chat", "set Canvas/Map tongxun.dituobj Canvas/MapPanel",
            "set Canvas/Map tongxun.tianqiobj Canvas/Weather", "add Cam Camera", "set Cam GameObject.tag MainCamera", "active Cam off",
            "add Cam RPG_Camera1", "set Cam RPG_Camera1.cameraPivot Player", "add Cam CameraFlyController",
            "set Cam CameraFlyController.enabled off", "add Cam ZhuanhuanScenes");
        foreach (var f in new[] { "nametext Canvas/Name", "dengluui Canvas/Login", "xuehao Canvas/Login/XueHao", "xingming Canvas/Login/XingMing",
            "player Player", "tuichuui Canvas/Exit", "zhuxian Canvas/Line", "ditu Canvas/Map", "tianqizhe Canvas/Cover",
            "tianqiobj Canvas/Weather", "to Canvas/Map", "playdeng Player/Lamp" })
            Session.Run("set Cam ZhuanhuanScenes." + f);
        // After G and a name with Return, the login panel is still up and the lamp still off. Only
        // with the XueHao field filled as well does Return close the panel, show the map and copy
        // the name into Canvas/Name.
        Session.Run("active Cam on", "frame", "key G down", "frame", "key G up", "type Canvas/Login/XingMing 张三", "key Return down", "frame", "key Return up");
        Assert.True(Session.Shown("Canvas/Login") && !Session.Shown("Player/Lamp"));
        Session.Run("type Canvas/Login/XueHao 2023001", "key Return down", "frame", "key Return up");
        Assert.False(Session.Shown("Canvas/Login"));
        Assert.True(Session.Shown("Canvas/Map"));
        Assert.Equal("张三", Session.Text("Canvas/Name"));

        // After tianqi, F is expected to show the cover and hide Player and the weather panel,
        // handing over from RPG_Camera1 to CameraFlyController. A second F reverses this.
        Session.Run("key G down", "frame", "key G up", "call Canvas/Map tongxun.tianqi", "key F down", "frame", "key F up");
        Assert.True(Session.Shown("Canvas/Cover") && !Session.Shown("Player") && !Session.Shown("Canvas/Weather"));
        Assert.True(C<CameraFlyController>("Cam").enabled && !C<RPG_Camera1>("Cam").enabled);
        Session.Run("key F down", "frame", "key F up");
        // Lamp lies under Player, so its being shown also means Player is active again.
        Assert.True(Session.Shown("Player/Lamp") && !Session.Shown("Canvas/Cover"));
        Assert.True(!C<CameraFlyController>("Cam").enabled && C<RPG_Camera1>("Cam").enabled);

        // The first Return posts the input as one line: the name, a full-width colon and the text,
        // ending in a newline. The chat still holds that single line after the second Return, and
        // the scroll is at the bottom, position 0.
        Session.Run("type Canvas/Map/Input 到达井口", "key Return down", "frame", "key Return up", "key Return down", "frame", "key Return up",
            "call Canvas/Map tongxun.ditu");
        Assert.Equal("张三：到达井口\n", Session.Text("Canvas/Map/Chat"));
        Assert.Equal(0, C<ScrollRect>("Canvas/Map/Scroll").verticalNormalizedPosition);
        Assert.True(Session.Shown("Canvas/MapPanel"));

        // guiwei is expected to put Player at a fixed point with identity rotation, whatever
        // position and turn it had before.
        Session.Run("set Player Transform.eulerAngles 0,90,0", "set Player Transform.position 3,0,4", "call Cam ZhuanhuanScenes.guiwei");
        Near(new Vector3(-23.38f, 0, -10.73f), T("Player").position);
        Assert.True(T("Player").rotation == Quaternion.identity);
        Session.Run("call Cam ZhuanhuanScenes.jintui");
        // jintui shows the exit and line panels together, quxiao hides both, and quit only sets
        // Engine.QuitRequested.
        Assert.True(Session.Shown("Canvas/Exit") && Session.Shown("Canvas/Line"));
        Session.Run("call Cam ZhuanhuanScenes.quxiao");
        Assert.False(Session.Shown("Canvas/Exit") || Session.Shown("Canvas/Line"));
        Session.Run("call Cam ZhuanhuanScenes.quit");
        Assert.True(Engine.QuitRequested);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SnowButtonsHelpPanelsAndAutoScroll()
    {
        Session.Start();
        Session.Run("add Snow/Blizzard GameObject", "active Snow/Blizzard off", "add Snow/FastSnow GameObject", "active Snow/FastSnow off",
            "add Snow/FluffySnow GameObject", "active Snow/FluffySnow off", "add Snow Snow", "set Snow Snow.Blizzard Snow/Blizzard",
            "set Snow Snow.FastSnow Snow/FastSnow", "set Snow Snow.FluffySnow Snow/FluffySnow", "frame");
        Assert.True(Session.Shown("Snow/FastSnow") && Session.Shown("Snow/FluffySnow") && !Session.Shown("Snow/Blizzard"));
        // After gui Blizzard only Blizzard is shown, replacing the two snows the first frame
        // turned on. gui Close hides it.
        Session.Run("gui Blizzard", "frame");
        Assert.True(Session.Shown("Snow/Blizzard") && !Session.Shown("Snow/FastSnow") && !Session.Shown("Snow/FluffySnow"));
        Session.Run("gui Close", "frame");
        Assert.False(Session.Shown("Snow/Blizzard"));

        Session.Run("add Canvas/Help GameObject", "active Canvas/Help off", "add Canvas/Quit GameObject", "active Canvas/Quit off",
            "add Canvas/HelpBtn helpButton", "set Canvas/HelpBtn helpButton.obj Canvas/Help", "set Canvas/HelpBtn helpButton.TCUI Canvas/Quit",
            "call Canvas/HelpBtn helpButton.Opean", "call Canvas/HelpBtn helpButton.uiTC");
        Assert.True(Session.Shown("Canvas/Help") && Session.Shown("Canvas/Quit"));
        // Opean and uiTC each show their panel. A second Opean hides Help, uiTcNo hides the quit
        // panel, and helpButton1.Opean on the active Tips hides it.
        Session.Run("call Canvas/HelpBtn helpButton.Opean", "call Canvas/HelpBtn helpButton.uiTcNo", "add Canvas/Tips GameObject",
            "add Canvas/TipsBtn helpButton1", "set Canvas/TipsBtn helpButton1.obj Canvas/Tips", "call Canvas/TipsBtn helpButton1.Opean");
        Assert.False(Session.Shown("Canvas/Help") || Session.Shown("Canvas/Quit") || Session.Shown("Canvas/Tips"));

        // The content is expected at y -489 after one frame and at 51 after 280 more, 540 units
        // higher. By then the scroll view has switched from Clamped to Elastic and sits at
        // vertical position 1.
        Session.Run("add Canvas/Intro/Content Text", "active Canvas/Intro off", "add Canvas/Intro ScrollRect",
            "set Canvas/Intro ScrollRect.verticalNormalizedPosition 0.3", "set Canvas/Intro ScrollRect.movementType Clamped",
            "add Canvas/Intro scrollScripts", "set Canvas/Intro scrollScripts._content Canvas/Intro/Content", "active Canvas/Intro on", "frame");
        Assert.Equal(-489, T("Canvas/Intro/Content").localPosition.y, 1);
        Session.Run("frame 280");
        Assert.Equal(51, T("Canvas/Intro/Content").localPosition.y, 1);
        Assert.Equal(ScrollRect.MovementType.Elastic, C<ScrollRect>("Canvas/Intro").movementType);
        Assert.Equal(1, C<ScrollRect>("Canvas/Intro").verticalNormalizedPosition);
        Session.Run("call Canvas/HelpBtn helpButton.CloseScene");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MinimapShowsSceneFollowsPlayerMovesTargetAndSwitchesCameras()
    {
        Session.Start();
        // isClearLine is static and set to true first, so the later false shows that pressing on
        // the map cleared it.
        MiniMapDrawLine.isClearLine = true;
        Session.Run("add Play GameObject", "add UICamera Camera", "add UICamera MiniMapDrawLine", "add MapCam Camera", "active MapCam off",
            "add Canvas/Map/OrPoint Image", "active Canvas/Map off", "add Canvas/Map Image", "add Canvas/Map MapResponse",
            "set Canvas/Map MapResponse.sps Other;Login", "add Canvas/Map MinimapMove", "set Canvas/Map MinimapMove.c1 UICamera",
            "set Canvas/Map MinimapMove.c2 MapCam", "add Canvas/Map/Sign MipMapMove", "active Canvas/Map on");
        // Of the two names in sps, Login is expected, which is the active scene's name. The image
        // is sized to 90 by 90.
        Assert.Equal("Login", C<Image>("Canvas/Map").sprite.name);
        Assert.Equal(new Vector2(90, 90), C<RectTransform>("Canvas/Map").sizeDelta);

        Session.Run("set Play Transform.position 4,0,-2", "frame");
        // A player at (4,0,-2) puts the sign at (20,-10). This fits a scale of 5, with world z
        // mapped to map y.
        Near(new Vector3(20, -10, 0), T("Canvas/Map/Sign").localPosition);
        Session.Run("mouse 1000 700", "send Canvas/Map OnPointerDown", "frame");
        // Pressing on the map at (1000,700) is expected to place OrPoint at (40,60) in map space.
        Near(new Vector3(40, 60, 0), T("Canvas/Map/OrPoint").localPosition);
        Assert.False(MiniMapDrawLine.isClearLine);

        Session.Run("call Canvas/Map MinimapMove.Move");
        // Move hands over to MapCam and Move1 hands back to UICamera, each by switching the two
        // GameObjects on and off.
        Assert.True(Session.Shown("MapCam") && !Session.Shown("UICamera"));
        Session.Run("call Canvas/Map MinimapMove.Move1");
        Assert.True(!Session.Shown("MapCam") && Session.Shown("UICamera"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WidgetsDragScrollFollowHoverSlideAnimateAndCount()
    {
        Session.Start();
        // Dragging from (100,100) to (150,80) moves the panel by the pointer delta, (50,-20). It
        // also raises the panel to the last sibling, so it draws on top of Other.
        Session.Run("add Canvas/Panel Image", "add Canvas/Panel DragBase", "add Canvas/Other Image", "mouse 100 100",
            "send Canvas/Panel OnPointerDown", "mouse 150 80", "send Canvas/Panel OnDrag");
        Near(new Vector3(50, -20, 0), T("Canvas/Panel").localPosition);
        Assert.Equal(T("Canvas").childCount - 1, T("Canvas/Panel").GetSiblingIndex());

        // While dragging, the card follows the pointer past its 200 by 100 bounds to (300,20).
        Session.Run("add Canvas/Bounds Image", "set Canvas/Bounds RectTransform.sizeDelta 200,100", "add Canvas/Bounds/Card Image",
            "add Canvas/Bounds/Card DragableCard", "set Canvas/Bounds/Card DragableCard._limintRect Canvas/Bounds", "mouse 0 0",
            "send Canvas/Bounds/Card OnBeginDrag", "mouse 300 20", "send Canvas/Bounds/Card OnDrag", "frame 5");
        Near(new Vector3(300, 20, 0), T("Canvas/Bounds/Card").localPosition);
        // After the drag ends, the card is pulled back to x 100, half the bounds width, and y
        // stays at 20. With the pointer over it, a wheel value of 5 for one frame is expected to
        // scale the card to 4.
        Session.Run("send Canvas/Bounds/Card OnEndDrag", "frame 60", "send Canvas/Bounds/Card OnPointerEnter",
            "axis \"Mouse ScrollWheel\" 5", "frame", "axis \"Mouse ScrollWheel\" 0");
        Near(new Vector3(100, 20, 0), T("Canvas/Bounds/Card").localPosition);
        Assert.Equal(new Vector3(4, 4, 1), T("Canvas/Bounds/Card").localScale);

        // ScrollEvent's scroll field names a target as "object Component.Method", quoted because
        // of the space. A wheel value of 0.1 is expected to scale the object to 1.1 and place it
        // at the pointer's x, 50.
        Session.Run("add Canvas/Scene Image", "add Canvas/Scene Test", "add Canvas/Scene ScrollEvent",
            "set Canvas/Scene ScrollEvent.scroll \"Canvas/Scene Test.ScrollEvent\"", "mouse 50 0", "axis \"Mouse ScrollWheel\" 0.1",
            "send Canvas/Scene OnScroll", "axis \"Mouse ScrollWheel\" 0");
        Near(new Vector3(1.1f, 1.1f, 1.1f), T("Canvas/Scene").localScale);
        Near(new Vector3(50, 0, 0), T("Canvas/Scene").position);

        Session.Run("add Canvas/Cursor Image", "add Canvas/Cursor UI2DanchoredPosition", "mouse 300 200", "frame");
        // The cursor image is expected to follow the mouse at an offset of 5 in each axis.
        Near(new Vector3(305, 205, 0), T("Canvas/Cursor").localPosition);

        Session.Run("add Canvas/Tip/Text Text", "add Canvas/Tip Image", "active Canvas/Tip off", "set Canvas/Tip RectTransform.sizeDelta 200,100",
            "add Canvas/Valve Image", "add Canvas/Valve UIComponentProduce", "set Canvas/Valve UIComponentProduce.showImg Canvas/Tip",
            "set Canvas/Valve UIComponentProduce.produceMsg 节流阀", "mouse 960 540");
        // For each corner setting, the tip sits half its 200 by 100 size away from the pointer:
        // ±100 in x and ±50 in y.
        foreach (var (corner, x, y) in new[] { ("DownLeft", -100, -50), ("DownRight", 100, -50), ("TopLeft", -100, 50), ("TopRight", 100, 50) })
        {
            Session.Run("set Canvas/Valve UIComponentProduce.showPostion " + corner, "send Canvas/Valve OnPointerEnter");
            Near(new Vector3(x, y, 0), T("Canvas/Tip").localPosition);
        }
        Assert.Equal("节流阀", Session.Text("Canvas/Tip/Text"));
        Session.Run("send Canvas/Valve OnPointerExit");
        Assert.False(Session.Shown("Canvas/Tip"));

        // The panel is 300 wide at x 700 with an offset of 20, so one click slides it to 700 - 300
        // - 20 = 380 and flips the button's x scale to -1. A second click returns the panel to
        // 700.
        Session.Run("add Canvas/Side Image", "set Canvas/Side RectTransform.sizeDelta 300,400", "set Canvas/Side Transform.localPosition 700,0,0",
            "add Canvas/SideBtn Button", "active Canvas/SideBtn off", "add Canvas/SideBtn UIViewMoving",
            "set Canvas/SideBtn UIViewMoving.rectTransform Canvas/Side", "set Canvas/SideBtn UIViewMoving.offset 20", "active Canvas/SideBtn on",
            "click Canvas/SideBtn", "frame 60");
        Near(new Vector3(380, 0, 0), T("Canvas/Side").localPosition);
        Near(new Vector3(-1, 1, 1), T("Canvas/SideBtn").localScale);
        Session.Run("click Canvas/SideBtn", "frame 60");
        Near(new Vector3(700, 0, 0), T("Canvas/Side").localPosition);

        // With three sprites, b is shown after 11 frames and a again 22 frames later, so the
        // animation wraps around.
        Session.Run("add Canvas/Anim Image", "add Canvas/Anim TextAnim", "set Canvas/Anim TextAnim.sprites a;b;c", "add Fps FPSCounter", "frame 11");
        Assert.Equal("b", C<Image>("Canvas/Anim").sprite.name);
        Session.Run("frame 22");
        Assert.Equal("a", C<Image>("Canvas/Anim").sprite.name);
        Session.Run("frame 30");
        // FPSCounter keeps its text in the private field fps, which is read here by reflection.
        Assert.StartsWith("FPS: 49", (string)typeof(FPSCounter).GetField("fps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(C<FPSCounter>("Fps")));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ToolTasksSetTheirStepFlagsAndVoicePromptLoops()
    {
        Session.Start();
        // These flags and the step counter are static and would otherwise carry values from
        // earlier tests.
        ShiDian.bo = CaYou.gaicolorbool = daishoutao.shoutao1 = false;
        ShiYanBuZhou.buzhou = 0;
        foreach (var n in new[] { "锤子", "多余石棉板外", "新法兰垫片", "上法兰", "法兰螺母", "擦油布" }) Session.Run($"add {n} BoxCollider");
        // The hammer sets wai on 多余石棉板外. On 新法兰垫片 it sets shoubing and clears wai, and leaving
        // that collider clears shoubing.
        Session.Run("add Hammer chuizi", "send Hammer OnTriggerEnter 多余石棉板外");
        Assert.True(chuizi.wai);
        Session.Run("send Hammer OnTriggerEnter 新法兰垫片");
        Assert.True(chuizi.shoubing && !chuizi.wai);
        Session.Run("send Hammer OnTriggerExit 新法兰垫片");
        Assert.False(chuizi.shoubing);

        // Each tool is selected only by its own partner collider. The sheet ignores 锤子 but takes
        // 上法兰, the saw is deselected by 锤子, and leaving 擦油布 deselects the rag.
        Session.Run("add Sheet ShiMianBan", "add Saw jutiao", "add Rag CaYou", "add Wrench HuoDongBanShou", "add Slip KaWaPian",
            "send Sheet OnTriggerEnter 锤子", "send Saw OnTriggerEnter 上法兰", "send Rag OnTriggerEnter 擦油布",
            "send Wrench OnTriggerEnter 法兰螺母", "send Slip OnTriggerEnter 上法兰");
        Assert.False(C<ShiMianBan>("Sheet").isSelsect);
        Assert.True(C<jutiao>("Saw").isSelsect && C<CaYou>("Rag").isSelsect && CaYou.gaicolorbool && C<HuoDongBanShou>("Wrench").isSelsect && C<KaWaPian>("Slip").isSelsect);
        Session.Run("send Sheet OnTriggerEnter 上法兰", "send Saw OnTriggerEnter 锤子", "send Rag OnTriggerExit 擦油布");
        Assert.True(C<ShiMianBan>("Sheet").isSelsect && !C<jutiao>("Saw").isSelsect && !C<CaYou>("Rag").isSelsect);

        Session.Run("add Pen BoxCollider", "add Pen ShiDian", "point Pen", "button 0 down", "frame", "button 0 up", "point");
        Assert.True(ShiDian.bo);

        Session.Run("add Player BoxCollider", "add Main Camera", "set Main GameObject.tag MainCamera",
            "set Main Transform.position 1,2,3", "add 灭火/Camera GameObject", "active 灭火/Camera off");
        foreach (var n in new[] { "皮手套左", "灭火器", "管钳" }) Session.Run($"add {n} BoxCollider", $"add {n} daishoutao");
        // At step 0, the glove click sets shoutao1 and hides the glove. The extinguisher and 管钳
        // stay, and the fire camera stays off.
        Session.Run("frame", "send 皮手套左 OnMouseDown", "send 灭火器 OnMouseDown", "send 管钳 OnMouseDown");
        Assert.True(daishoutao.shoutao1 && !Session.Shown("皮手套左"));
        Assert.True(Session.Shown("灭火器") && Session.Shown("管钳") && !Session.Shown("灭火/Camera"));
        // At step 11, the extinguisher click turns on 灭火/Camera at the main camera's (1,2,3) and
        // hides both Player and the extinguisher.
        Session.Run("set - ShiYanBuZhou.buzhou 11", "send 灭火器 OnMouseDown");
        Assert.True(Session.Shown("灭火/Camera") && !Session.Shown("Player") && !Session.Shown("灭火器"));
        Assert.Equal(new Vector3(1, 2, 3), T("灭火/Camera").position);

        Session.Run("add Fire/Burning GameObject", "add Fire/Out GameObject", "active Fire/Out off", "add PipeWrench Animation",
            "set PipeWrench Animation.clip Wrench", "add PipeWrench BoxCollider", "add PipeWrench guanqian", "set PipeWrench guanqian.huozai Fire/Burning;Fire/Out",
            "set PipeWrench guanqian.anim PipeWrench", "set PipeWrench guanqian.box PipeWrench", "frame", "send PipeWrench OnMouseDown");
        // At step 11 the wrench click changes nothing. At step 10 it sets wanbool, swaps the
        // burning and out objects and disables its own collider, and the 管钳 click then hides 管钳.
        Assert.False(guanqian.wanbool || Session.Shown("Fire/Out"));
        Session.Run("set - ShiYanBuZhou.buzhou 10", "send PipeWrench OnMouseDown", "send 管钳 OnMouseDown");
        Assert.True(guanqian.wanbool && Session.Shown("Fire/Out") && !Session.Shown("Fire/Burning") && !C<BoxCollider>("PipeWrench").enabled);
        Assert.False(Session.Shown("管钳"));
        // With its collider off, a later click through the pointer leaves the wrench animation
        // stopped. A direct OnMouseDown send is refused with InvalidOperationException.
        Session.Run("frame 60", "point PipeWrench", "button 0 down", "frame", "button 0 up", "point");
        Assert.False(C<Animation>("PipeWrench").isPlaying);
        Assert.Throws<System.InvalidOperationException>(() => Session.Run("send PipeWrench OnMouseDown"));

        Session.Run("add Switch/Spotlight GameObject", "active Switch/Spotlight off", "add Shade GameObject", "add Switch BoxCollider", "add Switch kaiguan",
            "set Switch kaiguan.dengobj Shade", "frame");
        Assert.False(C<kaiguan>("Switch").dengguang);
        // The switch's dengguang is off at the start. A click turns it on and hides Shade.
        Session.Run("send Switch OnMouseDown", "frame");
        Assert.True(C<kaiguan>("Switch").dengguang && !Session.Shown("Shade"));

        Session.Run("add Door BoxCollider", "add Door kaimen1", "send Door OnMouseDown");
        // The door is expected at 62.4 degrees after the first click and at 180 after the second.
        Assert.Equal(62.4f, T("Door").eulerAngles.y, 1);
        Session.Run("send Door OnMouseDown");
        Assert.Equal(180, T("Door").eulerAngles.y, 1);

        Session.Run("add Hint GameObject", "active Hint off", "add Speaker BoxCollider", "add Speaker JianYuanYin", "set Speaker JianYuanYin.tishi Hint", "frame",
            "send Speaker OnMouseDown");
        Assert.True(Session.Shown("Hint"));

        // With kaiguan and zuanbool on, the valve turns 100 degrees about z in 100 frames.
        // zuanbool is expected off after 60 more frames.
        Session.Run("add Valve Famen", "frame", "set Valve Famen.kaiguan on", "set Valve Famen.zuanbool on", "frame 100");
        Assert.Equal(100, T("Valve").eulerAngles.z, 1);
        Session.Run("frame 60");
        Assert.False(C<Famen>("Valve").zuanbool);

        // The voice loop starts paused: nothing plays until zanting goes off, and then the first
        // clip plays. After xuanzhe is set to 2, the second clip is playing within 300 frames.
        Session.Run("add Voice AudioSource", "add Voice AudioYin", "set Voice AudioYin.aucilp 欢迎;步骤一", "set Voice AudioYin.ausource Voice", "frame 60");
        Assert.False(C<AudioSource>("Voice").isPlaying);
        Session.Run("set Voice AudioYin.zanting off", "frame 60");
        Assert.True(C<AudioSource>("Voice").isPlaying);
        Assert.Equal("欢迎", C<AudioSource>("Voice").clip.name);
        Session.Run("set Voice AudioYin.xuanzhe 2", "frame 300");
        Assert.Equal("步骤一", C<AudioSource>("Voice").clip.name);
        Assert.Empty(Engine.Exceptions);
    }
}
