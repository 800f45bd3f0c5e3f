/*
 * Simulates a drilling rig's instrument readings from one shared OperateData record. Init builds
 * the starting state from the current well state, registers the GlobalEvent handlers and hooks
 * FixedUpdate into GameManage._update, so Init must run before any tick or handler call. Each tick
 * reads operator input into an OperateTool, integrates pump strokes, hook speed, hook height, bit
 * pressure and well depth, then broadcasts the results through GlobalEvent. Incoming events change
 * pump speeds, travel and rotation limits, rotation speed, mud properties and the drill string
 * lists, which the next tick then uses. DisPose undoes the subscriptions and drops the singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Manage.Control;
using UnityEngine.SceneManagement;
/// <summary>
/// 数据控制器,负责15种数据的初始化及与UI的交互
/// </summary>
namespace Manage.Control
{
    /// <summary>
    /// Lazy singleton with no base class, so Unity does not call its FixedUpdate or
    /// OnApplicationQuit by itself; FixedUpdate runs only through the GameManage._update delegate
    /// that Init subscribes.
    /// </summary>
    public class DataControl {
        /// <summary>
        /// Set by Instance on first access and cleared by DisPose, so the next Instance access
        /// builds a fresh object that needs Init again.
        /// </summary>
        private static DataControl _instance;
        /// <summary>
        /// Stays null until Init runs; Init uses the null check as its guard, so a second Init call
        /// on the same instance does nothing.
        /// </summary>
        public OperateData data;
        /// <summary>
        /// Created in Init with default bindings, then overwritten by LoadBindings when PlayerPrefs
        /// holds a saved "Bindings" string.
        /// </summary>
        private BindingsExample.PlayerActions playerActions;
        private string saveData;
        /// <summary>
        /// Per-tick input snapshot filled by SetOperateType; the brake flag halts the hook in
        /// SetRunnerWagonSpeed and SetRunnerWagonHeight, and the trumpet and top drive flags are
        /// read by NoticeByTrumpet and TopDriveOperate.
        /// </summary>
        private OperateTool tool;
        /// <summary>
        /// While true, GetHookWeight eases the hook weight toward 0 instead of toward the summed
        /// tool weight, and GetDrillToolTotalWeight returns 0; SetDirllByWell sets it and
        /// ChangeHookWeightTrigger clears it when the hook speed target changes.
        /// </summary>
        private bool iNeedReleaseHangingLoad=false; //是否需要释放吊重
        /// <summary>
        /// Grows each tick by the inlet displacement times fixedDeltaTime, so it is the integral of
        /// flow since Init.
        /// </summary>
        private float WellCapacity=0;//当前井容积
        private float lastWellCapacity;
        /// <summary>
        /// Lerp parameter for the hook weight. It is reset to 0 on each trigger and grows on every
        /// GetHookWeight call; because Lerp clamps t to 1, the weight lands on its target once t
        /// reaches 1, for example after five calls with a fixedDeltaTime of 0.02 and the factor 10.
        /// </summary>
        private float timer_weight=0f;//吊重的插值计算
        /// <summary>
        /// Sum of Quality over the hook tool list, refreshed by GetHookWeight except on its release
        /// path. It also feeds the first bit pressure step on touchdown and BuckleSlipNowel.
        /// </summary>
        private float totalWeight=0;
        private bool needSetLimited;//钻机移动上限行程控制
        private bool needSetMaxLimited;//钻机移动下限行程控制

        private int repeatCount;
        /// <summary>
        /// Maps a tool name to every tool appended under that name by SetDirllByWell with mark 1 or
        /// 2; entries are only ever added here, and the map is exposed read-only through DrillDic.
        /// </summary>
        private Dictionary<string, List<DrillTool>> _drillDic = new Dictionary<string, List<DrillTool>>();
        /// <summary>
        /// Template specs keyed by tool name, filled once by GetDrillTableData. SetDirllByWell
        /// copies Name, Quality, Length and Diameter from these entries, so a name missing from
        /// this table throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, DrillTool> _drillTableDataDic = new Dictionary<string, DrillTool>();
        /// <summary>
        /// Lower clamp for inlet displacement in SetTopDriveMudamound. It is replaced by the
        /// SetRunnerWagonMinMudAmound event, and when it and the maximum are both 0 that method
        /// does nothing.
        /// </summary>
        public double runnerWagonMinMudAmound = 0;//钻机的泥浆的低速控制
        /// <summary>
        /// Speed at the moment the target last changed; it is the start point of the speed Lerp in
        /// SetRunnerWagonHeight.
        /// </summary>
        private float oriRunnerWagonSpeed = 0f;
        /// <summary>
        /// Lerp parameter for the hook speed, reset to 0 whenever the target speed changes.
        /// </summary>
        private float timer;
        /// <summary>
        /// Target speed seen at the end of the previous SetRunnerWagonHeight call; a difference
        /// from data.runnerWagonSpeed is how a change of target is detected.
        /// </summary>
        private float instantSpeed=0;
        /// <summary>
        /// Smoothed hook speed that is actually integrated into the height. It is zeroed together
        /// with the target by the brake, limit and focus-loss paths.
        /// </summary>
        private float curRunnerWagonSpeed = 0;
        /// <summary>
        /// Vertical input times forceRate, rewritten each tick in FixedUpdate. Zero selects the
        /// faster easing rate, and while the bit touches bottom SetRunnerWagonHeight multiplies
        /// positive values by 10 for the rest of that tick.
        /// </summary>
        private float tensileForce = 0;
        /// <summary>
        /// When true and the smoothed speed is negative, SetRunnerWagonSpeed stops the hook; it
        /// also decides BuckleSlipNowel in ChangeHookWeightTrigger.
        /// </summary>
        public bool IBuckleSlip = false;//解卡钮按下
        /// <summary>
        /// Subtracted from the hook weight target. ChangeHookWeightTrigger sets it to totalWeight,
        /// which drives the target to zero or below and so clamps the weight to 0, or to 0.
        /// </summary>
        public float BuckleSlipNowel = 0;//用来模拟解卡重量值
        /// <summary>
        /// Height limits and rotation and mud clamps start at these defaults and are overwritten by
        /// their GlobalEvent handlers; a limit pair of 0 and 0 makes the matching setter skip its
        /// work.
        /// </summary>
        public double runnerWagonMaxHeight = 47.5;//钻机移动上限行程
        public double runnerWagonMinHeight = 20.3f;//钻机移动下限行程
        public double runnerWagonMaxMudAmound = 100f;//钻机泥浆最大值
        public double runnerWagonMaxDeviceRotate = 110;//钻机旋转最大值
        public double runnerWagonMinDeviceRotate = -110;//钻机旋转最小值
        /// <summary>
        /// Scales the raw vertical input, e.g. full input 1 becomes a tensileForce of 0.5.
        /// SetRunnerWagonHeight divides by it again when turning that force into a bit pressure
        /// change.
        /// </summary>
        private float forceRate = 0.5f;//操作力的缩放倍率
        /// <summary>
        /// True until the first touchdown step applies the speed-based bit pressure jump; it is
        /// reset whenever the bit is off bottom.
        /// </summary>
        private bool isOnceBitPressure = true;//触底后首次计算钻压

        /// <summary>
        /// Rotation sign taken from non-UI SetTopDriveRotSpeed callers and broadcast with the
        /// rotation speed each tick.
        /// </summary>
        private int dir = 1;
        /// <summary>
        /// Flipped between 1 and -1 by SetTopDriveMudamound whenever the top drive button is
        /// released.
        /// </summary>
        private int amounddir = 1;
        
        /// <summary>
        /// The lengths in these fields are stored already multiplied by DataAnd3DRate. They are
        /// refreshed only when the hook's target speed changes, and FixedUpdate divides them back
        /// before dispatch.
        /// </summary>
        private float currentDrillAllLength;//当前钻具所有立柱的总长度
        private float currentDrillHookLength;//吊环钩上所有立柱的总长度
        private float drillbottomVec_Y;//平板上钻具的总长度
        private float drillHookbottomVec_Y;  //吊环钩上钻具的长度
        /// <summary>
        /// Recomputed at the end of every SetRunnerWagonHeight call; it selects the bit pressure,
        /// drilling and torque formulas.
        /// </summary>
        private bool isTouchWellBottom=false;//钻头是否触底
        private const float PlatformHeight = 8f;//大钩与平台的距离       
        private const float TopDriveHeight = 6f;
        /// <summary>
        /// Used as the divisor of the speed Lerp step while there is input. With a fixedDeltaTime
        /// of 0.02, t grows by 0.002 per tick, so easing takes 500 ticks, against 100 ticks with
        /// the divisor 2 below. It is also the multiplier for the weight timer in GetHookWeight and
        /// for the bit pressure change.
        /// </summary>
        private const float wagonSpeedRate_add = 10;//钻具下放的速率
        private const float wagonSpeedRate_reduce = 2; //钩子上提的速率

        private float tempPressure;
        /// <summary>
        /// Quantities leaving for the UI are divided by it, and tool lengths are multiplied by it.
        /// For example, a 28.5 length becomes 21.888, and a 47.258 hook height corresponds to about
        /// 36.29.
        /// </summary>
        public const float DataAnd3DRate = 0.768f;//大钩从0~47.25 缩小到0~36.30米
        public Dictionary<string, List<DrillTool>> DrillDic
        {
            get { return _drillDic; }
        }



        /// <summary>
        /// Public access to the release flag; writing it directly does not reset timer_weight, so
        /// the weight eases from wherever the timer currently stands.
        /// </summary>
        public bool INeedReleaseHangingLoad
        {
            get { return iNeedReleaseHangingLoad; }
            set { iNeedReleaseHangingLoad = value; }
        }

        /// <summary>
        /// Called once from Init. Dictionary.Add throws on a duplicate key, so calling it a second
        /// time throws ArgumentException; the first constructor argument is the key SetDirllByWell
        /// looks up.
        /// </summary>
        private void GetDrillTableData()
        {
            _drillTableDataDic.Add("钻杆",new DrillTool("钻杆",1.6f,9.5f,1f));          
            _drillTableDataDic.Add("钻铤",new DrillTool("钻铤",3f,9.5f,1f));
            _drillTableDataDic.Add("钻头", new DrillTool("钻头", 5f, 0.1f, 1f));
            _drillTableDataDic.Add("连接接头", new DrillTool("连接接头", 2f, 0.4f, 1f));
            _drillTableDataDic.Add("钻铤立柱_提升短节", new DrillTool("钻铤立柱_提升短节", 9.5f, 28.5f, 1f));
            _drillTableDataDic.Add("钻铤立柱", new DrillTool("钻铤立柱", 9, 28.5f, 1f));
            _drillTableDataDic.Add("钻杆立柱", new DrillTool("钻杆立柱", 4.8f, 28.5f, 1f));
            _drillTableDataDic.Add("套管", new DrillTool("套管", 1.5f, 10, 1f));
            _drillTableDataDic.Add("提升短节", new DrillTool("提升短节", 0.5f, 0.8f, 1f));

        }

        /// <summary>
        /// 多状态的数据初始化
        /// </summary>
        /// <returns></returns>
        private OperateData StateInit()
        {
            // Both values stay 0 for any well state not listed, which starts the bit and well at
            // depth 0 and the hook at height 0.
            float wellParam = 0;
            float hookheight = 0;
            // Tripping out starts the hook at the 20.3 lower default; drilling and tripping in
            // start it near the 47.5 upper default. Drilling also uses a shallower depth.
            switch (TF_MonoSingleton<GameManage>.Instance.wellState)
            {
                case CurrentWellState.起钻:
                    wellParam = 2688;
                    hookheight = 20.3f;
                    break;
                case CurrentWellState.钻进:
                    wellParam = 2280.96f;
                    hookheight =47.258f;
                    break;
                case CurrentWellState.下钻:
                    wellParam = 2688;
                    hookheight = 47.258f;
                    break;
                default:
                    break;
            }
            OperateData data = new OperateData();
            if (data!=null)
            {
                // The list is built in this order: 100 pipe stands, then 6 collar stands, then the
                // bit and connector at the end.
                List<DrillTool> allDrillToolList = new List<DrillTool>();
                ///生成钻杆立柱
                for (int i = 0; i < 100; i++)
                {
                    allDrillToolList.Add(new DrillTool("钻杆立柱",4.8f,28.5f,1f));                
                }

                ///生成钻铤立柱
                for (int i = 0; i < 6; i++)
                {
                    allDrillToolList.Add(new DrillTool("钻铤立柱",9f, 28.5f, 1f));
                }            
                ///生成钻头
                allDrillToolList.Add(new DrillTool("钻头", 5f,0.1f,1f));
                allDrillToolList.Add(new DrillTool("连接接头", 2f, 0.4f, 1f));            
                data.pumpingPressure =23.4F;
                data.inletDisplacement = 22.4f;
                data.exportVolume = 22.4F;
                data.wellDepth = wellParam;
                data.runnerWagonHeight = hookheight;
                data.runnerWagonSpeed = 0;
                data.drillBitDepth = wellParam;
                data.mechanicalSpeed =0.003f;
                data.bottomHolePressure = 0;
                data.formationPressure = 0;
                data.StandPipePressure = 0;
                data.casingPressure = 0;
                data.topDriveRotSpeed =60;
                data.topDriveTorque = 60f;
                data.HookWeight = 491;
                data.bitPressure =50;
                data.density = 1.2f;
                data.allDrillToolsList = allDrillToolList;
                // The hook list is a separate List holding the same DrillTool objects, so clearing
                // or appending to one list leaves the other list's contents unchanged.
                data.hookDrillToolList = new List<DrillTool>(allDrillToolList);
                data.isHoodrillNull = true; //初始情况显示吊环钩钻杆
                data.IHasDrill = true;
                data.pumpStroke_1 = 400;
                data.pumpStroke_2 = 400;
                data.pumpStroke_all = 800;
                data.pumpSpeed_1 = 30;
                data.pumpSpeed_2 = 30;
                // Starts as the sum of the two pump speeds; CalculatePunmpSroke recomputes it
                // every tick from all three speeds, so a direct write here only lasts until the
                // first tick.
                data.pumpSpeed_all = 60;  //所有泵速控制在0时，排量及泵压都为0
                data.pumpState_1 = true;
                data.pumpState_2 = true;
                data.boosterPumpState = true;

            }
            return data;

        }

        /// <summary>
        /// Creates the instance on first access only. The private constructor does no setup, so
        /// callers must still call Init.
        /// </summary>
        public static DataControl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataControl();                  
                }
                return _instance;
            }
        }

        private DataControl()
        {

        }
        /// <summary>
        /// Copies one tick of input into tool according to the operate type. The Hard case leaves
        /// every field at its last value, and the HangShank case never writes
        /// ILiftingRingWasReleased, so that flag keeps its previous value there.
        /// </summary>
        public void SetOperateType()
        {
            switch (TF_MonoSingleton<GameManage>.Instance.oPerateType)
            {
                case OPerateType.HangShank:
                    tool.horizontal = playerActions.Move.X ;
                    tool.vertical = playerActions.Move.Y ;
                    tool.IBrakePressed = playerActions.Brake.IsPressed;
                    tool.ITopDriveRotWasReleased = playerActions.TopDriveRot.WasReleased;                 
                    tool.ITrumpetPressed = playerActions.Trumpet.IsPressed;
                    break;
                case OPerateType.Keyboard:
                    // These axis names must exist in the Unity Input Manager; Input.GetAxis throws
                    // ArgumentException for an unknown axis.
                    tool.horizontal =Input.GetAxis("HorizontalSelt");
                    tool.vertical = Input.GetAxis("VerticalSelt");                  
                    tool.IBrakePressed = Input.GetKey(KeyCode.Space);
                    tool.ILiftingRingWasReleased = Input.GetKeyDown(KeyCode.J);
                    tool.ITopDriveRotWasReleased = Input.GetKeyDown(KeyCode.K);
                    tool.ITrumpetPressed = Input.GetKeyDown(KeyCode.L);
                    break;
                case OPerateType.Hard:

                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 总数据计算
        /// </summary>
        private void FixedUpdate()
        {
            // Runs before anything else in the tick, so GetInletDisplacement here also refreshes
            // data.inletDisplacement with new jitter, and later pressure and export reads use that
            // value.
            WellCapacity += GetInletDisplacement() * Time.fixedDeltaTime;
            // These volume and stroke broadcasts happen only on frames whose Time.frameCount is a
            // multiple of 50. Because the test uses rendered frames rather than ticks, two ticks
            // in the same frame both send or both skip.
            if (Time.frameCount%50==0)
            {
                GlobalEvent.DispatchEvent(PropertyConst.GetVolume, GetInletDisplacement(), GetExportVolume());
                GlobalEvent.DispatchEvent(PropertyConst.GetPumpingStrokeToUI, GetPumpSrokeAll(), GetPumpSroke1(), GetPumpSroke2(), (float)data.pumpSpeed_all, (float)data.pumpSpeed_1, (float)data.pumpSpeed_2);
            }

            // Strokes are integrated before the next dispatch, so SetPlaneDrillByUI receives this
            // tick's total together with last tick's touch state.
            CalculatePunmpSroke();
            GlobalEvent.DispatchEvent(PropertyConst.SetPlaneDrillByUI,isTouchWellBottom,data.pumpStroke_all);
            GlobalEvent.DispatchEvent(PropertyConst.GetPumpingPressure, GetPumpingPressure());
            // The alarm is true when bit pressure exceeds the depth-based standard. At depth
            // 2280.96 the standard is 120, so the initial 50 gives false.
            GlobalEvent.DispatchEvent(PropertyConst.GetAlarmInfo, data.bitPressure>StanardBitPress);
            GlobalEvent.DispatchEvent(PropertyConst.GetInfomationPressure, GetFormationPressure());
            GlobalEvent.DispatchEvent(PropertyConst.GetPumpDesitySoAndParam,data.density, data.viscosity, data.waterLoss);
            GlobalEvent.DispatchEvent(PropertyConst.GetPumpParamInfo, string.Empty);
            // Input must be read before the force is derived. SetRunnerWagonSpeed then moves the
            // hook, so the height, speed and depth dispatched below already include this tick's
            // motion.
            SetOperateType();
            tensileForce = tool.vertical*forceRate;///将操作的力在上面计算时减少为0.5倍，方便参数的控制
            SetRunnerWagonSpeed(tensileForce);
            GlobalEvent.DispatchEvent(PropertyConst.GetAmoundContinuous, GetInletDisplacement());
            GlobalEvent.DispatchEvent(PropertyConst.GetRotateContinuous, GetTopDriveRotSpeed());         
            GlobalEvent.DispatchEvent(PropertyConst.GetRunnerWagonHeight, GetRunnerWagonHeight());
            // Speeds and depths are divided by DataAnd3DRate here, turning simulation units back
            // into display units, e.g. a depth of 2688 is sent as 3500.
            GlobalEvent.DispatchEvent(PropertyConst.GetMechanicalSpeed, GetMechanicalSpeed()/DataAnd3DRate);
            GlobalEvent.DispatchEvent(PropertyConst.GetRunnerWagonSpeed, GetRunnerWagonCurSpeed()/DataAnd3DRate);
            GlobalEvent.DispatchEvent(PropertyConst.GetBitPressure, GetBitPressure());
            GlobalEvent.DispatchEvent(PropertyConst.GetHookWeight, GetHookWeight());
            GlobalEvent.DispatchEvent(PropertyConst.ChangeWellDepth, GetWellDepth()/DataAnd3DRate);
            GlobalEvent.DispatchEvent(PropertyConst.GetDrillBitDepth, GetDrillBitDepth()/DataAnd3DRate);
            GlobalEvent.DispatchEvent(PropertyConst.GetTopDriveTorque, GetTopDriveTorque());
            GlobalEvent.DispatchEvent(PropertyConst.GetDrillLength,currentDrillAllLength/DataAnd3DRate,currentDrillHookLength/DataAnd3DRate,GetDrillBottomVec(),GetDrillHookBottomVec());
            GlobalEvent.DispatchEvent(PropertyConst.GetTopDriveRotSpeed,GetTopDriveRotSpeed(),dir);
           NoticeByTrumpet();
            LiftingRing(); //判定吊环是否动作
            TopDriveOperate();//判定紧扣和卸扣是否有动作
            // Runs only on frames whose count is a multiple of 100.
            if (Time.frameCount%100==0)
            {
                SetParams();              
            }          
            Debug.LogError(GetPumpDensity());
            Debug.LogError(StandardFormationPressureWaterDesity);
            Debug.LogError(Mathf.Abs(GetPumpDensity() - StandardFormationPressureWaterDesity));
            // Compares mud density with the depth-based standard. At depth 300 the standard is
            // 1.20, so a density of 1.2 gives a difference of 0 and sets the flag false; at depth
            // 3500 the standard is 1.00, so the difference is 0.2 and sets it true.
            if (Mathf.Abs(GetPumpDensity() - StandardFormationPressureWaterDesity)>0.1f)
            {
                YiliuControl.Instance.isHiddden = true;
            }
            else
            {
                YiliuControl.Instance.isHiddden = false;
            }
           
        }

        private void SetParams()
        {

        }

        /// <summary>
        /// Order matters here: data must exist before handlers or the tick can run, and tool is
        /// created after FixedUpdate is subscribed. The trailing SetOperateType and
        /// ChangeHookWeightTrigger then prime the input snapshot and reset the weight easing.
        /// </summary>
        public void Init()
        {
            if (data == null)
            {
                data = new OperateData(StateInit()) ;//只设置数据的初始模板状态
                InitEvent();
                playerActions = BindingsExample.PlayerActions.CreateWithDefaultBindings();
                LoadBindings();
                GameManage._update+=FixedUpdate;
                GameManage._OnApplicationOn+=onapplicationFocus;            
                tool = new OperateTool();
                SetOperateType();
                GetDrillTableData();//获取界面钻具参数初始
                ChangeHookWeightTrigger();
            }
        }

        /// <summary>
        /// On focus loss, the target, smoothed and start speeds are all zeroed, so the hook does
        /// not keep moving while the window is in the background. Regaining focus changes nothing.
        /// </summary>
        private void onapplicationFocus(bool focus)
        {
            if (focus)
            {
            }
            else
            {
                data.runnerWagonSpeed=0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
            }
        }

        /// <summary>
        /// Each handler receives a params object array and unboxes its entries by exact type, so
        /// dispatchers must send exactly the boxed types each handler casts to, or an
        /// InvalidCastException follows.
        /// </summary>
        void InitEvent ()
        {
            GlobalEvent.AddEvent(PropertyConst.GetBengChong,SetPumpingStroke, false);
            GlobalEvent.AddEvent(PropertyConst.GetBengChongByHard, SetPumpingStrokeByHard, false);
            GlobalEvent.AddEvent(PropertyConst.SetDirll, SetDirllByWell, false);
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMinHeight,SerRunnerWagonMinHeight, false);
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMaxHeight,SerRunnerWagonMaxHeight, false);           
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMinRotSpeed, SetRunnerWagonMinRotSpeed, false);
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMaxRotSpeed, SetRunnerWagonMaxRotSpeed, false);
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMinMudAmound, SetRunnerWagonMinMudAmound, false);
            GlobalEvent.AddEvent(PropertyConst.SetRunnerWagonMaxMudAmound, SetRunnerWagonMaxMudAmound, false);
            GlobalEvent.AddEvent(PropertyConst.SetPumpingState, SetPumpingState, false);
            GlobalEvent.AddEvent(PropertyConst.SetTopDriveRotSpeed, SetTopDriveRotSpeed, false);           
            GlobalEvent.AddEvent(PropertyConst.SetPumpDensity, SetPumpDensity, false);
            GlobalEvent.AddEvent(PropertyConst.SetPumpViscosity, SetPumpViscosity, false);
            GlobalEvent.AddEvent(PropertyConst.SetPumpWaterLoss, SetPumpWaterLoss, false);
        }

        public void StoreDrillerParameters()
        {
        }

        /// <summary>
        /// 获取泵压
        /// </summary>
        /// <returns></returns>
        public virtual float GetPumpingPressure()
        {
            // Quadratic in flow: 9.72 × Q² / 0.96 / 576. For example, Q = 20.75 gives about 7.57.
            // It reads the stored displacement without refreshing it, so the result depends on
            // GetInletDisplacement having run earlier in the tick.
            data.pumpingPressure = 9.72f * data.inletDisplacement * data.inletDisplacement / 0.96f / 24d / 24d;
            return (float)data.pumpingPressure;
        }
        /// <summary>
        /// 获取入口排量
        /// </summary>
        /// <returns></returns>
        public virtual float GetInletDisplacement()
        {
            // Flow is proportional to total pump speed, 20.75 per 60 strokes per minute, plus
            // random jitter in [0, 0.1]. For example, 60 gives 20.75 to 20.85 and 120 gives 41.5
            // to 41.6; a speed of 0 or less gives exactly 0.
            if (data.pumpSpeed_all>0)
            {
                data.inletDisplacement = 20.75d * data.pumpSpeed_all / 60 + UnityEngine.Random.Range(0f,0.1f);
            }
            else
            {
                data.inletDisplacement = 0f;
            }
            // Only the returned value is rounded to two decimals; data.inletDisplacement keeps the
            // unrounded jittered value that the pressure and export reads use.
            float inputVolume =(float) Math.Round(data.inletDisplacement,2);
            return inputVolume;
        }
        /// <summary>
        /// 获取1#泵冲次
        /// </summary>
        /// <returns></returns>
        public virtual float GetPumpSroke1()
        {
            return (float)data.pumpStroke_1;
        }
        /// <summary>
        /// 获取2#泵冲次
        /// </summary>
        /// <returns></returns>
        public virtual float GetPumpSroke2()
        {
            return (float)data.pumpStroke_2;
        }
        /// <summary>
        /// 获取总的泵冲次
        /// </summary>
        /// <returns></returns>
        public virtual float GetPumpSrokeAll()
        {
            return (float)data.pumpStroke_all;
        }
        /// <summary>
        /// 获取1#泵状态
        /// </summary>
        /// <returns></returns>
        public virtual bool GetPumpState1()
        {
            return data.pumpState_1;
        }
        /// <summary>
        /// 获取2#泵状态
        /// </summary>
        /// <returns></returns>
        public virtual bool GetPumpState2()
        {
            return data.pumpState_2;
        }
        /// <summary>
        /// 获取辅泵状态
        /// </summary>
        /// <returns></returns>
        public virtual bool GetBoostPumpState()
        {
            return data.boosterPumpState;
        }
        /// <summary>
        /// 获取泵密度
        /// </summary>
        /// <returns></returns>
        public virtual float GetPumpDensity()
        {
            return (float)data.density;
        }
        /// <summary>
        /// 获取出口排量
        /// </summary>
        /// <returns></returns>
        public virtual float GetExportVolume()
        {
            // Outlet flow is forced equal to the stored inlet flow on every read, so
            // SetExportVolume's value lasts only until the next call.
            data.exportVolume = data.inletDisplacement;
            return (float)data.exportVolume;
        }
        /// <summary>
        /// 获取井深
        /// </summary>
        /// <returns></returns>
        public  virtual float GetWellDepth()
        {
            return (float)data.wellDepth;
        }
        /// <summary>
        /// 获取钻机速度
        /// </summary>
        /// <returns></returns>
        public virtual float GetRunnerWagonSpeed()
        {
            return (float)data.runnerWagonSpeed;
        }
        /// <summary>
        /// 获取钻机的当前速度【用来做动画】
        /// </summary>
        /// <returns></returns>
        public virtual float GetRunnerWagonCurSpeed()
        {
            // While drilling speed is positive, the raw target speed computed from the drilling
            // formula is returned; otherwise the smoothed operator-driven speed is returned.
            if (data.mechanicalSpeed > 0)//为旋转钻进的速度，需要用钻机的速度插值表示和顺滑处理
            {
                return (float)data.runnerWagonSpeed;
            }
            else
            {
                return curRunnerWagonSpeed;
            }
        }
        /// <summary>
        /// 获取钻机行程
        /// </summary>
        /// <returns></returns>
        public virtual float GetRunnerWagonHeight()
        {
            return (float)data.runnerWagonHeight;
        }
      /// <summary>
      /// 获取吊重[吊重的计算跟钻机速度有关系]
      /// </summary>
      /// <returns></returns>
       public virtual float GetHookWeight()
        {            
            float hookWei = 0;
            if (iNeedReleaseHangingLoad)
            {
                // Release path: the weight eases toward 0 at the fixed rate of 10 and is written
                // back; the tool sum is skipped, so totalWeight keeps its previous value.
                hookWei = Mathf.Lerp((float)data.HookWeight, 0, timer_weight +=Time.fixedDeltaTime * 10f);
                data.HookWeight = hookWei;  
                    return hookWei;                      
            }
            totalWeight =0f;
            for (int i = 0; i < data.hookDrillToolList.Count; i++)
            {
                totalWeight +=(float)data.hookDrillToolList[i].Quality;
            }
            // The target is the sum of tool Quality minus the slip weight minus bit pressure. For
            // example, tools summing to 541 with bitPressure 50 and no slip give a target of 491.
            // Since the start point is the current HookWeight and t keeps growing, each call
            // closes more of the gap.
            hookWei = Mathf.Lerp((float)data.HookWeight, (float)(totalWeight- BuckleSlipNowel- data.bitPressure), timer_weight += Time.fixedDeltaTime * wagonSpeedRate_add);
            // The weight is clamped at 0, so a slip weight or a bit pressure larger than the tool
            // sum shows 0 rather than a negative value.
            data.HookWeight=hookWei<0? 0:hookWei;
            return (float)data.HookWeight;                        
        }
        /// <summary>
        /// 获取钻杆压力[指的是钻头与地层的压力]
        /// </summary>
        /// <returns></returns>
        public virtual float GetBitPressure()
        {
            return (float)data.bitPressure;
        }
        /// <summary>
        /// 获取转速
        /// </summary>
        /// <returns></returns>
        public virtual float GetTopDriveRotSpeed()
        {
            return (float)data.topDriveRotSpeed;
        }
        /// <summary>
        /// 获取扭矩
        /// </summary>
        /// <returns></returns>
        public virtual float GetTopDriveTorque()
        {
            return (float)data.topDriveTorque;
        }
        /// <summary>
        /// 获取立管压力
        /// </summary>
        /// <returns></returns>
        public virtual float GetStandPipePressure()
        {
            return (float)data.StandPipePressure;
        }
        /// <summary>
        /// 获取环空压力
        /// </summary>
        /// <returns></returns>
        public virtual float GetCasingPressure()
        {
            return (float)data.casingPressure;
        }
        /// <summary>
        /// 获取地层压力
        /// </summary>
        /// <returns></returns>
        public virtual float GetFormationPressure()
        {
            // Hydrostatic-style estimate: standard density × 0.0098 × depth. For example, depth
            // 2688 gives 1.10 × 0.0098 × 2688 ≈ 28.98; at depth 4005 or more the density is 0, so
            // the result is 0.
            data.formationPressure = (StandardFormationPressureWaterDesity * 0.0098f) * data.wellDepth;
            return (float)data.formationPressure;
        }
        /// <summary>
        /// 获取井底压力
        /// </summary>
        /// <returns></returns>
        public virtual float GetBottomHolePressue()
        {
            return (float)data.bottomHolePressure;
        }
        /// <summary>
        /// 获取机械钻速
        /// </summary>
        /// <returns></returns>
        public virtual float GetMechanicalSpeed()
        {
            return (float)data.mechanicalSpeed;
        }
        /// <summary>
        /// 获取钻头深度
        /// </summary>
        /// <returns></returns>
        public virtual float GetDrillBitDepth()
        {
            return (float)data.drillBitDepth;
        }      
        /// <summary>
        /// 获取钻具的重量
        /// </summary>
        /// <returns></returns>
        protected  virtual float GetDrillToolTotalWeight()
        {
            // Same Quality sum as GetHookWeight but without easing, and it returns 0 while the
            // load is being released.
            if (iNeedReleaseHangingLoad)
            {
                return 0;
            }
            float totalWeight = 0;          
            for (int i = 0; i < data.hookDrillToolList.Count; i++)
            {
                totalWeight += (float)data.hookDrillToolList[i].Quality;
            }     
            return totalWeight;
        }

        #region    SetData

        /// <summary>
        /// 泵冲
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetPumpingStroke(params object[] values)
        {
            // Expects a boxed int pump index and a boxed float delta. The delta is added only to
            // the pump whose state is on and clamped at 0; any other index changes nothing but
            // still triggers the volume broadcast.
            int index =(int) values[0];
            float pumpingNumberValue = (float)values[1];
            if (index==1&&data.pumpState_1)
            {
                data.pumpSpeed_1 += pumpingNumberValue;
                data.pumpSpeed_1 = data.pumpSpeed_1 < 0 ? 0 : data.pumpSpeed_1;
            }else if (index == 2 && data.pumpState_2)
            {
                data.pumpSpeed_2 += pumpingNumberValue;
                data.pumpSpeed_2 = data.pumpSpeed_2 < 0 ? 0 : data.pumpSpeed_2;
            }
            GlobalEvent.DispatchEvent(PropertyConst.GetVolume, GetInletDisplacement(), GetExportVolume());
        }
        /// <summary>
        /// 泵冲【硬件接口类型使用】
        /// </summary>
        /// <param name="values"></param>
        public virtual void SetPumpingStrokeByHard(params object[] values)
        {
            // Expects three boxed doubles and assigns them as absolute speeds, ignoring pump
            // on/off states; pump 3 is set only through this path.
            data.pumpSpeed_1 =(double) values[0];
            data.pumpSpeed_2 = (double)values[1];
            data.pumpSpeed_3 = (double)values[2];
        }
        /// <summary>
        /// 计算泵冲次
        /// </summary>
        private void CalculatePunmpSroke()
        {
            // Strokes per minute divided by 60, times the tick length. For example, 30 spm with a
            // fixedDeltaTime of 0.02 adds 0.01 per tick.
            data.pumpStroke_1 += data.pumpSpeed_1 / 60 *Time.fixedDeltaTime;
            data.pumpStroke_2 += data.pumpSpeed_2 / 60 *Time.fixedDeltaTime;
            data.pumpStroke_3 += data.pumpSpeed_3 / 60 *Time.fixedDeltaTime;
            data.pumpSpeed_all = data.pumpSpeed_1 + data.pumpSpeed_2 + data.pumpSpeed_3;
            data.pumpStroke_all = data.pumpStroke_1 + data.pumpStroke_2 + data.pumpStroke_3;
        }
        /// <summary>
        /// 泵状态设置
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetPumpingState(params object[] values)
        {
            // Expects three boxed bools. A pump switched off keeps its current speed, but
            // SetPumpingStroke will no longer adjust it.
            bool pump_1 = (bool)values[0];
            bool pump_2 = (bool)values[1];
            bool booster = (bool)values[2];
            data.pumpState_1 = pump_1;
            data.pumpState_2 = pump_2;
            data.boosterPumpState = booster;
            GlobalEvent.DispatchEvent(PropertyConst.GetPumpState, GetPumpState1(), GetPumpState2(), GetBoostPumpState());
        }
        /// <summary>
        /// 入口排量
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetInletDisplacement(params object[] values)
        {
            // The value is overwritten the next time GetInletDisplacement runs, which FixedUpdate
            // does every tick.
            float input = (float)values[0];
            data.inletDisplacement = input;
        }
        /// <summary>
        /// 出口排量
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetExportVolume(float value)
        {
            data.exportVolume = value;
        }
        /// <summary>
        /// 泵密度
        /// </summary>
        /// <param name="obj"></param>
        public virtual void SetPumpDensity(params object[] values)
        {
            // Each of these mud setters unboxes a double, so a boxed float argument throws
            // InvalidCastException.
            double density = (double)values[0];
            data.density = density;
        }
        
        /// <summary>
        /// 泵粘度
        /// </summary>
        /// <param name="obj"></param>
        public virtual void SetPumpViscosity(params object[] values)
        {
            double viscosity = (double)values[0];
            data.viscosity = viscosity;
        }
        /// <summary>
        /// 泵水降低
        /// </summary>
        /// <param name="obj"></param>
        public virtual void SetPumpWaterLoss(params object[] values)
        {
            double waterLoss = (double)values[0];
            data.waterLoss = waterLoss;
        }
        /// <summary>
        /// 井深
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetWellDepth(params object[] values)
        {
            // Expects a boxed float. Depth also drives the standard pressures, the density check
            // and N_λ.
            float wellDepth = (float)values[0];
            data.wellDepth =wellDepth;
            GlobalEvent.DispatchEvent(Manage.Control.PropertyConst.GetVolume, GetInletDisplacement(), GetExportVolume());
        }
        /// <summary>
        /// 钻机速度
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetRunnerWagonSpeed(params object[] values)
        {
            //需要判断是否超出钻机限制，若超出，则钻机高度停留在最大值和最小值处
            if (runnerWagonMinHeight == 0 && runnerWagonMaxHeight == 0) //防止加载界面时，上下限位数值为0的情况
            {
                data.runnerWagonSpeed = 0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
                return;
            }
            // The brake always stops the hook. Slip release stops it only while the smoothed speed
            // is negative.
            if (tool.IBrakePressed||(IBuckleSlip&&curRunnerWagonSpeed<0))
            {
                data.runnerWagonSpeed =0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
                return;
            }
            // The two limit flags are derived from the height; inside the open range between the
            // limits both end up true.
            if (data.runnerWagonHeight> runnerWagonMaxHeight)
            {
                needSetMaxLimited = true;
            }
            else
            {
                needSetMaxLimited = false;
            }
            //钻机高度最小值控制
            if (data.runnerWagonHeight < runnerWagonMinHeight)
            {
                needSetLimited = true;
            }
            else
            {
                needSetLimited = false;
            }            
            if (data.runnerWagonHeight> runnerWagonMinHeight && data.runnerWagonHeight< runnerWagonMaxHeight)
            {
                needSetLimited = true;
                needSetMaxLimited = true;               
            }
            // Past a limit and still moving outward, the height snaps back onto the limit and all
            // speeds are zeroed. Moving back inward from beyond a limit is allowed through.
            if (data.runnerWagonHeight < runnerWagonMinHeight && data.runnerWagonSpeed < 0)
            {
                data.runnerWagonHeight=runnerWagonMinHeight;
                data.runnerWagonSpeed = 0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
                return;
            }
            else if (data.runnerWagonHeight > runnerWagonMaxHeight && data.runnerWagonSpeed > 0)
            {
                data.runnerWagonHeight = runnerWagonMaxHeight;
                data.runnerWagonSpeed = 0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
                return;
            }
            // The height is integrated with the target from the previous tick, before the new
            // input is stored below, so input takes effect one tick later.
            SetRunnerWagonHeight(Time.fixedDeltaTime);//防止超过范围，所以先修改下钻机高度，做个检验，判定是否下一步v的插值处理
            float speed = (float)values[0];
            // While drilling speed is positive, the drilling formula owns runnerWagonSpeed and
            // operator input is dropped.
            if (data.mechanicalSpeed > 0)
            {
                return;
            }
            data.runnerWagonSpeed = speed;
        }

        /// <summary>
        /// 设置钻机高度
        /// </summary>
        /// <param name="dt"></param>
        public virtual void SetRunnerWagonHeight(float dt)
        {
            //计算吊钩速度
            float addRate = wagonSpeedRate_add;
            if (tensileForce == 0)
            {
                addRate = wagonSpeedRate_reduce;
            }
            // Lerp from the start speed to the target. t grows by dt/10 with input or dt/2
            // without, and clamps to 1 once t passes 1.
            curRunnerWagonSpeed = Mathf.Lerp(oriRunnerWagonSpeed, (float)data.runnerWagonSpeed, timer += Time.fixedDeltaTime / addRate);
            // A new target restarts the easing from the current smoothed speed, refreshes the
            // weight easing, and recomputes the scaled string lengths.
            if (instantSpeed != data.runnerWagonSpeed)//钻机的速度发生变化
            {
                timer = 0;
                oriRunnerWagonSpeed = curRunnerWagonSpeed;
                ChangeHookWeightTrigger();
                currentDrillAllLength = GetCurrentDriilAllLength() * DataAnd3DRate;
                currentDrillHookLength = GetCurrentDriilHoookLength() * DataAnd3DRate;             
            }
            if (isTouchWellBottom)
            {
                if (isOnceBitPressure)
                {
                    isOnceBitPressure = false;
                    // One-time jump on touchdown. For example, a speed of -0.5 with totalWeight
                    // 541 raises bit pressure by 27.05.
                    data.bitPressure -= curRunnerWagonSpeed * totalWeight / 10;//钻压   
                }
                else
                {
                    // Lifting is amplified tenfold before the rate is applied. For example, with a
                    // fixedDeltaTime of 0.02, full lift (0.5 becomes 5) lowers bit pressure by 5 /
                    // 0.5 × 10 × 0.02 = 2 per tick, while full lowering (-0.5) raises it by only
                    // 0.2 per tick.
                    tensileForce =tensileForce>0? wagonSpeedRate_add* tensileForce: tensileForce;//让钻压可以增大10倍，将吊钩速度计算控制到合适的范围
                    data.bitPressure -= tensileForce/forceRate * wagonSpeedRate_add * Time.fixedDeltaTime;//钻压   
                }         
               // Bit pressure is clamped to the range 0 to 250.
               data.bitPressure = data.bitPressure<0? 0 :data.bitPressure<250?data.bitPressure:250;               
                // Drilling advances only with rotation, pump flow and bit pressure all positive.
                // The brake or reaching the lower limit freezes everything, including the smoothed
                // height update.
                if (data.topDriveRotSpeed>0&&data.pumpSpeed_all>0&&data.bitPressure>0)//转速大于0且钻压大于0
                {              
                    if (tool.IBrakePressed||data.runnerWagonHeight<=runnerWagonMinHeight) //按下了刹车或者到达下放的极限
                    {
                        return ;
                    }
                    // For example, bitPressure 50, rotation 60, pumps 60 at depth 2280.96 give C_p
                    // 0.75 and N_λ ≈ 0.886, so 50 × 60 × 0.75 × 0.886 / 50 ≈ 39.9. Dividing by
                    // 3600 gives a hook descent of about 0.0111 per second.
                    data.mechanicalSpeed = data.bitPressure * data.topDriveRotSpeed*C_p*N_λ/50;//钻速的大数值
                    data.runnerWagonSpeed = (float)data.mechanicalSpeed / 3600;//默认从m/h——>m/ss
                    // The height drops while bit depth and well depth grow by the same step. The
                    // early return skips the smoothed-speed integration below, so only the
                    // drilling rate moves the hook.
                    data.runnerWagonHeight -= data.runnerWagonSpeed * Time.fixedDeltaTime;//赋值行程
                    data.drillBitDepth += data.runnerWagonSpeed * Time.fixedDeltaTime;//赋值钻头的深度
                    data.wellDepth = data.drillBitDepth;
                    return;
                }
                else
                {
                    // Without rotation or flow, the rate uses the /500 divisor, e.g. 3.99 for the
                    // numbers above. The bit is held at well depth and the smoothed speed is
                    // zeroed, so the hook stays still.
                    data.mechanicalSpeed = data.bitPressure * data.topDriveRotSpeed * C_p * N_λ / 500;
                    data.drillBitDepth = data.wellDepth;
                    //经测试，解决在单独下放钻杆柱和顺时针旋转的bug
                     curRunnerWagonSpeed = 0;
                     oriRunnerWagonSpeed = 0;
                }
            }
            else
            {
                // Off bottom, the next touchdown will apply the one-time jump again.
                isOnceBitPressure = true;
                data.drillBitDepth = GetDrillHookBottomVec();                              
            }
            // The height follows the smoothed speed, not the target.
            data.runnerWagonHeight = data.runnerWagonHeight + curRunnerWagonSpeed * dt;//赋值行程
            data.drillBitDepth = GetDrillHookBottomVec();
            // && binds before ||, so the bit counts as on bottom either when it is at or past well
            // depth while moving down, or whenever bit pressure is positive. The initial pressure
            // of 50 therefore starts it on bottom until lifting drives the pressure to 0.
            isTouchWellBottom=data.drillBitDepth>= data.wellDepth&& curRunnerWagonSpeed<0||data.bitPressure > 0;
            // The target is remembered so the next call can tell whether it changed.
            instantSpeed = (float)data.runnerWagonSpeed;
        }
        /// <summary>
        /// 获取钻具底到平台的长度
        /// </summary>
        /// <returns></returns>
        private float  GetDrillBottomVec()
        {     
            // A new value is computed only when tools hang on the hook and that length equals the
            // whole string; otherwise the cached value is returned. For example, a scaled length
            // of 30 at height 20.3 gives 15.6, clamped at 0.
            if (currentDrillHookLength == 0|| currentDrillAllLength != currentDrillHookLength)
            {
                return drillbottomVec_Y;
            }
            drillbottomVec_Y = currentDrillHookLength + 5.9f - (float)data.runnerWagonHeight;
            drillbottomVec_Y = drillbottomVec_Y < 0 ? 0 : drillbottomVec_Y;
            return drillbottomVec_Y;
        }
        /// <summary>
        /// 获取钩上钻了到平台的长度
        /// </summary>
        /// <returns></returns>
        private float GetDrillHookBottomVec()
        {
            // Without a bit, the depth is forced to -100 and returned.
            if (!data.IHasDrill)
            {
                data.drillBitDepth = -100;
                return (float)data.drillBitDepth;
            }
            // When the hook holds only part of the string, or nothing, the current bit depth is
            // kept.
            if (currentDrillHookLength==0|| currentDrillAllLength!=currentDrillHookLength)
            {
                needSetLimited = false;
                ///防止超出小平台的限制[考虑到小平台的总高度可能会改变，所以暂时先用当修改了井深的时候刷新钩上钻具和平台顶部的高度值]         
                return (float)data.drillBitDepth;
            }
            // Same formula as GetDrillBottomVec, but not clamped, so it can go negative when the
            // hook is high.
            drillHookbottomVec_Y = currentDrillHookLength + 5.9f - (float)data.runnerWagonHeight;
            return drillHookbottomVec_Y;
        }
        
        
        /// <summary>
        /// 设置钻机下料高度限制
        /// </summary>
        /// <param name="value"></param>
        public virtual void SerRunnerWagonMinHeight(params object[] values)
        {
            // Expects a boxed double limit and a boxed bool. When the bool is true, downward
            // motion is stopped before the new limit applies; upward motion is left alone.
            double minHeight = (double)values[0];
            bool ishigh = (bool)values[1];
            if (ishigh && data.runnerWagonSpeed < 0)
                {
                data.runnerWagonSpeed = 0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
            }          
            runnerWagonMinHeight = minHeight;
            needSetMaxLimited = false;
            needSetMaxLimited = false;
        }
        /// <summary>
        /// 设置钻机上料高度限制
        /// </summary>
        /// <param name="value"></param>
        public virtual void SerRunnerWagonMaxHeight(params object[] values)
        {
            // Mirror of the minimum setter: when the bool is true, upward motion is stopped before
            // the new upper limit is stored.
            double maxHeight = (double)values[0];
            bool ishigh = (bool)values[1];
            if (ishigh && data.runnerWagonSpeed > 0)
            {
                data.runnerWagonSpeed = 0;
                curRunnerWagonSpeed = 0;
                oriRunnerWagonSpeed = 0;
            }
            needSetMaxLimited = false;
            needSetMaxLimited = false;
            runnerWagonMaxHeight = maxHeight;
        }
        /// <summary>
        /// 获取当前所有钻具的总长度
        /// </summary>
        /// <returns></returns>
        private float GetCurrentDriilAllLength()
        {
            // Sums unscaled Length over the whole string; callers multiply the result by
            // DataAnd3DRate.
            float length = 0f;
            for (int i = 0; i < data.allDrillToolsList.Count; i++)
            {
                length +=(float)data.allDrillToolsList[i].Length;
            }
            return length;
        }
        /// <summary>
        /// 获取当前吊环钩上钻具的长度
        /// </summary>
        /// <returns></returns>
        private float GetCurrentDriilHoookLength()
        {
            // Same sum over the hook list only.
            float length = 0f;
            for (int i = 0; i < data.hookDrillToolList.Count; i++)
            {
                length += (float)data.hookDrillToolList[i].Length;
            }
            return length;
        }
        /// <summary>
        /// 重量有1s的插值计算，钻机速度改变时，改变插值计算的重量
        /// </summary>
        private void ChangeHookWeightTrigger()
        {
            // Restarts weight easing and ends any release. With slip pressed and the smoothed
            // speed at or below 0, the slip weight equals the last summed totalWeight, which makes
            // the target minus bit pressure and shows 0.
            timer_weight = 0;
            INeedReleaseHangingLoad = false;
            BuckleSlipNowel = IBuckleSlip &&curRunnerWagonSpeed<= 0 ? totalWeight:0;//解卡按下，并且钻机速度小于等于0
        }

        
        /// <summary>
        /// 设置钩载
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetHookWeight(params object[] values)
        {
            // Expects a boxed float; GetHookWeight uses it as the new start point of its easing.
            float hookWeight = (float)values[0];
            data.HookWeight = hookWeight;
        }
        /// <summary>
        /// 设置钻压
        /// </summary>
        public virtual void SetBitPressure()
        {
        }
        /// <summary>
        /// 设置转速
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetTopDriveRotSpeed(params object[] value)
        {
            // Arguments are a float value, a source string and, for non-UI sources, an int
            // direction in the third slot. UI adds a step, while other sources set value × 1.1 ×
            // dir, e.g. 50 with dir -1 gives -55.
            float value_Number = (float)value[0];
            string source = value[1].ToString();
            if (source!="UI")
            {
                dir=(int)value[2];
            }          
            // The direction is already stored before this guard returns, so it changes even when
            // rotation limits are both 0.
            if (runnerWagonMinDeviceRotate==0&& runnerWagonMaxDeviceRotate == 0)//防止加载界面，数值为0
            {
                return;
            }
            if (source == "UI")
            {
                data.topDriveRotSpeed += 1 * value_Number;
            }
            else
            {
                data.topDriveRotSpeed = 1 * value_Number * 1.1f * dir;
            }
            // The result is clamped to the current limits, -110 to 110 by default. Torque is then
            // recomputed from the new speed.
            data.topDriveRotSpeed = data.topDriveRotSpeed > runnerWagonMaxDeviceRotate ? runnerWagonMaxDeviceRotate : data.topDriveRotSpeed;
            data.topDriveRotSpeed = data.topDriveRotSpeed < runnerWagonMinDeviceRotate ? runnerWagonMinDeviceRotate : data.topDriveRotSpeed;
            SetTopDriveTorque();
        }
      
        /// <summary>
        /// 设置钻机下料动作限制
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetRunnerWagonMinRotSpeed(params object[] values)
        {
            // Only the first value is stored, but the second must still be a boxed bool because it
            // is unboxed. The same holds for the three limit setters below.
            double minRotate = (double)values[0];
            bool ishigh = (bool)values[1];
            runnerWagonMinDeviceRotate = minRotate;
        }
        /// <summary>
        /// 设置钻机上料动作限制
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetRunnerWagonMaxRotSpeed(params object[] values)
        {
            double maxRotate = (double)values[0];
            bool ishigh = (bool)values[1];
            runnerWagonMaxDeviceRotate = maxRotate;         
        }
        /// <summary>
        /// 顶部泥浆值
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetTopDriveMudamound(float dValue)
        {
            // Adds the delta to inlet displacement and clamps it to the mud limits.
            // GetInletDisplacement overwrites that field on its next call.
            if (runnerWagonMinMudAmound == 0 && runnerWagonMaxMudAmound == 0)//防止加载界面，数值为0
            {
                return;
            }
            if (playerActions.TopDriveRot.WasReleased)
            {
                amounddir *= -1;
            }
            data.inletDisplacement += 1 * dValue;
            data.inletDisplacement = data.inletDisplacement > runnerWagonMaxMudAmound ? runnerWagonMaxMudAmound : data.inletDisplacement;
            data.inletDisplacement = data.inletDisplacement < runnerWagonMinMudAmound ? runnerWagonMinMudAmound : data.inletDisplacement;    
        }
        /// <summary>
        /// 设置钻机泥浆限制动作
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetRunnerWagonMinMudAmound(params object[] values)
        {
            double minMudAmount = (double)values[0];
            bool ishigh = (bool)values[1];           
            runnerWagonMinMudAmound = minMudAmount;
        }
        /// <summary>
        /// 设置钻机下料动作限制
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetRunnerWagonMaxMudAmound(params object[] values)
        {
            double maxMudAmount = (double)values[0];
            bool ishigh = (bool)values[1];
            runnerWagonMaxMudAmound = maxMudAmount;
        }

        public virtual void SetTopDriveTorque()
        {
            // On bottom, torque is bit pressure × speed × 0.06, e.g. 50 × 60 × 0.06 = 180; off
            // bottom it is speed × 0.001, e.g. 0.06. It is computed only when rotation speed is
            // set, using the state at that moment.
            if (isTouchWellBottom)
            {
                data.topDriveTorque = data.bitPressure* data.topDriveRotSpeed*0.06f;
            }
            else
            {
                data.topDriveTorque = data.topDriveRotSpeed * 0.001f;
            }
         
        }
        /// <summary>
        /// 设置立管压力
        /// </summary>
        public virtual void SetStandPipePressure()
        {

        }
        /// <summary>
        /// 设置环空压力
        /// </summary>
        public virtual void SetCasingPressure()
        {

        }
        /// <summary>
        /// 设置地层压力
        /// </summary>
        public virtual void SetFormationPressure()
        {

        }
        /// <summary>
        /// 设置井底压力
        /// </summary>
        public virtual void SetBottomHolePressure()
        {

        }
        /// <summary>
        /// 设置机械钻速
        /// </summary>
        public virtual void SetMechanicalSpeed()
        {
        }
        /// <summary>
        /// 通过钻具修改钻头深度值
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetDirllByWell(params object[] args)
        {         
            // Arguments are an int count (positive adds, negative removes, zero only remaps the
            // hook), a tool name and, except for the bit and connector, an int mark. Every name
            // must exist in the template table.
            if (args.Length<1)
            {
                Debug.LogError("设置钻具参数不对，必须要有个数");
                return;
            }
            int drillLenght = (int)args[0];//可以判定添加与卸扣的个数
            string drillName = string.Empty;
            if (args.Length < 2)
            {
                Debug.LogError("添加钻具参数不对，必须要有名称和个数");
                return;
            }
            drillName = args[1].ToString();//名称
            // The bit and connector always add or remove exactly one tool regardless of the
            // count's size. Adding inserts at index 0 and empties the hook; removing takes index
            // 0, releases the load and hangs the remaining string on the hook.
            if (drillName.Equals("钻头") || drillName.Equals("连接接头"))
            {
                DrillTool tool = new DrillTool();
                tool.Name = _drillTableDataDic[drillName].Name;
                tool.Quality = _drillTableDataDic[drillName].Quality;
                tool.Length = _drillTableDataDic[drillName].Length;
                tool.Diameter = _drillTableDataDic[drillName].Diameter;
                if (drillLenght>0)
                {
                    if (tool.Name=="钻头")
                    {
                        data.IHasDrill = true;
                    }
                    data.allDrillToolsList.Insert(0,tool);
                    data.hookDrillToolList.Clear();
                }
                else if (drillLenght < 0&& drillName.Equals("钻头"))
                {
                    timer_weight = 0;
                    INeedReleaseHangingLoad = true;
                    data.IHasDrill = false;
                    data.allDrillToolsList.RemoveAt(0);
                    data.hookDrillToolList.Clear();
                    data.hookDrillToolList.AddRange(data.allDrillToolsList);
                }
                else if (drillLenght < 0 && drillName.Equals("连接接头"))
                {
                    timer_weight = 0;
                    INeedReleaseHangingLoad = true;                  
                    data.allDrillToolsList.RemoveAt(0);
                    data.hookDrillToolList.Clear();
                    data.hookDrillToolList.AddRange(data.allDrillToolsList);
                }
                return;
            }
            // Other tools need the third argument; without it an IndexOutOfRangeException is
            // thrown after the name checks.
            int mark = (int)args[2];//用来判定是卸扣还是提升短节
            timer_weight = 0;
            Debug.Log("drillName :" + drillName + "  drillCount:" + drillLenght+"   mark "+mark) ;
            // Every stand or pipe change releases the hanging load, so the hook weight eases to 0
            // until the next target speed change calls ChangeHookWeightTrigger.
            INeedReleaseHangingLoad = true;            
            if (drillLenght > 0)
            {
                // Mark 1 appends |count| copies to the string and the per-name map, then hangs the
                // whole string on the hook.
                if (mark==1)
                {
                    ///双起双放时，insert前面的，直接更新吊环钩的数组，然后在加入到钻具集合中去，最后更新总长度
                    for (int i = 0; i < Mathf.Abs(drillLenght); i++)
                    {
                        DrillTool tool = new DrillTool();
                        tool.Name = _drillTableDataDic[drillName].Name;
                        tool.Quality = _drillTableDataDic[drillName].Quality;
                        tool.Length = _drillTableDataDic[drillName].Length;
                        tool.Diameter = _drillTableDataDic[drillName].Diameter;
                        data.allDrillToolsList.Add(tool);
                        if (!_drillDic.ContainsKey(drillName))
                        {
                            _drillDic.Add(drillName, new List<DrillTool>());
                        }
                        _drillDic[drillName].Add(tool);
                    }
                    data.hookDrillToolList.Clear();
                    data.hookDrillToolList.AddRange(data.allDrillToolsList);
                }
                else if (mark==0)
                {
                    // Mark 0 appends copies to the hook list only; the string and the per-name map
                    // are untouched.
                    for (int i = 0; i < Mathf.Abs(drillLenght); i++)
                    {
                        DrillTool tool = new DrillTool();
                        tool.Name = _drillTableDataDic[drillName].Name;
                        tool.Quality = _drillTableDataDic[drillName].Quality;
                        tool.Length = _drillTableDataDic[drillName].Length;
                        tool.Diameter = _drillTableDataDic[drillName].Diameter;
                        data.hookDrillToolList.Add(tool);
                    }
                }else if(mark == 2)
                {
                    // Mark 2 appends to the string and the per-name map but leaves the hook empty.
                    for (int i = 0; i < Mathf.Abs(drillLenght); i++)
                    {
                        DrillTool tool = new DrillTool();
                        tool.Name = _drillTableDataDic[drillName].Name;
                        tool.Quality = _drillTableDataDic[drillName].Quality;
                        tool.Length = _drillTableDataDic[drillName].Length;
                        tool.Diameter = _drillTableDataDic[drillName].Diameter;
                        data.allDrillToolsList.Add(tool);
                        if (!_drillDic.ContainsKey(drillName))
                        {
                            _drillDic.Add(drillName, new List<DrillTool>());
                        }
                        _drillDic[drillName].Add(tool);
                    }
                    data.hookDrillToolList.Clear();
                    data.isHoodrillNull = true;
                }
            }
            else if (drillLenght < 0)
            {
                // Mark 1 removal moves the last |count| tools from the string onto the hook, last
                // first. For example, with 10 tools and a count of -3, indices 9, 8 and 7 are
                // moved. A count larger than the string throws ArgumentOutOfRangeException.
                if (mark==1)
                {
                    data.hookDrillToolList.Clear();
                    int currentAllCount = data.allDrillToolsList.Count;
                    if (currentAllCount <= 0)
                    {
                        //异常
                        return;
                    }
                    for (int i = 0; i < Mathf.Abs(drillLenght); i++)//处理卸钻杆单根的情况,从数组中删除，更新钩载数组
                    {
                        DrillTool tool = data.allDrillToolsList[currentAllCount - 1 - i];
                        data.allDrillToolsList.RemoveAt(currentAllCount - 1 - i);
                        data.hookDrillToolList.Add(tool);
                    }
                }else if (mark == 0)
                {
                    data.hookDrillToolList.Clear();
                }
                else if (mark == 2)
                {
                    // Mark 2 removal discards the last |count| tools without hanging them; the
                    // same size limit applies.
                    data.hookDrillToolList.Clear();
                    int currentAllCount = data.allDrillToolsList.Count;
                    if (currentAllCount <= 0)
                    {
                        //异常
                        return;
                    }
                    for (int i = 0; i < Mathf.Abs(drillLenght); i++)//处理卸钻杆单根的情况,从数组中删除
                    {
                        data.allDrillToolsList.RemoveAt(currentAllCount - 1 - i);
                    }
                    data.isHoodrillNull = false;
                }
            }
            else if (drillLenght == 0)
            {
                // With a count of 0, mark 1 hangs the whole string on the hook and mark 0 empties
                // the hook; other marks change no list but still release the load.
                if (mark == 1)//顿钻
                {
                    data.hookDrillToolList.Clear();
                    data.hookDrillToolList.AddRange(data.allDrillToolsList);
                }
                else if (mark == 0)
                {
                    data.hookDrillToolList.Clear();
                }
            }
           
        }



        /// <summary>
        /// 获取钻进数据【状态切换为钻进，获取钻压】
        /// </summary>
        private void GetDrillingParam()
        {
            // Same /500 rate as the stalled branch in SetRunnerWagonHeight, but here it also
            // lowers the hook and deepens the well. It acts only while the bit counts as on
            // bottom.
            if (isTouchWellBottom)
            {
                data.mechanicalSpeed = data.bitPressure* data.topDriveRotSpeed * C_p * N_λ / 500;// 机械钻速 数值越大，速度减小
                data.runnerWagonSpeed = data.mechanicalSpeed/ 3600;//默认从m/h——>m/ss 
                data.runnerWagonHeight -= data.runnerWagonSpeed * Time.fixedDeltaTime;//赋值行程
                data.wellDepth += data.runnerWagonSpeed * Time.fixedDeltaTime;//赋值井深
            }

        }
        #endregion
        /// <summary>
        /// 控制是否鸣笛
        /// </summary>
        public virtual void NoticeByTrumpet()
        {
            // Writes a log line on each tick where the trumpet flag is set; with the keyboard,
            // that is the frame L is pressed.
            if (tool.ITrumpetPressed)
            {
                Debug.Log("气喇叭响");
            }
        }      
       /// <summary>
       /// 吊环动作执行
       /// </summary>
        public virtual void LiftingRing()
        {
        }
        /// <summary>
        /// 控制顶驱的动作
        /// </summary>
        public virtual void TopDriveOperate()
        {
            //紧扣
            if (tool.ITopDriveRotWasReleased)
            {
                // Writes a log line on each tick where the top drive flag is set.
                Debug.Log("顶驱紧扣或卸扣");
            }
        }

        private void LoadBindings()
        {
            //只有数据缓存时，才设置键位，否则，使用初始
            if (PlayerPrefs.HasKey("Bindings"))
            {
                // Saved bindings replace the defaults only when the key exists; a first run keeps
                // the default bindings.
                saveData = PlayerPrefs.GetString("Bindings");
                playerActions.Load(saveData);
            }
        }

        private void OnApplicationQuit()
        {
            // Writes pending PlayerPrefs to disk.
            PlayerPrefs.Save();
        }
        /// <summary>
        /// 事件移除
        /// </summary>
        public void DisPose()
        {
            // Removes the handlers and tick delegates that Init added. It must run before a new
            // instance calls Init, or the old instance keeps receiving events and ticks.
            GlobalEvent.RemoveEvent(PropertyConst.GetBengChong, SetPumpingStroke);
            GlobalEvent.RemoveEvent(PropertyConst.GetBengChongByHard, SetPumpingStrokeByHard);
            GlobalEvent.RemoveEvent(PropertyConst.ChangeWellDepth, SetWellDepth);
            GlobalEvent.RemoveEvent(PropertyConst.SetDirll, SetDirllByWell);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMinHeight, SerRunnerWagonMinHeight);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMaxHeight, SerRunnerWagonMaxHeight);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMinRotSpeed, SetRunnerWagonMinRotSpeed);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMaxRotSpeed, SetRunnerWagonMaxRotSpeed);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMinMudAmound, SetRunnerWagonMinMudAmound);
            GlobalEvent.RemoveEvent(PropertyConst.SetRunnerWagonMaxMudAmound, SetRunnerWagonMaxMudAmound);
            GlobalEvent.RemoveEvent(PropertyConst.SetPumpingState, SetPumpingState);
            GlobalEvent.RemoveEvent(PropertyConst.SetTopDriveRotSpeed, SetTopDriveRotSpeed);
            GlobalEvent.RemoveEvent(PropertyConst.SetPumpDensity, SetPumpDensity);
            GlobalEvent.RemoveEvent(PropertyConst.SetPumpViscosity, SetPumpViscosity);
            GlobalEvent.RemoveEvent(PropertyConst.SetPumpWaterLoss, SetPumpWaterLoss);
            GameManage._update -= FixedUpdate;
            GameManage._OnApplicationOn -= onapplicationFocus;
            // 再次进入场景时由新实例重新Init
            _instance = null;
        }
        #region   CalculateRelation

        /// <summary>
        /// 当前标准泵压
        /// </summary>
        public float standardPumpingPressure
        {
            get {
                // Depth up to 501 uses a standard of 100, and deeper wells use 80; the value is
                // the reference for C_p.
                if (data.wellDepth <= 501)
                {
                    return 100;                
                }
                else
                {
                    return 80;
                }               
               }
        }
        /// <summary>
        /// 泵冲系数[泵速低于标准值时为泵速/标准值，否则为标准值/泵速]
        /// </summary>
        public float C_p
        {
            get {               
                // For example, 60 against 80 gives 0.75, 160 against 80 gives 0.5, and 0 gives 0,
                // which zeroes both drilling rates.
                if (data.pumpSpeed_all<standardPumpingPressure)
                {
                    return (float)data.pumpSpeed_all/ standardPumpingPressure;
                }
                else
                {
                    return standardPumpingPressure/(float)data.pumpSpeed_all;
                }
            }
        }
        /// <summary>
        /// 钻头层压力影响系数
        /// </summary>
        public float N_λ
        {
            // Falls linearly with depth: 1 at the surface, 0.8 at 4000, and about 0.866 at 2688.
            get { return 1-(float)data.wellDepth*(0.2f)/(4000); }
        }
    /// <summary>
    /// 当前标准钻压
    /// </summary>
    public float StanardBitPress
        {
            get
            {
                // Depth 0 or less falls through to 100, the same as wells deeper than 3000.
                if (data.wellDepth>0&& data.wellDepth<501)
                {
                    return 200;
                }else if (data.wellDepth >=501&& data.wellDepth <=3000)
                {
                    return 120;
                }
                else if (data.wellDepth>3000)
                {
                    return 100;
                }
                return 100;
            }
        }
        /// <summary>
        /// 地层压力密度水
        /// </summary>
        public float StandardFormationPressureWaterDesity
        {
            get {
                // Depth 0 or less, or 4005 and more, returns 0, which zeroes the formation
                // pressure and makes the density check compare against 0.
                if (data.wellDepth > 0 && data.wellDepth < 501)
                {
                    return 1.20f;
                }
                else if (data.wellDepth >= 501 && data.wellDepth <= 3000)
                {
                    return 1.10f;
                }
                else if (data.wellDepth > 3000&& data.wellDepth< 4005)
                {
                    return 1.00f;
                }
                return 0f;
            }
        }
        #endregion
    }

}
