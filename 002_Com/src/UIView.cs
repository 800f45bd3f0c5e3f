/*
 * Drives a Unity uGUI drilling-console panel: Init looks up widgets by path under the "司钻/Canvas
 * (1)" object, wires buttons and toggles, and subscribes handlers to GlobalEvent keys from
 * PropertyConst. Button and toggle listeners either dispatch GlobalEvent messages (often with
 * signed steps such as ±10) or write straight into DataControl.Instance.data. Incoming handlers
 * unpack their object[] arguments by position, write formatted numbers into InputFields and turn
 * dial needles with ShowDial. Many of them act only on every refreshRate-th frame. tempData caches
 * the last speeds, depths, pressures and volumes, which SetPlaneDrillByUI reads to animate a 2D
 * well-bottom view, saving positions back into DataControl so InitDicengData can restore them on
 * the next Init. DisPose unsubscribes the same key and handler pairs.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage.Control;
using DG.Tweening;
using UnityEngine.PlayerLoop;

/// <summary>
/// Singleton panel controller built on TF_Singleton&lt;UIView&gt;; no per-frame loop is shown here,
/// so every display change comes from an event handler or a UI listener registered in Init.
/// </summary>
public class UIView : TF_Singleton<UIView>
{
    /// <summary>
    /// Root canvas transform, assigned in InitData; every relative Find path in InitData and
    /// InitEvcent is resolved against it.
    /// </summary>
    public Transform transform;
    /// <summary>
    /// Cache shared between the event handlers and SetPlaneDrillByUI. Most handlers write it only
    /// on throttled frames, but drillBitDepth is written on every call, so the animation always
    /// sees the newest bit depth.
    /// </summary>
    public OperateData tempData = new OperateData();
    /// <summary>
    /// 刷新频率
    /// </summary>
    int refreshRate = 10;
    /// <summary>
    /// 大钩高度
    /// </summary>
    public InputField youcheHeight;
    /// <summary>
    /// 大钩高度插值UI
    /// </summary>
    public RectTransform youcheHeightByUIImage;
    /// <summary>
    /// 大钩速度
    /// </summary>
    public InputField youcheSpeed;
    /// <summary>
    /// 顶驱转向
    /// </summary>
    public Text topDrivePositiveRotDirection;
    /// <summary>
    /// 井深
    /// </summary>
    public InputField wellDepthInput;

    /// <summary>
    /// 进入量
    /// </summary>
    public InputField entryInput;
    /// <summary>
    /// 出口量
    /// </summary>
    public InputField exitInput;
    /// <summary>
    /// 顶驱转速
    /// </summary>
    public InputField topDriveSpeed;
    /// <summary>
    ///  扭矩
    /// </summary>
    public InputField topDriveTwist;
    /// <summary>
    /// 钻压
    /// </summary>
    public InputField bitPressure;
    /// <summary>
    /// 挂载荷重量不指针跟随旋转
    /// </summary>
    private Image hookWegithSliderimage;
    /// <summary>
    /// 钻头深度
    /// </summary>
    private InputField DrillBitDepth;
    /// <summary>
    /// 挂载荷重量
    /// </summary>
    public InputField hangingLad;
    /// <summary>
    /// 钻杆长度
    /// </summary>
    public InputField drillRod;
    /// <summary>
    /// 钻铤长度
    /// </summary>
    public InputField drillCollar;
    /// <summary>
    /// 井口密度
    /// </summary>
    private InputField desityInput_equip;
    /// <summary>
    /// 泵压仪表
    /// </summary>
    public Transform bengyaPivotHand;
    /// <summary>
    /// 泵压仪表当前泵压数值
    /// </summary>
    public InputField curbengya;
    /// <summary>
    /// 悬重仪表
    /// </summary>
    public Transform PivotHand_hangingWeight;
    /// <summary>
    /// 钻压仪表
    /// </summary>
    public Transform PivotHand_bitWeight;
    /// <summary>
    /// 泵压进度条
    /// </summary>
    public Slider _bengyaSlider;
    /// <summary>
    /// 流量报警
    /// </summary>
    private Transform liuliangBaoJing;
    /// <summary>
    /// 压力报警
    /// </summary>
    private Transform yaliBaoJing;
    /// <summary>
    /// 负载报警
    /// </summary>
    private Transform zaiheBaoJing;
    /// <summary>
    /// 液柱差量仪表
    /// </summary>
    private Transform yiliuliangdial;

    /// <summary>
    /// Receives the value from the GetMechanicalSpeed event, shown with two decimals.
    /// </summary>
    private InputField jixiezhuansuInputField;
    /// <summary>
    /// IBOP状态
    /// </summary>
    public Transform IBOP { get; private set; }
    /// <summary>
    /// 大钳状态
    /// </summary>
    private Transform ring;
    /// <summary>
    /// 气动吊卡状态
    /// </summary>
    private Transform LiftSub;
    /// <summary>
    /// 卡瓦状态
    /// </summary>
    private Transform slips;
    /// <summary>
    /// 泵速输入
    /// </summary>
    private InputField bengSpeedInput;
    /// <summary>
    /// 当前工况
    /// </summary>
    private InputField hagongkunagInputField;
    /// <summary>
    /// ringUpBtn, ringDownBtn and ringMiddleBtn dispatch LiftingRing with 1, 2 and 0, which
    /// GetRingStateToUI maps to the "front", "back" and "middle" children of ring.
    /// </summary>
    private Button ringUpBtn;
    private Button ringDownBtn;
    private Button ringMiddleBtn;
    /// <summary>
    /// Single toggle button whose own label text ("紧扣" or "松扣") decides which grip command it sends
    /// next; GetSlipsStateToUI also rewrites that label.
    /// </summary>
    private Button qingqukou;
    /// <summary>
    /// 钻井液比重
    /// </summary>
    private InputField desityInput;
    /// <summary>
    /// 钻井液总量
    /// </summary>
    private InputField allPumpStrokeInput;
    /// <summary>
    /// 泥浆池池内钻井液量
    /// </summary>
    private InputField mudPitVolumInput;

    /// <summary>
    /// rukouInput and chukouInput mirror the same entry and exit volumes that GetVolume writes to
    /// entryInput and exitInput.
    /// </summary>
    private InputField rukouInput;
    private InputField chukouInput;
    /// <summary>
    /// Shows the third value of the GetPumpDesitySoAndParam event.
    /// </summary>
    private InputField zuantouHeightInputField;
    /// <summary>
    /// 泵冲次
    /// </summary>
    public InputField PumpStrokeInput { get; private set; }
    /// <summary>
    /// 立压仪表
    /// </summary>
    private Transform liyadial;
    /// <summary>
    /// 立压当前值
    /// </summary>
    private InputField liyaInput;
    /// <summary>
    /// 底层压力仪表
    /// </summary>
    private Transform dicengyalidial;
    /// <summary>
    /// 底层压力当前值
    /// </summary>
    private InputField dicengyaliInput;
    /// <summary>
    /// 泵速仪表
    /// </summary>
    private Transform bengsudial;

    /// <summary>
    /// Its children 0, 1 and 2 are the toggles for pump 1, pump 2 and the booster pump; both
    /// InitData and InitEvcent rely on this child order.
    /// </summary>
    private Transform bengselectParent;
    /// <summary>
    /// 泥浆泵1 
    /// </summary>
    private Toggle bengState1;
    /// <summary>
    /// 泥浆泵2
    /// </summary>
    private Toggle bengState2;
    /// <summary>
    /// 增压泵
    /// </summary>
    private Toggle bengState3;
    /// <summary>
    /// Container of the "beng1" and "beng2" toggles that ReturnbengCheckType reads to pick which
    /// pump feeds PumpStrokeInput and the bengsudial needle.
    /// </summary>
    private Transform bengCheckParent;
    private Toggle bengCheck1;
    private Toggle bengCheck2;
    /// <summary>
    /// 泵体积增加按钮
    /// </summary>
    private Button addbeng1volumBtn;
    /// <summary>
    /// Pump 2 counterpart of addbeng1volumBtn, sending +10 for pump index 2.
    /// </summary>
    private Button addbeng2volumBtn;
    /// <summary>
    /// 泵体积减少按钮
    /// </summary>
    private Button reducebeng1volumBtn;
    /// <summary>
    /// Pump 2 counterpart of reducebeng1volumBtn, sending -10 for pump index 2.
    /// </summary>
    private Button reducebeng2volumBtn;

    /// <summary>
    /// Parent under which the jieliu fields below are found by child name.
    /// </summary>
    private Transform jieliuParent;
    private InputField jieliukaiDuInput;
    /// <summary>
    /// 节流法测试 当前值
    /// </summary>
    private InputField jieliudial;
    /// <summary>
    /// 节流阀开度仪表显示
    /// </summary>
    private InputField jieliukaiduDial;
    /// <summary>
    /// 节流法节流阀1 开度与节流阀2 开度
    /// </summary>
    private InputField jieliufa1kaiduToggle, jieliufa2kaiduToggle;
    /// <summary>
    /// 节流阀开度增加按钮 
    /// </summary>
    private InputField jieliufakaiduUpBtn;
    /// <summary>
    /// 节流阀开度减10
    /// </summary>
    private InputField jieliufakaiduDownBtn;
    /// <summary>
    /// Looked up in InitData; the property is readable from outside, but it can only be set inside
    /// this class.
    /// </summary>
    public Text ShowUseJieliufaNameLabel { get; private set; }
    /// <summary>
    /// 转机输出转速
    /// </summary>
    private Button rotateSpeedAddBtn;
    /// <summary>
    /// 转机减速
    /// </summary>
    private Button rotateSpeedReduceBtn;

    /// <summary>
    /// Its text is passed unchanged as the second argument of every SetDirll dispatch.
    /// </summary>
    public InputField zuanjuInput;
    /// <summary>
    /// Parsed with int.Parse for the SetDirll count; empty or non-numeric text throws
    /// FormatException inside the click listener.
    /// </summary>
    public InputField zuanjuNumInput;
    /// <summary>
    /// length1 through length4 are filled only by GetDrillLengthWithUI and are found at the end of
    /// InitEvcent, not in InitData.
    /// </summary>
    private InputField length1;
    private InputField length2;
    private InputField length3;
    private InputField length4;
    /// <summary>
    /// Besides its own click, this button's parent is the lookup root for the other named tool
    /// buttons wired in InitEvcent.
    /// </summary>
    public Button 钻进接立根;
    public Button reduceZuanju;
    #region 底层二维三围变化
    /// <summary>
    /// 底层
    /// </summary>
    Transform diceng;
    /// <summary>
    /// 钻头
    /// </summary>
    Transform zuanotu;
    /// <summary>
    /// 套管
    /// </summary>
    Transform guandao;
    /// <summary>
    /// 底层滚动速度
    /// </summary>
    float lengthdt = -540f;

    /// <summary>
    /// 钻头坐标
    /// </summary>
    Vector3 vec = Vector3.zero;
    /// <summary>
    /// 底层Transform
    /// </summary>
    Vector3 dicengVec = Vector3.zero;
    /// <summary>
    /// 钻头二维
    /// </summary>
    Transform zuantou_3D;
    /// <summary>
    /// 碎屑
    /// </summary>
    GameObject suishi;
    /// <summary>
    /// 水流
    /// </summary>
    GameObject water;
    /// <summary>
    /// 水流父节点
    /// </summary>
    GameObject waterParent; 
    #endregion


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        InitData();
        InitEvcent();
        // The fill image is a sibling of the hanging-weight needle, found through the needle's
        // parent by name.
        hookWegithSliderimage = PivotHand_hangingWeight.transform.parent.Find("PivotHand_hangingWeightslider").GetComponent<Image>();
    }
    /// <summary>
    /// 监听数值
    /// </summary>
    private void InitEvcent()
    {
        // Each handler is tied to a PropertyConst key. DisPose removes these same pairs, so a key
        // added here without its matching removal would stay subscribed after disposal.
        GlobalEvent.AddEvent(PropertyConst.GetVolume, GetVolume);
        GlobalEvent.AddEvent(PropertyConst.GetRunnerWagonHeight, GetRunnerWagonHeightWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetRunnerWagonSpeed, GetRunnerWagonSpeedWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetTopDriveRotSpeed, TopDriveRotSpeedWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetHookWeight, GetHookWeightWithUI);
        GlobalEvent.AddEvent(PropertyConst.ChangeWellDepth, ChangeWellDepth);
        GlobalEvent.AddEvent(PropertyConst.GetDrillLength, GetDrillLengthWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetBitPressure, GetBitPressureWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetDrillBitDepth, GetDrillBitDepthWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetMechanicalSpeed, GetMechanicalSpeedWithUI);
        GlobalEvent.AddEvent(PropertyConst.GetTopDriveTorque, GetTopDriveTorqueWithUI);
        // LiftingRing is both dispatched by the ring buttons below and handled here, so a click
        // reaches the display through the event bus rather than by a direct call.
        GlobalEvent.AddEvent(PropertyConst.LiftingRing, GetRingStateToUI);
        GlobalEvent.AddEvent(PropertyConst.GetIBOPStateToUI, GetIBOPStateToUI);
        GlobalEvent.AddEvent(PropertyConst.GetLiftSubStateToUI, GetLiftSubStateToUI);
        GlobalEvent.AddEvent(PropertyConst.GetSlipsStateToUI, GetSlipsStateToUI);
        GlobalEvent.AddEvent(PropertyConst.GetCurrentWorkingCondition, GetCurrentWorkingCondition);
        GlobalEvent.AddEvent(PropertyConst.GetPumpingStrokeToUI, GetPumpingStrokeToUI);
        GlobalEvent.AddEvent(PropertyConst.SetPlaneDrillByUI, SetPlaneDrillByUI);
        GlobalEvent.AddEvent(PropertyConst.GetPumpingPressure, GetPumpingPressure);
        GlobalEvent.AddEvent(PropertyConst.GetInfomationPressure, GetInfomationPressure);
        GlobalEvent.AddEvent(PropertyConst.GetPumpState, GetPumpSwitchState);
        GlobalEvent.AddEvent(PropertyConst.GetPumpDesitySoAndParam, GetPumpDesitySoAndParam);
        GlobalEvent.AddEvent(PropertyConst.GetAlarmInfo, ListeningAlarmInfo);
        GlobalEvent.AddEvent(PropertyConst.GetYiLiuState, GetYiLiuState);
        // PumpStrokeChange's default step is +10; the reduce buttons pass -10 explicitly. The
        // first argument picks pump 1 or 2.
        addbeng1volumBtn.onClick.AddListener(() =>
        {
            PumpStrokeChange(1);
        });
        reducebeng1volumBtn.onClick.AddListener(() =>
        {
            PumpStrokeChange(1, -10f);
        });
        addbeng2volumBtn.onClick.AddListener(() =>
        {
            PumpStrokeChange(2);
        });
        reducebeng2volumBtn.onClick.AddListener(() =>
        {
            PumpStrokeChange(2, -10f);
        });
        rotateSpeedAddBtn.onClick.AddListener(() =>
        {
            // Sends a relative step of +10 with the source tag "UI"; the reduce button below sends
            // -10 on the same key.
            GlobalEvent.DispatchEvent(PropertyConst.SetTopDriveRotSpeed, 10f, "UI");
        });
        rotateSpeedReduceBtn.onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetTopDriveRotSpeed, -10f, "UI");
        });
        ringUpBtn.onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.LiftingRing, 1);
        });
        ringDownBtn.onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.LiftingRing, 2);
        });
        ringMiddleBtn.onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.LiftingRing, 0);
        });
        qingqukou.onClick.AddListener(() =>
        {
            // The current label selects the command. With "紧扣" it sends 1 on GetSlipsStateToUI and
            // StartTopDeviceGrip and flips the label to "松扣"; with "松扣" it sends -1 and flips
            // back. Any other label does nothing.
            if (qingqukou.transform.GetChild(0).GetComponent<Text>().text == "紧扣")
            {
                GlobalEvent.DispatchEvent(PropertyConst.GetSlipsStateToUI, 1);
                // GetSlipsStateToUI writes "紧扣" for an argument of 1. If it runs during the
                // dispatch above, this assignment, coming afterwards, leaves "松扣" as the final
                // label.
                qingqukou.transform.GetChild(0).GetComponent<Text>().text = "松扣";
                GlobalEvent.DispatchEvent(PropertyConst.StartTopDeviceGrip, 1);
            }
            else if (qingqukou.transform.GetChild(0).GetComponent<Text>().text == "松扣")
            {
                GlobalEvent.DispatchEvent(PropertyConst.GetSlipsStateToUI, -1);
                qingqukou.transform.GetChild(0).GetComponent<Text>().text = "紧扣";
                GlobalEvent.DispatchEvent(PropertyConst.StartTopDeviceGrip, -1);
            }
        });
        // Unity's Toggle.isOn setter fires onValueChanged, so this runs both for user clicks and
        // when GetPumpSwitchState sets the toggles. Turning a pump off also zeroes its stored
        // speed.
        bengselectParent.GetChild(0).GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            DataControl.Instance.data.pumpState_1 = isOn;
            if (!isOn)
            {
                DataControl.Instance.data.pumpSpeed_1 = 0;
            }
        });
        bengselectParent.GetChild(1).GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            DataControl.Instance.data.pumpState_2 = isOn;
            if (!isOn)
            {
                DataControl.Instance.data.pumpSpeed_2 = 0;
            }
        });
        // The booster pump only records its on or off state; unlike pumps 1 and 2, no speed is
        // reset when it is switched off.
        bengselectParent.GetChild(2).GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            DataControl.Instance.data.boosterPumpState = isOn;

        });
        // Sends SetDirll with the parsed count from zuanjuNumInput, the tool text and a trailing
        // flag of 1.
        钻进接立根.onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll,int.Parse(zuanjuNumInput.text), zuanjuInput.text,1);
        });
        // Sibling buttons are found by exact child name under the same parent. If a name is
        // missing, Find returns null and the GetComponent call throws.
        钻进接立根.transform.parent.Find("从鼠洞接立根").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The named buttons send fixed counts (1, -1 or 0) with flag 0 or 1. Only the
            // hydraulic-tong pair below reuses zuanjuNumInput.
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll,1, zuanjuInput.text,0);
        });
        钻进接立根.transform.parent.Find("单根放入井口").GetComponent<Button>().onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, 1, zuanjuInput.text, 1);
        });
        钻进接立根.transform.parent.Find("立根放入指梁").GetComponent<Button>().onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, -1, zuanjuInput.text, 0);
        });
        钻进接立根.transform.parent.Find("起钻立根").GetComponent<Button>().onClick.AddListener(() =>
        {
            
        });
        钻进接立根.transform.parent.Find("下钻立根").GetComponent<Button>().onClick.AddListener(() =>
        {
           
        });
        钻进接立根.transform.parent.Find("顶驱松扣").GetComponent<Button>().onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, 0, zuanjuInput.text, 0);
        });
        钻进接立根.transform.parent.Find("顶驱紧扣").GetComponent<Button>().onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, 0, zuanjuInput.text, 1);
        });
        钻进接立根.transform.parent.Find("液压大钳紧扣").GetComponent<Button>().onClick.AddListener(() =>
        {
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, int.Parse(zuanjuNumInput.text), zuanjuInput.text, 1);
        });
        钻进接立根.transform.parent.Find("液压大钳松扣").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same parsed count as the tighten button but negated, with the same flag 1.
            GlobalEvent.DispatchEvent(PropertyConst.SetDirll, -int.Parse(zuanjuNumInput.text), zuanjuInput.text, 1);
        });
        钻进接立根.transform.parent.Find("扣卡瓦").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Sets the DataControl flag directly instead of dispatching an event; "松卡瓦" clears it.
            DataControl.Instance.IBuckleSlip = true;
        });
        钻进接立根.transform.parent.Find("松卡瓦").GetComponent<Button>().onClick.AddListener(() =>
        {
            DataControl.Instance.IBuckleSlip = false;
        });

        // Found at the end of InitEvcent. GetDrillLengthWithUI writes into these four fields.
        length1 = transform.Find("allParam/TestUI/井下滞留钻具总长度").GetComponent<InputField>();
        length2 = transform.Find("allParam/TestUI/大钩吊挂钻具总长度").GetComponent<InputField>();
        length3 = transform.Find("allParam/TestUI/钻具底部坐标（可转化钻头深度）").GetComponent<InputField>();
        length4 = transform.Find("allParam/TestUI/大钩悬挂钻具底部坐标").GetComponent<InputField>();
    }

    /// <summary>
    /// Expects a boxed bool in args[0]; it shows or hides only the zaiheBaoJing indicator.
    /// </summary>
    private void ListeningAlarmInfo(params object[] args)
    {
        bool isOn = (bool)args[0];
        zaiheBaoJing.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// Maps the two check toggles to a pump index: neither on gives 0, only beng1 gives 1, only
    /// beng2 gives 2. Both on matches no branch and also returns 0, so GetPumpingStrokeToUI then
    /// leaves the per-pump display unchanged.
    /// </summary>
    private int ReturnbengCheckType()
    {
        int val = 0;
        if (!(bengCheck1.isOn || bengCheck2.isOn))
        {
            val = 0;
        }
        else if (!bengCheck2.isOn && bengCheck1.isOn)
        {
            val = 1;
        }
        else if (bengCheck2.isOn && !bengCheck1.isOn)
        {
            val = 2;
        }
        return val;
    }
    /// <summary>
    /// 获取钻头、钻具长度
    /// </summary>
    private void GetDrillLengthWithUI(params object[] args)
    {
        // All four arguments must be boxed floats; unboxing a boxed double or int as float throws
        // InvalidCastException.
        float car1 = (float)args[0];
        float car2 = (float)args[1];
        float car3 = (float)args[2];
        float car4 = (float)args[3];
        // "{0:f2}" keeps two decimals, so 3.14159 shows as "3.14".
        length1.text = string.Format("{0:f2}", car1);
        length2.text = string.Format("{0:f2}", car2);
        length3.text = string.Format("{0:f2}", car3);
        length4.text = string.Format("{0:f2}", car4);
    }
    /// <summary>
    /// 顶驱转速
    /// </summary>
    /// <param name="args"></param>
    private void TopDriveRotSpeedWithUI(object[] args)
    {
        // Off-frame calls are ignored completely, so tempData.topDriveRotSpeed, used for the bit
        // spin and debris checks, also changes only on throttled frames.
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            int direction = (int)args[1];
            tempData.topDriveRotSpeed = carr;
            topDriveSpeed.text = carr.ToString("0.00");
            // Any direction of 0 or below shows "反转".
            topDrivePositiveRotDirection.text = direction > 0 ? "正转" : "反转";
        }
    }
    /// <summary>
    /// 大钩速度
    /// </summary>
    /// <param name="args"></param>
    private void GetRunnerWagonSpeedWithUI(object[] args)
    {
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            // tempData keeps the signed speed because SetPlaneDrillByUI uses its sign to choose
            // the layer scroll direction; only the text shows the magnitude.
            tempData.runnerWagonSpeed = carr;
            carr = carr > 0 ? carr : -carr;
            youcheSpeed.text = carr.ToString("0.0000");
        }
    }
    /// <summary>
    /// 大钩高度
    /// </summary>
    /// <param name="args"></param>
    private void GetRunnerWagonHeightWithUI(params object[] args)
    {
        float carr = (float)args[0];
        // Negative heights clamp to 0. The text shows carr / DataAnd3DRate, and the vernier's
        // local Y is that scaled value × 69 / 10, so a scaled height of 10 places it at 69.
        carr = carr > 0 ? carr : 0;
        youcheHeight.text = (carr / DataControl.DataAnd3DRate).ToString("0.00");
        // X and Z come from the vernier's current local position, so only its height moves.
        youcheHeightByUIImage.localPosition = new Vector3(youcheHeightByUIImage.transform.localPosition.x, carr / DataControl.DataAnd3DRate * 69f / 10, youcheHeightByUIImage.transform.localPosition.z);
    }
    /// <summary>
    /// 井深改变
    /// </summary>
    /// <param name="args"></param>
    private void ChangeWellDepth(params object[] args)
    {
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            // The absolute depth is cached for GuanTaoMoveToUp's gap test and shown with three
            // decimals.
            carr = carr > 0 ? carr : -carr;
            tempData.wellDepth = carr;
            wellDepthInput.text = carr.ToString("0.000");
        }
    }
    /// <summary>
    /// 获取挂载荷重量
    /// </summary>
    /// <param name="args"></param>
    private void GetHookWeightWithUI(params object[] args)
    {
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            hangingLad.text = string.Format("{0:f2}", carr);
            // Needle angle = -carr / 3000 × 270, so 1500 gives -135°. The fill is carr / 4000
            // capped at 0.75: 2000 gives 0.5, and 3000 reaches the cap at the same load where the
            // needle reaches -270°.
            ShowDial(PivotHand_hangingWeight, (-carr) / 3000 * 270);
            float fingleAmount = carr / 4000;
            fingleAmount = fingleAmount > 0.75f ? 0.75f : fingleAmount;
            hookWegithSliderimage.fillAmount = fingleAmount;
        }

    }
    /// <summary>
    /// 获取钻头压力
    /// </summary>
    /// <param name="args"></param>
    private void GetBitPressureWithUI(params object[] args)
    {
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            // The magnitude is shown and cached, but the needle moves only below 300; at 300 or
            // above it stays wherever it last pointed. For example, 150 gives -135°.
            carr = carr > 0 ? carr : -carr;
            bitPressure.text = string.Format("{0:f2}", carr);
            tempData.bitPressure = carr;
            if (carr < 300f)
            {
                ShowDial(PivotHand_bitWeight, (-carr) / 300 * 270);
            }
        }

    }
    /// <summary>
    /// 获取钻头深度
    /// </summary>
    /// <param name="args"></param>
    private void GetDrillBitDepthWithUI(params object[] args)
    {
        // Clamped to 0 and written to tempData on every call, while only the text waits for the
        // throttled frame.
        float carr = (float)args[0];
        carr = carr > 0 ? carr : 0;
        if (Time.frameCount % refreshRate == 0)
        {
            DrillBitDepth.text = carr.ToString("0.000");
        }
        tempData.drillBitDepth = carr;
    }
    /// <summary>
    /// 机械转速
    /// </summary>
    /// <param name="args"></param>
    private void GetMechanicalSpeedWithUI(params object[] args)
    {

        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            jixiezhuansuInputField.text = carr.ToString("0.00");
        }
    }
    /// <summary>
    /// 顶驱扭矩
    /// </summary>
    /// <param name="args"></param>
    private void GetTopDriveTorqueWithUI(params object[] args)
    {
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)args[0];
            topDriveTwist.text = carr.ToString("0.00");
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // GameObject.Find searches by hierarchy path and finds only active objects, so the canvas
        // must be active when Init runs.
        transform = GameObject.Find("司钻/Canvas (1)").transform;
        wellDepthInput = transform.Find("allParam/backGround/jingshenInputField").GetComponent<InputField>();
        entryInput = transform.Find("allParam/backGround/rukouInput").GetComponent<InputField>();
        exitInput = transform.Find("allParam/backGround/chukouInput").GetComponent<InputField>();
        topDriveSpeed = transform.Find("allParam/backGround/topDriveSpeedInput").GetComponent<InputField>();
        topDriveTwist = transform.Find("allParam/backGround/topDriveTwitInput").GetComponent<InputField>();
        bitPressure = transform.Find("allParam/backGround/bitPressureInputField").GetComponent<InputField>();
        hangingLad = transform.Find("allParam/backGround/hangingLadInputField").GetComponent<InputField>();
        // Both needles sit under the same dial, which is also the parent of the fill image looked
        // up in Init.
        PivotHand_hangingWeight = transform.Find("allParam/backGround/hangingLoadAndBitWeightDial/PivotHand_hangingWeight");
        PivotHand_bitWeight = transform.Find("allParam/backGround/hangingLoadAndBitWeightDial/PivotHand_bitWeight");
        youcheHeight = transform.Find("allParam/backGround/youcheHeightInputField").GetComponent<InputField>();
        youcheHeightByUIImage = transform.Find("allParam/backGround/youcheHeightUI/vernierImage").GetComponent<RectTransform>();
        youcheSpeed = transform.Find("allParam/backGround/youcheSpeedInputField").GetComponent<InputField>();
        bengyaPivotHand = transform.Find("allParam/backGround/bengyadial/PivotHand");
        curbengya = transform.Find("allParam/backGround/bengyaInputField").GetComponent<InputField>();
        LiftSub = transform.Find("allParam/backGround/liftSub");
        jixiezhuansuInputField = transform.Find("allParam/backGround/jixiezhuansuInputField").GetComponent<InputField>();
        hagongkunagInputField = transform.Find("allParam/backGround/hagongkunagInputField").GetComponent<InputField>();
        bengSpeedInput = transform.Find("allParam/backGround/bengSpeedInput").GetComponent<InputField>();
        DrillBitDepth = transform.Find("allParam/backGround/zuantouHeightInputField").GetComponent<InputField>();
        desityInput_equip = transform.Find("allParam/backGround/desityInput").GetComponent<InputField>();
        liuliangBaoJing = transform.Find("allParam/backGround/liuliangBaoJing/baojingShow");
        yaliBaoJing = transform.Find("allParam/backGround/yaliBaoJing/baojingShow");
        zaiheBaoJing = transform.Find("allParam/backGround/zaiheBaoJing/baojingShow");
        yiliuliangdial = transform.Find("allParam/backGround/yiliuliangdial/PivotHand");
        ring = transform.Find("allParam/backGround/ring");
        IBOP = transform.Find("allParam/backGround/IBOP");
        LiftSub = transform.Find("allParam/backGround/liftSub");
        slips = transform.Find("allParam/backGround/slips");
        ringUpBtn = transform.Find("allParam/backGround/ringUpBtn").GetComponent<Button>();
        ringDownBtn = transform.Find("allParam/backGround/ringDownBtn").GetComponent<Button>();
        ringMiddleBtn = transform.Find("allParam/backGround/ringMiddleBtn").GetComponent<Button>();
        qingqukou = transform.Find("allParam/backGround/qingqukou").GetComponent<Button>();
        desityInput = transform.Find("allParam/zuanjingxuanhuanBackGround/desityInput").GetComponent<InputField>();
        // The density buttons read the current value from DataControl, step it by ±0.1 and write
        // it back. No bounds are applied here.
        Button addbtn = desityInput.transform.Find("addDensity").GetComponent<Button>();
        addbtn.onClick.AddListener(() =>
        {
            double val = DataControl.Instance.GetPumpDensity();
            val += 0.1f;
            DataControl.Instance.SetPumpDensity(val);
        });
        Button reducebtn = desityInput.transform.Find("reduceDensity").GetComponent<Button>();
        reducebtn.onClick.AddListener(() =>
        {
            double val = DataControl.Instance.GetPumpDensity();
            val -= 0.1f;
            DataControl.Instance.SetPumpDensity(val);
        });
        allPumpStrokeInput = transform.Find("allParam/zuanjingxuanhuanBackGround/allPumpStrokeInput").GetComponent<InputField>();
        mudPitVolumInput = transform.Find("allParam/zuanjingxuanhuanBackGround/mudPitVolumInput").GetComponent<InputField>();
        rukouInput = transform.Find("allParam/zuanjingxuanhuanBackGround/rukouInput").GetComponent<InputField>();
        chukouInput = transform.Find("allParam/zuanjingxuanhuanBackGround/chukouInput").GetComponent<InputField>();
        zuantouHeightInputField = transform.Find("allParam/zuanjingxuanhuanBackGround/zuantouHeightInputField").GetComponent<InputField>();
        PumpStrokeInput = transform.Find("allParam/zuanjingxuanhuanBackGround/PumpStrokeInput").GetComponent<InputField>();
        liyadial = transform.Find("allParam/zuanjingxuanhuanBackGround/liyadial/PivotHand");
        liyaInput = transform.Find("allParam/zuanjingxuanhuanBackGround/liyadial/liyaInput").GetComponent<InputField>();
        dicengyalidial = transform.Find("allParam/zuanjingxuanhuanBackGround/dicengyalidial/PivotHand");
        dicengyaliInput = transform.Find("allParam/zuanjingxuanhuanBackGround/dicengyalidial/dicengyaliInput").GetComponent<InputField>();
        bengsudial = transform.Find("allParam/zuanjingxuanhuanBackGround/bengsudial/PivotHand");
        bengselectParent = transform.Find("allParam/zuanjingxuanhuanBackGround/bengselectParent");
        // These are the same child toggles that InitEvcent attaches listeners to, so setting
        // bengState1..3 runs those listeners.
        bengState1 = bengselectParent.GetChild(0).GetComponent<Toggle>();
        bengState2 = bengselectParent.GetChild(1).GetComponent<Toggle>();
        bengState3 = bengselectParent.GetChild(2).GetComponent<Toggle>();
        bengCheckParent = transform.Find("allParam/zuanjingxuanhuanBackGround/bengCheckParent");
        // Found by name, not by index, unlike the pump-state toggles.
        bengCheck1 = bengCheckParent.Find("beng1").GetComponent<Toggle>();
        bengCheck2 = bengCheckParent.Find("beng2").GetComponent<Toggle>();
        addbeng1volumBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/addbeng1volumBtn").GetComponent<Button>();
        addbeng2volumBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/addbeng2volumBtn").GetComponent<Button>();
        reducebeng1volumBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/reducebeng1volumBtn").GetComponent<Button>();
        reducebeng2volumBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/reducebeng2volumBtn").GetComponent<Button>();
        jieliuParent = transform.Find("allParam/zuanjingxuanhuanBackGround/jieliuParent");
        jieliukaiDuInput = jieliuParent.Find("jieliukaiDuInput").GetComponent<InputField>();
        jieliudial = jieliuParent.Find("jieliudial").GetComponent<InputField>();
        jieliukaiduDial = jieliuParent.Find("jieliukaiduDial").GetComponent<InputField>();
        // These jieliu entries are fetched as InputField components, even where the names suggest
        // toggles or buttons.
        jieliufa1kaiduToggle = jieliuParent.Find("jieliufakaiduCheckparent/jieliufa1kaiduToggle").GetComponent<InputField>();
        jieliufa2kaiduToggle = jieliuParent.Find("jieliufakaiduCheckparent/jieliufa2kaiduToggle").GetComponent<InputField>();
        jieliufakaiduUpBtn = jieliuParent.Find("jieliufakaiduUpBtn").GetComponent<InputField>();
        jieliufakaiduDownBtn = jieliuParent.Find("jieliufakaiduDownBtn").GetComponent<InputField>();
        ShowUseJieliufaNameLabel = transform.Find("allParam/zuanjingxuanhuanBackGround/ShowUseJieliufaNameLabel").GetComponent<Text>();
        rotateSpeedAddBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/rotateSpeedAddBtn").GetComponent<Button>();
        rotateSpeedReduceBtn = transform.Find("allParam/zuanjingxuanhuanBackGround/rotateSpeedReduceBtn").GetComponent<Button>();
        // Objects of the 2D well-bottom view: diceng holds the stacked layer images, zuantou is
        // the bit and taoguanPoint is the casing, all under a Mask.
        diceng = transform.Find("allParam/wellBottomUI/bg/Mask/diceng");
        zuanotu = transform.Find("allParam/wellBottomUI/bg/Mask/zuantou");
        guandao = transform.Find("allParam/wellBottomUI/bg/Mask/taoguanPoint");
        suishi = transform.Find("allParam/wellBottomUI/钻头/suishi").gameObject;
        water = transform.Find("allParam/wellBottomUI/bg/Mask/taoguanPoint/waterImg").gameObject;
        waterParent = transform.Find("allParam/wellBottomUI/钻头/waterParent").gameObject;
        zuantou_3D = transform.Find("allParam/wellBottomUI/钻头");
        // Local positions are captured before InitDicengData moves these objects in world space;
        // later moves reuse only the captured X and Z.
        vec = zuanotu.GetComponent<RectTransform>().localPosition;
        dicengVec = diceng.GetComponent<RectTransform>().localPosition;
        InitDicengData();
        topDrivePositiveRotDirection = transform.Find("allParam/topDriveRot/Text").GetComponent<Text>();
        _bengyaSlider = transform.Find("allParam/bengyaSlider").GetComponent<Slider>();
        zuanjuInput = transform.Find("allParam/TestUI/zuanjuInputField").GetComponent<InputField>();
        zuanjuNumInput = transform.Find("allParam/TestUI/zuanjuNumInputField").GetComponent<InputField>();
        钻进接立根 = transform.Find("allParam/TestUI/zuanjuInputField/钻进接立根").GetComponent<Button>();
        reduceZuanju = transform.Find("allParam/TestUI/zuanjuInputField/reduceBtn").GetComponent<Button>();
    }

    private void InitDicengData()
    {
        // Restores world-space Y values saved in DataControl data by ZuanTouMove, DiCengMove,
        // GuantaoMoveToDown and CalculateCurrentDiCengHeight, so the well view resumes where it
        // stopped.
        zuanotu.GetComponent<RectTransform>().position = new Vector3(zuanotu.GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.vec_y, zuanotu.GetComponent<RectTransform>().position.z);
        diceng.GetComponent<RectTransform>().position = new Vector3(diceng.GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.dicengVec_y, diceng.GetComponent<RectTransform>().position.z);
        guandao.GetComponent<RectTransform>().position = new Vector3(guandao.GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.guandao_y, guandao.GetComponent<RectTransform>().position.z);
        // The five layer children are restacked around the saved Y of child 1 at offsets +1055, 0,
        // -1055, -2135 and -3203. diceng must have at least five children.
        diceng.GetChild(0).GetComponent<RectTransform>().position = new Vector3(diceng.GetChild(0).GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.diceng_child_y + 1055, diceng.GetChild(0).GetComponent<RectTransform>().position.z);
        diceng.GetChild(1).GetComponent<RectTransform>().position = new Vector3(diceng.GetChild(1).GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.diceng_child_y, diceng.GetChild(1).GetComponent<RectTransform>().position.z);
        diceng.GetChild(2).GetComponent<RectTransform>().position = new Vector3(diceng.GetChild(2).GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.diceng_child_y - 1055, diceng.GetChild(2).GetComponent<RectTransform>().position.z);
        diceng.GetChild(3).GetComponent<RectTransform>().position = new Vector3(diceng.GetChild(3).GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.diceng_child_y - 2135, diceng.GetChild(3).GetComponent<RectTransform>().position.z);
        diceng.GetChild(4).GetComponent<RectTransform>().position = new Vector3(diceng.GetChild(4).GetComponent<RectTransform>().position.x, (float)DataControl.Instance.data.diceng_child_y - 3203, diceng.GetChild(4).GetComponent<RectTransform>().position.z);
        // Restoring the accumulator keeps the next layer rotation at the same scroll distance as
        // before.
        lengthdt = (float)DataControl.Instance.data.lengthdt;
    }



    /// <summary>
    /// 释放
    /// </summary>
    public void DisPose()
    {
        // Removes only GlobalEvent subscriptions; the button and toggle listeners added in
        // InitEvcent remain attached.
        GlobalEvent.RemoveEvent(PropertyConst.GetVolume, GetVolume);
        GlobalEvent.RemoveEvent(PropertyConst.GetRunnerWagonHeight, GetRunnerWagonHeightWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetAlarmInfo, ListeningAlarmInfo);
        GlobalEvent.RemoveEvent(PropertyConst.GetTopDriveRotSpeed, TopDriveRotSpeedWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetRunnerWagonSpeed, GetRunnerWagonSpeedWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetHookWeight, GetHookWeightWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.ChangeWellDepth, ChangeWellDepth);
        GlobalEvent.RemoveEvent(PropertyConst.GetBitPressure, GetBitPressureWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetDrillBitDepth, GetDrillBitDepthWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetDrillLength, GetDrillLengthWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetMechanicalSpeed, GetMechanicalSpeedWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetTopDriveTorque, GetTopDriveTorqueWithUI);
        GlobalEvent.RemoveEvent(PropertyConst.LiftingRing, GetRingStateToUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetIBOPStateToUI, GetIBOPStateToUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetLiftSubStateToUI, GetLiftSubStateToUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetSlipsStateToUI, GetSlipsStateToUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetCurrentWorkingCondition, GetCurrentWorkingCondition);
        GlobalEvent.RemoveEvent(PropertyConst.GetPumpingStrokeToUI, GetPumpingStrokeToUI);
        GlobalEvent.RemoveEvent(PropertyConst.SetPlaneDrillByUI, SetPlaneDrillByUI);
        GlobalEvent.RemoveEvent(PropertyConst.GetPumpingPressure, GetPumpingPressure);
        GlobalEvent.RemoveEvent(PropertyConst.GetInfomationPressure, GetInfomationPressure);
        GlobalEvent.RemoveEvent(PropertyConst.GetPumpState, GetPumpSwitchState);
        GlobalEvent.RemoveEvent(PropertyConst.GetPumpDesitySoAndParam, GetPumpDesitySoAndParam);
        GlobalEvent.RemoveEvent(PropertyConst.GetYiLiuState, GetYiLiuState);
    }

    /// <summary>
    /// 获取泵压信息
    /// </summary>
    /// <param name="values"></param>
    private void GetPumpingPressure(params object[] values)
    {
        // Throttled like the other gauges. The pump needle uses -carr / 100 × 225, so 40 gives
        // -90°, and the same value feeds the standpipe gauge.
        if (Time.frameCount % refreshRate == 0)
        {
            float carr = (float)values[0];
            curbengya.text = carr.ToString("0.00");
            ShowDial(bengyaPivotHand, (-carr) / 100 * 225);
            GetVerticalTubePressure(carr);
        }
    }
    /// <summary>
    /// 获取立管压力值变化
    /// </summary>
    private void GetVerticalTubePressure(float value)
    {
        // The standpipe dial uses a divisor of 50, twice as sensitive as the pump dial: 40 gives
        // -180°.
        liyaInput.text = value.ToString("0.00");
        ShowDial(liyadial, (-value) / 50 * 225f);
    }
    /// <summary>
    /// 底层压力值
    /// </summary>
    /// <param name="values"></param>
    private void GetInfomationPressure(params object[] values)
    {
        // Not throttled, so this gauge updates on every event; it uses the same 50-unit, 225°
        // scale as the standpipe dial.
        float carr = (float)values[0];
        dicengyaliInput.text = carr.ToString("0.00");
        ShowDial(dicengyalidial, (-carr) / 50 * 225f);
    }
    /// <summary>
    /// Sets an absolute local Z rotation, replacing the previous angle instead of adding to it. The
    /// callers pass negative angles for positive readings, which turns the needles clockwise.
    /// </summary>
    private void ShowDial(Transform trans, float angle)
    {
        Quaternion a = Quaternion.Euler(0, 0, angle);
        trans.localRotation = a;
    }
    /// <summary>
    /// 返回进入量
    /// </summary>
    /// <param name="values"></param>
    private void GetVolume(params object[] values)
    {
        // The same two volumes fill both panels. Only the exit volume is cached, for
        // JugdeWaterState's threshold of 2.
        float enterVolume = (float)values[0];
        float exitVolume = (float)values[1];
        entryInput.text = enterVolume.ToString("0.00");
        exitInput.text = exitVolume.ToString("0.00");
        rukouInput.text = enterVolume.ToString("0.00");
        chukouInput.text = exitVolume.ToString("0.00");
        tempData.exportVolume = exitVolume;
    }
    /// <summary>
    /// 大钳状态
    /// </summary>
    private Transform lastTrans;
    /// <summary>
    /// 获取大钳
    /// </summary>
    /// <param name="args"></param>
    private void GetRingStateToUI(params object[] args)
    {
        // On the first call, "middle" is assumed to be the visible state. After that the
        // previously shown child is hidden before the newly selected one is shown.
        int iType = (int)args[0];
        if (lastTrans == null)
        {
            lastTrans = ring.Find("middle");
        }
        lastTrans.gameObject.SetActive(false);
        Transform top = null;
        switch (iType)
        {
            case 0: top = ring.Find("middle"); break;
            case 1: top = ring.Find("front"); break;
            case 2: top = ring.Find("back"); break;
            default:
                break;
        }
        top.gameObject.SetActive(true);
        lastTrans = top;
    }
    /// <summary>
    /// 获取IBOP信息发给UIVIEW
    /// </summary>
    /// <param name="values"></param>
    private void GetIBOPStateToUI(params object[] values)
    {
        // 1 shows the "open" child and -1 hides it; any other value leaves it as it is.
        int iType = (int)values[0];
        if (iType == 1)
        {
            IBOP.Find("open").gameObject.SetActive(true);
        }
        else if (iType == -1)
        {
            IBOP.Find("open").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 获取气动吊卡状态
    /// </summary>
    /// <param name="args"></param>
    private void GetLiftSubStateToUI(params object[] args)
    {
        // "close" and "open" are always set to opposite visibility from one boolean.
        bool bState = (bool)args[0];
        LiftSub.Find("close").gameObject.SetActive(!bState);
        LiftSub.Find("open").gameObject.SetActive(bState);
    }
    /// <summary>
    /// 获取卡瓦状态
    /// </summary>
    /// <param name="args"></param>
    private void GetSlipsStateToUI(params object[] args)
    {
        int iType = (int)args[0];

        // 1 shows "song" and hides "jin"; any other value, including 0, does the reverse.
        slips.Find("song").gameObject.SetActive(iType == 1 ? true : false);
        slips.Find("jin").gameObject.SetActive(iType != 1 ? true : false);
        // The label becomes "松扣" only for -1; 0 and 1 both give "紧扣".
        string currentState = iType == -1 ? "松扣" : "紧扣";
        qingqukou.transform.GetChild(0).GetComponent<Text>().text = currentState;
    }
    /// <summary>
    /// 获取当前工况
    /// </summary>
    /// <param name="args"></param>
    private void GetCurrentWorkingCondition(params object[] args)
    {
        // Any argument type is accepted, because it is converted with ToString.
        string state = args[0].ToString();
        hagongkunagInputField.text = state;
    }
    /// <summary>
    /// 泵冲次增减
    /// </summary>
    /// <param name="type"></param>
    private void PumpStrokeChange(int type = 0, float value = 10f)
    {
        // Sends the pump index and the signed step on the GetBengChong key; the buttons always
        // pass index 1 or 2.
        GlobalEvent.DispatchEvent(PropertyConst.GetBengChong, type, value);
    }

    /// <summary>
    /// 获取泵冲次信息发给UIVIEW
    /// </summary>
    /// <param name="args"></param>
    private void GetPumpingStrokeToUI(params object[] args)
    {
        // The six values must be boxed floats in this order: total strokes, pump 1, pump 2, pump
        // speed, pump 1 dial value, pump 2 dial value.
        int bengType = ReturnbengCheckType();
        float bp_zcc = (float)args[0];//总泵冲次  用来处理钻井液量
        float bp1 = (float)args[1];
        float bp2 = (float)args[2];
        float bz_1 = (float)args[3];
        float bp_1_3 = (float)args[4];
        float bp_2_3 = (float)args[5];
        if (bengType == 1)//黄皮   黄表示一号泥浆泵反馈的数值
        {
            // The int cast truncates, so 12.9 shows as "12". The dial uses -value / 100 × 180, so
            // 50 gives -90°.
            PumpStrokeInput.text = ((int)bp1).ToString();
            ShowDial(bengsudial, (-bp_1_3) / 100 * 180);

        }
        else if (bengType == 2)//绿皮   绿表示二号泥浆泵反馈的数值
        {
            PumpStrokeInput.text = ((int)bp2).ToString();
            ShowDial(bengsudial, (-bp_2_3) / 100 * 180);
        }
        // Total strokes and pump speed are written whatever pump is selected, even when the index
        // is 0.
        allPumpStrokeInput.text = ((int)bp_zcc).ToString();
        bengSpeedInput.text = ((int)bz_1).ToString();
    }
    /// <summary>
    /// Each isOn assignment that changes a toggle runs the InitEvcent listener, which writes the
    /// pump state back into DataControl and zeroes the speed of a pump switched off.
    /// </summary>
    private void GetPumpSwitchState(params object[] args)
    {
        bool bp1 = (bool)args[0];
        bool bp2 = (bool)args[1];
        bool bpj = (bool)args[2];
        bengState1.isOn = bp1;
        bengState2.isOn = bp2;
        bengState3.isOn = bpj;
    }
    private void GetPumpDesitySoAndParam(params object[] args)
    {
        // Three boxed doubles are expected: density, shown in two fields, then pit volume and the
        // value for zuantouHeightInputField.
        double v1 = (double)args[0];
        double v2 = (double)args[1];
        double v3 = (double)args[2];
        desityInput.text = v1.ToString("0.00");
        desityInput_equip.text = v1.ToString("0.00");
        mudPitVolumInput.text = v2.ToString("0.00");
        zuantouHeightInputField.text = v3.ToString("0.00");
    }

    private void GetYiLiuState(params object[] values)
    {
        // Values from 60 up are capped at 60, and the result is divided by 20, giving a 0..3 range
        // for non-negative input. The angle is -val / 3 × 135, so 60 gives -135° and 30 gives
        // -67.5°. Negative input is not clamped.
        float val = (float)values[0];
        if (val >= 60)
        {
            val = 60;
        }
        val /= 20;
        ShowDial(yiliuliangdial, (-val) / 3f * 135f);
    }

    #region 钻头动画相关	
    /// <summary>
    /// 二维方式设置钻头
    /// </summary>
    /// <param name="value">第一项：是否进行二维钻井</param>
    private void SetPlaneDrillByUI(params object[] value)
    {
        // value[0] must be a boxed bool. The signed hook speed cached in tempData decides the
        // layer scroll direction, and while not drilling it also decides whether anything moves.
        bool isDrilling = (bool)value[0];
        float val = (float)tempData.runnerWagonSpeed;
        // Water and bit spin update on every call, drilling or not.
        JugdeWaterState();//判断是否走水
        ZuanTou_3DRotate();//钻头转动
        if (isDrilling)
        {
            JugdeSuiShiState();//判断是否产生碎屑
            //钻井
            if (tempData.drillBitDepth <= 7.5 && tempData.drillBitDepth >= 0)
            {
                // Within the top 7.5 depth units the bit image itself moves down, and the casing
                // follows it one to one.
                ZuanTouMove();//钻头移动 2D
                GuantaoMoveToDown();//套管随着钻头1:1下移动
            }
            else if (tempData.drillBitDepth > 7.5)
            {
                //底层机械装置按照1:1向下移动
                DiCengMove();
                if (val > 0)
                {
                    CalculateCurrentDiCengHeight(-1);
                }
                else
                {
                    CalculateCurrentDiCengHeight(1);
                }
                // Detaches the casing from the scrolling layers while drilling deep.
                SetGuandaoParent();
            }

        }
        else
        {
            //提钻
            if (Mathf.Abs(val) > 0.0005f)//顶驱、钻具在移动之中，钻头存在上提与下行
            {
                if (tempData.drillBitDepth <= 7.5 && tempData.drillBitDepth > 0)
                {
                    ZuanTouMove();//钻头移动上提 2D
                }
                else if (tempData.drillBitDepth > 7.5)
                {
                    GuanTaoMoveToUp();//套管立根与钻头相对移动一并上升
                    DiCengMove();
                    if (val > 0)
                    {
                        CalculateCurrentDiCengHeight(1);
                    }
                    else
                    {
                        CalculateCurrentDiCengHeight(-1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 判断是否产生碎屑
    /// </summary>
    private void JugdeSuiShiState()
    {
        // Both values must be positive. bitPressure is cached as a magnitude, but topDriveRotSpeed
        // keeps its sign, so reverse rotation never shows debris.
        if (tempData.bitPressure > 0 && tempData.topDriveRotSpeed > 0)
        {
            suishi.SetActive(true);
        }
        else
        {
            suishi.SetActive(false);
        }

    }
    /// <summary>
    /// 判断是否走水
    /// </summary>
    private void JugdeWaterState()
    {
        // Water shows only while the cached exit volume is above 2.
        if (tempData.exportVolume > 2)
        {
            waterParent.SetActive(true);
            water.SetActive(true);
        }
        else
        {
            waterParent.SetActive(false);
            water.SetActive(false);
        }

    }
    /// <summary>
    /// 三维钻头转动
    /// </summary>
    private void ZuanTou_3DRotate()
    {
        // Each call adds (int)speed × 10 × fixedDeltaTime degrees about Y. With a fixedDeltaTime
        // of 0.02, a speed of 15.7 truncates to 15 and adds 3°. The step does not depend on how
        // often the event actually fires.
        zuantou_3D.transform.Rotate(0, (int)tempData.topDriveRotSpeed * 10 * Time.fixedDeltaTime, 0);
    }

    /// <summary>
    /// 钻台设备机械装置移动，策略：移动距离井深数值
    /// </summary>
    private void DiCengMove()
    {
        // The world Y is read before the move, so the change in world Y can be added to lengthdt
        // afterwards.
        float val = diceng.GetComponent<RectTransform>().position.y;
        // Local Y = depth × 100 + the bit's local Y. For example, a depth of 8 with the bit at
        // -750 gives 50, so the layers rise as depth grows past 7.5.
        diceng.GetComponent<RectTransform>().localPosition = new Vector3(dicengVec.x, (float)tempData.drillBitDepth * 100 + zuanotu.GetComponent<RectTransform>().localPosition.y, dicengVec.z);
        // The saved value is world-space, matching what InitDicengData restores through position,
        // not localPosition.
        DataControl.Instance.data.dicengVec_y = diceng.GetComponent<RectTransform>().position.y;
        lengthdt += diceng.GetComponent<RectTransform>().position.y - val;
    }
    /// <summary>
    /// 井内机械装置钻头移动，策略：移动距离当前钻头深度
    /// </summary>
    private void ZuanTouMove()
    {
        // Local Y = -depth × 100, so a depth of 3.2 puts the bit at -320. Its world Y is saved for
        // InitDicengData.
        zuanotu.GetComponent<RectTransform>().localPosition = new Vector3(vec.x, -(float)tempData.drillBitDepth * 100, vec.z);
        DataControl.Instance.data.vec_y = zuanotu.GetComponent<RectTransform>().position.y;
    }

    /// <summary>
    /// 井内装置套管移动，直接设置位置，
    /// </summary>
    private void GuantaoMoveToDown()
    {
        // The casing copies the bit's local position, so it tracks the bit as long as both share
        // the same parent.
        guandao.transform.localPosition = zuanotu.transform.localPosition;
        DataControl.Instance.data.guandao_y = guandao.GetComponent<RectTransform>().position.y;
    }
    /// <summary>
    /// 井内装置套管移动，根据井深与钻头深度设置父级
    /// </summary>
    private void GuanTaoMoveToUp()
    {
        // When the gap between well depth and bit depth is between 0.001 and 4.5 (for example,
        // well 20 and bit 17 give 3), the casing moves under diceng at sibling index 5 and scrolls
        // with the layers. Otherwise it goes back to diceng's parent at index 1. Assigning
        // Transform.parent keeps the world position.
        if (tempData.wellDepth - tempData.drillBitDepth < 4.5f && tempData.wellDepth - tempData.drillBitDepth > 0.001f)
        {
            //将套管的父级设置到层
            guandao.transform.parent = diceng;
            guandao.SetSiblingIndex(5);
        }
        else
        {
            guandao.transform.parent = diceng.parent;
            guandao.SetSiblingIndex(1);
        }
        DataControl.Instance.data.guandao_y = guandao.GetComponent<RectTransform>().position.y;
    }
    /// <summary>
    /// 底层层级下移动，当移动量够层级，就进行调整层级层
    /// </summary>
    private void CalculateCurrentDiCengHeight(int calMark)
    {
        // Child 1's world Y is saved each call as the anchor InitDicengData stacks the other
        // layers around. The long cast truncates, so rotation happens only once |lengthdt| reaches
        // at least 1001.
        DataControl.Instance.data.diceng_child_y = diceng.GetChild(1).GetComponent<RectTransform>().position.y;
        if ((long)Mathf.Abs(lengthdt) > 1000)
        {
            //调整层叠顺序
            if (lengthdt > 0)
            {
                //进行下移动
                Transform first = diceng.GetChild(0);
                // With positive lengthdt, the first layer shifts by calMark × 5340 and becomes
                // sibling index 4, the last of five. With negative lengthdt, the last layer shifts
                // by calMark × 5320 and becomes first.
                first.position = diceng.GetChild(0).position + calMark * new Vector3(0, 5340, 0);
                first.SetSiblingIndex(4);
            }
            else
            {
                Transform last = diceng.GetChild(4);
                last.position = diceng.GetChild(4).position + calMark * new Vector3(0, 5320, 0);
                last.SetAsFirstSibling();
            }
            // The reset is saved below, so a restored session continues counting from 0 after a
            // rotation.
            lengthdt = 0;
        }
        DataControl.Instance.data.lengthdt = lengthdt;
    }
    /// <summary>
    /// 设置套管挂节
    /// </summary>
    private void SetGuandaoParent()
    {
        // Puts the casing back under diceng's parent at index 1, the same placement as
        // GuanTaoMoveToUp's else branch.
        guandao.transform.parent = diceng.parent;
        guandao.SetSiblingIndex(1);
    }
    #endregion
}
