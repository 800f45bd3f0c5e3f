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
    public EquipmentTests()
    {
        XuznZheLei.monomerName = string.Empty;
        OrderName._tishiBtnCallBack = null;
    }

    static T Get<T>(string path) => Session.Find(path).GetComponent<T>();

    /// <summary>Builds a root's content while it is inactive, then activates it, as a loaded scene does.</summary>
    static void Build(string root, params string[] commands)
    {
        Session.Run("add " + root + " GameObject", "active " + root + " off");
        Session.Run(commands);
        Session.Run("active " + root + " on");
    }

    const string Info = "设备认知/设备介绍/dantixinxi/";

    [Fact]
    public void DeviceIntroductionShowsTheChosenDeviceAndExitClearsTheChoice()
    {
        Session.Start();
        const string Login = "Canvas/FirstLoginUI(Clone)/", Select = "Canvas/SelectModeUI(Clone)/";
        Session.Run("type " + Login + "AccInput student", "type " + Login + "PwdInput 123", "click " + Login + "LoginBtn",
            "click " + Select + "EquipmentToLearnBtn", "click " + Select + "EquipmentBg/井控设备", "frame 2");
        Assert.Equal("dantichaizhuangexport", SceneManager.GetActiveScene().name);
        Session.Run("add \"Main Camera\" AroundAlignCamera", "set \"Main Camera\" GameObject.tag MainCamera");
        Build("设备认知",
            "add 设备认知 XuznZheLei", "add 设备认知 s3gameCon", "add 设备认知/设备介绍/kaifaUI GameObject",
            "add " + Info + "模型/闸板防喷器 GameObject", "add " + Info + "模型/环形防喷器 GameObject", "add " + Info + "模型/反射探头 GameObject",
            "set " + Info + "模型/闸板防喷器 GameObject.tag danti", "set " + Info + "模型/环形防喷器 GameObject.tag danti",
            "add " + Info + "showEquipImage RawImage", "add " + Info + "工作原理/退出 Button", "add " + Info + "名称 Text",
            "add " + Info + "介绍 Text", "add " + Info + "制作中 GameObject", "add " + Info + "原理 VideoPlayer",
            "add " + Info + "部件/闸板防喷器 OrderName", "add " + Info + "部件/环形防喷器 OrderName", "add " + Info + "部件名 Text",
            "add 设备认知/选择设备 GameObject", "add 设备认知/退出确认 GameObject",
            "active 设备认知/设备介绍/kaifaUI off", "active " + Info.TrimEnd('/') + " off", "active " + Info + "制作中 off",
            "active " + Info + "原理 off", "active 设备认知/选择设备 off",
            "add " + Info + "模型 Jieshao", "set " + Info + "模型 Jieshao.jstext " + Info + "介绍",
            "set " + Info + "模型 Jieshao.nametext " + Info + "名称", "set " + Info + "模型 Jieshao.zhizuoUI " + Info + "制作中",
            "set " + Info + "模型 Jieshao.YuanLiUI " + Info + "原理", "set " + Info + "模型 Jieshao.mainCamera \"Main Camera\"",
            "add " + Info + "部件 LzmWuTi", "set " + Info + "部件 LzmWuTi.MingText " + Info + "部件名",
            "set 设备认知 XuznZheLei.TuiChuGame 设备认知/退出确认", "set 设备认知 XuznZheLei.kaifaUI 设备认知/设备介绍/kaifaUI",
            "set 设备认知 XuznZheLei.dantixinxi " + Info.TrimEnd('/'), "set 设备认知 s3gameCon.TuiChuGame 设备认知/退出确认",
            "set 设备认知 s3gameCon.selectDeivceUI 设备认知/选择设备", "set 设备认知 s3gameCon.deviceIntroduceUI 设备认知/设备介绍");

        Assert.True(Session.Shown(Info + "名称"));
        Assert.False(Session.Shown("设备认知/设备介绍/kaifaUI"));
        Assert.True(Session.Shown(Info + "模型/闸板防喷器") && Session.Shown(Info + "模型/反射探头"));
        Assert.False(Session.Shown(Info + "模型/环形防喷器"));
        Assert.Equal("闸板防喷器", Session.Text(Info + "名称"));
        Assert.Equal(File.ReadAllText(Path.Combine(Session.StreamingAssets, "Produce", "闸板防喷器.txt")), Session.Text(Info + "介绍"));
        Assert.True(Session.Shown(Info + "部件/闸板防喷器"));
        Assert.False(Session.Shown(Info + "部件/环形防喷器"));
        Assert.Equal("闸板防喷器", Session.Text(Info + "部件名"));
        Assert.False(Get<AroundAlignCamera>("Main Camera").enabled);

        Session.Run("call " + Info + "模型 Jieshao.GongZuoYuanLi");
        Assert.True(Session.Shown(Info + "制作中"));
        Assert.False(Session.Shown(Info + "原理"));

        Session.Run("call 设备认知 s3gameCon.TuiChuUI", "call 设备认知 s3gameCon.TuiChuQueDing");
        Assert.Equal(string.Empty, XuznZheLei.monomerName);
        Assert.True(Session.Shown("设备认知/选择设备"));
        Assert.False(Session.Shown("设备认知/设备介绍") || Session.Shown("设备认知/退出确认"));
        Session.Run("active 设备认知 off", "active 设备认知/设备介绍 on", "active " + Info.TrimEnd('/') + " off", "active 设备认知 on");
        Assert.True(Session.Shown("设备认知/设备介绍/kaifaUI"));

        Session.Run("call 设备认知 s3gameCon.loadSceneanChai");
        Assert.True(Get<AroundAlignCamera>("Main Camera").enabled);
        Session.Run("call 设备认知 XuznZheLei.XuanDanTi 环形防喷器", "call 设备认知 XuznZheLei.TuiChuQueDing", "frame");
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(string.Empty, XuznZheLei.monomerName);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Loads YanShiScene as s3gameCon does and builds the demo: 闸阀 with the given parts, its
    /// buttons and the menu (LZMIntUIcat).</summary>
    static void DemoScene(string parts, params string[] content)
    {
        Session.Start();
        Session.Run("add 场景 s3gameCon", "call 场景 s3gameCon.loadSceneYanShi", "frame 2");
        Assert.Equal("YanShiScene", SceneManager.GetActiveScene().name);
        Session.Run("add \"Main Camera\" Camera", "set \"Main Camera\" GameObject.tag MainCamera");
        Build("UI", "add UI/步数 Text", "add UI/开始/文字 Text", "add UI/开始 Button", "add UI/标签 Button", "add UI/菜单 GameObject",
            "add UI/拆卸确定 GameObject", "add UI/退出 GameObject", "add UI/帮助 GameObject", "add UI/半透明 GameObject",
            "add UI/标签层 GameObject", "add UI/开始安装 GameObject", "active UI/菜单 off", "active UI/半透明 off", "active UI/标签层 off",
            "add UI LZMIntUIcat", "set UI LZMIntUIcat.caidan UI/菜单", "set UI LZMIntUIcat.Chaique UI/拆卸确定",
            "set UI LZMIntUIcat.tuichujiemian UI/退出", "set UI LZMIntUIcat.bangzhuui UI/帮助", "set UI LZMIntUIcat.sp UI/半透明;UI/标签层");
        Build("闸阀", content.Concat(new[] { "add 闸阀 DemoAnim", "set 闸阀 DemoAnim.part " + parts, "set 闸阀 DemoAnim.buText UI/步数",
            "set 闸阀 DemoAnim.ChaiAnTextBool UI/开始/文字", "set 闸阀 DemoAnim.WzbqButton UI/标签", "set 闸阀 DemoAnim.StartButton UI/开始" }).ToArray());
        Session.Run("frame");
    }

    static string[] Part(string path, bool clip = true) => clip
        ? new[] { "add " + path + "/Canvas Canvas", "add " + path + " Animation", "set " + path + " Animation.clip 拆卸", "set " + path + " GameObject.tag Part" }
        : new[] { "add " + path + "/Canvas Canvas" };

    /// <summary>Runs frames and lists the parts in the order their animations start.</summary>
    static List<string> PlayOrder(int frames, params string[] parts)
    {
        var order = new List<string>();
        var was = parts.Select(p => Get<Animation>(p).isPlaying).ToArray();
        for (int i = 0; i < frames; i++)
        {
            Session.Run("frame");
            for (int j = 0; j < parts.Length; j++)
            {
                bool now = Get<Animation>(parts[j]).isPlaying;
                if (now && !was[j]) order.Add(parts[j]);
                was[j] = now;
            }
        }
        return order;
    }

    [Fact]
    public void DisassemblyPlaysEachPartForwardAndReassemblyPlaysThemBackInReverse()
    {
        string[] parts = { "闸阀/阀盖", "闸阀/阀杆", "闸阀/闸板" };
        DemoScene(string.Join(";", parts), parts.SelectMany(p => Part(p)).ToArray());
        Assert.Equal("0/3", Session.Text("UI/步数"));

        Session.Run("click UI/开始", "frame");
        Assert.Equal("1/3", Session.Text("UI/步数"));
        Assert.False(Session.Shown("UI/开始"));
        Assert.NotNull(Get<FlashingController>(parts[0]));
        Session.Run("call UI LZMIntUIcat.CaiDan", "frame 200");
        Assert.Equal("1/3", Session.Text("UI/步数"));
        Session.Run("call UI LZMIntUIcat.JiXu", "frame 50");
        Assert.Equal("2/3", Session.Text("UI/步数"));
        Assert.Null(Get<FlashingController>(parts[0]));

        Session.Run("click UI/标签");
        Assert.True(Session.Shown(parts[0] + "/Canvas") && Session.Shown(parts[1] + "/Canvas"));
        Assert.False(Session.Shown(parts[2] + "/Canvas"));
        Session.Run("call UI LZMIntUIcat.bantouming", "call UI LZMIntUIcat.biaoqian");
        Assert.True(Session.Shown("UI/半透明") && Session.Shown("UI/标签层"));
        Session.Run("call UI LZMIntUIcat.bantouming");
        Assert.False(Session.Shown("UI/半透明"));

        Assert.Equal(new[] { parts[2] }, PlayOrder(120, parts));
        Assert.Equal("3/3", Session.Text("UI/步数"));
        Assert.True(Session.Shown("UI/开始"));
        Assert.Equal("开始安装", Session.Text("UI/开始/文字"));

        Session.Run("call UI LZMIntUIcat.chaijiequeding", "click UI/开始");
        Assert.Equal(parts.Reverse(), PlayOrder(200, parts));
        Assert.Equal(-1, Get<Animation>(parts[0])["拆卸"].speed);
        Assert.Equal("0/3", Session.Text("UI/步数"));
        Assert.Equal("安装完成", Session.Text("UI/开始/文字"));
        Assert.True(Session.Shown("UI/开始"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void APartWithoutItsOwnClipPlaysItsParentsClip()
    {
        string[] parts = { "闸阀/阀盖", "闸阀/阀盖/螺栓", "闸阀/闸板" };
        DemoScene(string.Join(";", parts), Part(parts[0]).Concat(Part(parts[1], false)).Concat(Part(parts[2])).ToArray());
        Session.Run("click UI/开始", "frame 60");
        Assert.Equal("2/3", Session.Text("UI/步数"));
        Assert.True(Get<Animation>(parts[0]).isPlaying);
        Assert.NotNull(Get<FlashingController>(parts[1]));
        Session.Run("frame 110");
        Assert.Equal("3/3", Session.Text("UI/步数"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ExamCountdownRunsFromTheFileAndHoldsWhileTheMenuIsOpen()
    {
        Session.Start();
        Session.Run("load TimeScene", "frame");
        string[] menu = { "add {0}/菜单 GameObject", "add {0}/确定 GameObject", "add {0}/退出 GameObject", "add {0}/帮助 GameObject",
            "add {0}/半透明 GameObject", "add {0}/标签层 GameObject", "add {0}/开始安装 GameObject", "add {0}/时间 Text",
            "add {0} LzmTimeJS", "set {0} LzmTimeJS.timetext {0}/时间", "add {0} LZMIntUIcat", "set {0} LZMIntUIcat.caidan {0}/菜单",
            "set {0} LZMIntUIcat.Chaique {0}/确定", "set {0} LZMIntUIcat.tuichujiemian {0}/退出", "set {0} LZMIntUIcat.bangzhuui {0}/帮助",
            "set {0} LZMIntUIcat.sp {0}/半透明;{0}/标签层" };
        Build("考核", menu.Select(c => string.Format(c, "考核")).ToArray());
        Session.Run("frame 75");
        Assert.Equal("00:04:59", Session.Text("考核/时间"));
        Session.Run("frame 3000");
        Assert.Equal("00:03:59", Session.Text("考核/时间"));
        Session.Run("call 考核 LZMIntUIcat.CaiDan", "frame 500");
        Assert.Equal("00:03:59", Session.Text("考核/时间"));
        Session.Run("call 考核 LZMIntUIcat.JiXu", "frame 125");
        Assert.Equal("00:03:57", Session.Text("考核/时间"));

        File.WriteAllText(Path.Combine(Session.StreamingAssets, "分钟.txt"), "2");
        Build("考核2", menu.Select(c => string.Format(c, "考核2")).ToArray());
        Session.Run("frame 75");
        Assert.Equal("00:00:01", Session.Text("考核2/时间"));
        Session.Run("frame 200");
        Assert.Equal("00:00:00", Session.Text("考核2/时间"));
    }

    [Fact]
    public void RigPartsShowTheirIntroductionAndAClickIdentifiesAPart()
    {
        Session.Start();
        Session.Run("add UI/介绍 Text", "add UI/介绍 ShowEquipProduce", "set UI/介绍 ShowEquipProduce._text UI/介绍",
            "add UI/列表/天车台 Image", "add UI/列表/天车台 Animator", "add UI/列表/绞车 Image", "add UI/列表/绞车 Animator",
            "set UI/列表/天车台 Image.enabled off",
            "call UI/介绍 ShowEquipProduce.ShowProduce 天车台", "call UI/介绍 ShowEquipProduce.ShowProduce 绞车");
        Assert.StartsWith("绞车:", Session.Text("UI/介绍"));
        Assert.True(Get<Animator>("UI/列表/绞车").enabled);
        Assert.False(Get<Animator>("UI/列表/天车台").enabled);
        Assert.True(Get<Image>("UI/列表/天车台").enabled);

        Session.Run("add \"Main Camera\" Camera", "add \"Main Camera\" MouseTranslate", "set \"Main Camera\" GameObject.tag MainCamera", "add UI/名称/Text Text",
            "active UI/名称 off", "add \"Main Camera\" BoundRenderManager", "set \"Main Camera\" BoundRenderManager.equipText UI/名称",
            "add 钻机/绞车 BoxCollider", "add 钻机/井架 BoxCollider", "set 钻机/绞车 GameObject.tag CanSelect", "set 钻机/井架 GameObject.tag CanSelect",
            "point 钻机/绞车", "button 0 down", "frame", "button 0 up", "point 钻机/井架", "button 0 down", "frame", "button 0 up");
        Assert.Equal("绞车", Session.Text("UI/名称/Text"));
        Assert.NotNull(Get<BoundRender>("钻机/绞车"));
        Assert.Null(Get<BoundRender>("钻机/井架"));
        Assert.Equal("绞车", Get<MouseTranslate>("Main Camera").aimTrans.name);
        Session.Run("button 1 down", "frame", "button 1 up");
        Assert.False(Session.Shown("UI/名称"));
        Assert.Null(Get<BoundRender>("钻机/绞车"));
        Assert.Null(Get<MouseTranslate>("Main Camera").aimTrans);
    }

    [Fact]
    public void PartsDragAndShowTheirGhostsWhileHeld()
    {
        Session.Start();
        Session.Run("add \"Main Camera\" Camera", "set \"Main Camera\" GameObject.tag MainCamera",
            "add 游车 BoxCollider", "add 游车 ModelDragSelf", "set 游车 Transform.position 0,0,10", "frame", "mouse 960 540",
            "send 游车 OnBeginDrag", "mouse 1060 600", "send 游车 OnDrag");
        Assert.Equal(new Vector3(0, 0, 10), Session.Find("游车").transform.position);
        Session.Run("mouse 960 540", "point 游车", "send 游车 OnBeginDrag", "mouse 1060 600", "send 游车 OnDrag");
        Assert.Equal(new Vector3(100, 60, 10), Session.Find("游车").transform.position);

        Session.Run("add UI/面板 Image", "add UI/面板/按钮 Image", "add UI/面板 UIDragSelf", "set UI/面板 Transform.position 100,100,0", "frame",
            "mouse 150 120", "send UI/面板 OnBeginDrag", "mouse 300 300", "send UI/面板 OnDrag");
        Assert.Equal(new Vector3(250, 280, 0), Session.Find("UI/面板").transform.position);
        Session.Run("send UI/面板 OnBeginDrag UI/面板/按钮", "mouse 0 0", "send UI/面板 OnDrag UI/面板/按钮");
        Assert.Equal(new Vector3(250, 280, 0), Session.Find("UI/面板").transform.position);

        Build("拆装", "add 拆装/零件/阀体/阀杆 MeshMethod", "add 拆装/零件/阀体 MeshMethod", "add 拆装/零件/阀体 TouchMove",
            "add 拆装/零件/阀体 BoxCollider", "set 拆装/零件/阀体 Transform.position 1,2,3", "add 拆装/零件 MeshManager",
            "set 拆装/零件 MeshManager.itemsParent 拆装/零件");
        Session.Run("set 拆装/零件/阀体 Transform.position 5,5,5", "point 拆装/零件/阀体", "button 0 down", "frame");
        Assert.True(Session.Shown("拆装/零件/阀体_shadow") && Session.Shown("拆装/零件/阀杆_shadow"));
        Assert.Equal(new Vector3(1, 2, 3), Session.Find("拆装/零件/阀体_shadow").transform.position);
        Session.Run("button 0 up", "frame");
        Assert.False(Session.Shown("拆装/零件/阀体_shadow") || Session.Shown("拆装/零件/阀杆_shadow"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TurntableSpinsUntilDraggedHintButtonCallsBackAndExitLoadsTheMainScene()
    {
        Session.Start();
        Session.Run("add 转台 prisatorRotateNormal", "frame 51");
        Assert.InRange(Session.Find("转台").transform.eulerAngles.y, 9.5f, 10.5f);
        Session.Run("button 1 down", "axis \"Mouse X\" -1", "frame 10", "button 1 up", "axis \"Mouse X\" 0");
        var turntable = Get<prisatorRotateNormal>("转台");
        Assert.False(turntable.isRotate);
        Assert.InRange(Session.Find("转台").transform.eulerAngles.y, 15f, 40f);
        Session.Run("frame 145");
        Assert.False(turntable.isRotate);
        Session.Run("frame 10");
        Assert.True(turntable.isRotate);

        int hints = 0;
        Session.Run("add 提示 Image", "add 提示 Com.GalneRel.prisator.Test", "send 提示 OnPointerDown");
        Assert.False(Get<Com.GalneRel.prisator.Test>("提示").isClick);
        OrderName._tishiBtnCallBack = () => hints++;
        Session.Run("send 提示 OnPointerDown");
        Assert.True(Get<Com.GalneRel.prisator.Test>("提示").isClick);
        Assert.Equal(1, hints);
        Session.Run("send 提示 OnPointerUp");
        Assert.False(Get<Com.GalneRel.prisator.Test>("提示").isClick);

        Session.Run("add 安装件 GameObject", "set 安装件 Transform.position 1,2,3", "active 安装件 off", "add 菜单 s3gameCon",
            "set 菜单 s3gameCon.installPreafab 安装件", "call 菜单 s3gameCon.CreatInstall");
        Assert.True(Session.Shown("安装件(Clone)"));
        Assert.Equal(new Vector3(1, 2, 3), Session.Find("安装件(Clone)").transform.position);
        Session.Run("call 菜单 s3gameCon.DestroyInstall");
        Assert.Null(Session.Find("安装件(Clone)"));

        Session.Run("add 菜单 gameController", "call 菜单 gameController.loadSceneMain", "frame");
        Assert.True(Session.Shown("Canvas/LoadingUI(Clone)"));
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void VideoPlayersPlayPauseSkipSeekAndGoFullScreen()
    {
        Session.Start();
        Build("视频", "add 视频/播放器 VideoPlayer", "add 视频/播放器 RawImage", "set 视频/播放器 VideoPlayer.clip 原理",
            "add 视频/按钮 Image", "add 视频/进度 Slider", "add 视频/播放器 PlayVideoOnUGUI", "set 视频/播放器 PlayVideoOnUGUI.pl 视频/按钮",
            "set 视频/播放器 PlayVideoOnUGUI.sp 播放;暂停", "set 视频/播放器 PlayVideoOnUGUI.sli 视频/进度");
        var player = Get<VideoPlayer>("视频/播放器");
        Session.Run("call 视频/播放器 VideoPlayer.Play", "frame 110");
        Assert.Equal(0.2f, Get<Slider>("视频/进度").value, 3);
        Session.Run("call 视频/播放器 PlayVideoOnUGUI.play", "frame 100");
        Assert.False(player.isPlaying);
        Assert.Equal("暂停", Get<Image>("视频/按钮").sprite.name);
        Session.Run("call 视频/播放器 PlayVideoOnUGUI.qianjin", "call 视频/播放器 PlayVideoOnUGUI.qianjin", "call 视频/播放器 PlayVideoOnUGUI.houtui", "frame");
        Assert.Equal(4.2, player.time, 3);
        Assert.Equal(0.4f, Get<Slider>("视频/进度").value, 3);
        Session.Run("call 视频/播放器 PlayVideoOnUGUI.play", "frame 280", "call 视频/播放器 PlayVideoOnUGUI.qianjin");
        Assert.True(player.isPlaying);
        Assert.Equal("播放", Get<Image>("视频/按钮").sprite.name);
        Assert.Equal(9.8, player.time, 2);

        Build("全屏", "add 全屏/播放器 RawImage", "add 全屏/播放器 VideoPlayer", "set 全屏/播放器 VideoPlayer.clip 原理", "add 全屏/按钮 Image", "add 全屏/大按钮 Image",
            "add 全屏/进度 Slider", "add 全屏/大进度 Slider", "active 全屏/进度 off", "add 全屏/播放器 PlayVideoOnUGUIdnati",
            "set 全屏/播放器 PlayVideoOnUGUIdnati.pl 全屏/按钮;全屏/大按钮", "set 全屏/播放器 PlayVideoOnUGUIdnati.sp 播放;暂停",
            "set 全屏/播放器 PlayVideoOnUGUIdnati.sli 全屏/进度;全屏/大进度", "add 全屏 fangda", "set 全屏 fangda.shipintr 全屏/播放器",
            "set 全屏/播放器 RectTransform.anchorMin 0.2,0.2", "set 全屏/播放器 RectTransform.anchorMax 0.6,0.6");
        Session.Run("frame 50", "call 全屏 fangda.quan");
        var rect = (RectTransform)Session.Find("全屏/播放器").transform;
        Assert.Equal(new Vector2(1, 1), rect.anchorMax);
        Assert.Equal(0.1f, Get<Slider>("全屏/大进度").value, 2);
        Session.Run("call 全屏/播放器 PlayVideoOnUGUIdnati.huadongtiao", "slide 全屏/大进度 0.5", "frame 10");
        Assert.Equal(0.5f, Get<Slider>("全屏/大进度").value);
        Session.Run("button 0 down", "button 0 up", "frame");
        Assert.Equal(5.02, Get<VideoPlayer>("全屏/播放器").time, 2);
        Session.Run("call 全屏/播放器 PlayVideoOnUGUIdnati.play", "call 全屏/播放器 PlayVideoOnUGUIdnati.houtui", "frame");
        Assert.Equal(3.02, Get<VideoPlayer>("全屏/播放器").time, 2);
        Assert.Equal("暂停", Get<Image>("全屏/大按钮").sprite.name);
        Session.Run("call 全屏 fangda.yuan");
        Assert.Equal(new Vector2(0.6f, 0.6f), rect.anchorMax);
        Assert.Empty(Engine.Exceptions);
    }
}
