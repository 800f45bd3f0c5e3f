/*
 * Holds one snapshot of drilling-rig readings, pump states and drill-tool lists, alongside an AI
 * event record and a drill-tool record. OperateData can be built empty, from a full positional
 * argument list, from a hook height only, or as a field-by-field copy of another instance.
 * Drill-tool lists are held by reference, so a copy or a constructed instance shares the caller's
 * list objects rather than owning new ones.
 */
using System.Collections.Generic;
public class OperateData
{
    //泵压
    public double pumpingPressure;
    //入口排量
    public double inletDisplacement;
    //出口排量
    public double exportVolume;
    //井深
    public double wellDepth;
    //游车高度
    public double runnerWagonHeight;

    //游车速度
    public double runnerWagonSpeed;//2023-mark：用于动画同步
    //钻头速度
    public double drillBitDepth;//2023-mark：用于动画同步

    //机械钻速
    public double mechanicalSpeed;


    /// <summary>
    /// 井底压力(?)
    /// </summary>
    public double bottomHolePressure;

    /// <summary>
    /// 地层压力
    /// </summary>
    public double formationPressure;

    /// <summary>
    /// 立管压力
    /// </summary>
    public double StandPipePressure;

    /// <summary>
    /// 套压
    /// </summary>
    public double casingPressure;
    /// <summary>
    /// 顶驱转数
    /// </summary>
    public double topDriveRotSpeed;
    /// <summary>
    /// 顶驱扭矩
    /// </summary>
    public double topDriveTorque;
    /// <summary>
    /// 大钩负荷
    /// </summary>
    public double HookWeight;
    /// <summary>
    /// 钻压
    /// </summary>
    public double bitPressure;

    //顶驱位置
    public double vec_y;
    //大钩位置
    public double dicengVec_y;
    //运管道位置
    public double guandao_y;
    //大钩下端点
    public double diceng_child_y;
    //长度差
    public double lengthdt;

    //泵冲数,用于动画同步2023-mark
    public double pumpStroke_1;
    public double pumpStroke_2;
    /// <summary>
    /// Only the copy constructor fills pumpStroke_3; the long constructor has no parameter for it,
    /// so it stays 0 there.
    /// </summary>
    public double pumpStroke_3;
    public double pumpStroke_all;
    //泵速
    public double pumpSpeed_1;
    public double pumpSpeed_2;
    /// <summary>
    /// Like pumpStroke_3, pumpSpeed_3 is set only by copying.
    /// </summary>
    public double pumpSpeed_3;
    public double pumpSpeed_all;
    //泵开关状态
    public bool pumpState_1;
    /// <summary>
    /// No third pump state field exists; only pumps 1 and 2 carry an on/off flag.
    /// </summary>
    public bool pumpState_2;

    //补给开关
    public bool boosterPumpState;

    //钻井液密度
    public double density;

    //钻井液粘度
    public double viscosity;

    //钻井液失水
    public double waterLoss;

    //全部钻具
    public List<DrillTool> allDrillToolsList = new List<DrillTool>();
    //大钩悬挂钻具
    public List<DrillTool> hookDrillToolList = new List<DrillTool>();

    //大钩是否有钻具
    public bool isHoodrillNull;
    //钻具是否全部入井(监视画面)
    public bool IHasDrill;
    /// <summary>
    /// Field initializers still run, so the drill-tool lists start as new empty lists while every
    /// number is 0 and every flag false.
    /// </summary>
    public OperateData()
    {

    }
    /// <summary>
    /// Arguments are positional and mostly double, so swapping two neighbours compiles silently.
    /// Note the pump order stroke 1, stroke 2, stroke total, then speed 1, speed 2, speed total.
    /// density, viscosity, waterLoss and the third-pump fields have no parameter and stay 0.
    /// </summary>
    public OperateData(double pumpingPressure, double inletDisplacement, double exportVolume, double wellDepth, double runnerWagonHeight, double runnerWagonSpeed, double drillBitdepth, double mechanicalspeed, double bottomholepressure, double formationpressure, double standpipepressure, double casingpressure, double topdriverotspeed, double topdrivetorque, double hookweight, double bitpressure, List<DrillTool> allDrillToolsList, List<DrillTool> hookDrillToolList, bool ishookdrill, bool ishasdrill, double pumpStroke_1, double pumpStroke_2, double pumpStroke_all, double pumpSpeed_1, double pumpSpeed_2, double pumpStpeed_all, bool pumpState_1, bool pumpState_2, bool boosterPumpState, double vy, double dvy, double gdy, double dcy, double lgt)
    {
        this.pumpingPressure = pumpingPressure;
        this.inletDisplacement = inletDisplacement;
        this.exportVolume = exportVolume;
        this.wellDepth = wellDepth;
        this.runnerWagonHeight = runnerWagonHeight;
        this.runnerWagonSpeed = runnerWagonSpeed;//用于动画同步2023-mark
        this.drillBitDepth = drillBitdepth;
        this.mechanicalSpeed = mechanicalspeed;
        this.bottomHolePressure = bottomholepressure;
        this.formationPressure = formationpressure;
        this.StandPipePressure = standpipepressure;
        this.casingPressure = casingpressure;
        this.topDriveRotSpeed = topdriverotspeed;
        this.topDriveTorque = topdrivetorque;
        this.HookWeight = hookweight;
        this.bitPressure = bitpressure;

        // The lists passed in replace the initialized empty lists, so passing null leaves these
        // fields null.
        this.allDrillToolsList = allDrillToolsList;
        this.hookDrillToolList = hookDrillToolList;
        // The parameter ishookdrill is stored in isHoodrillNull.
        this.isHoodrillNull = ishookdrill;
        this.IHasDrill = ishasdrill;

        //用于动画同步2023-mark
        this.pumpStroke_1 = pumpStroke_1;
        this.pumpStroke_2 = pumpStroke_2;
        this.pumpStroke_all = pumpStroke_all;
        this.pumpSpeed_1 = pumpSpeed_1;
        this.pumpSpeed_2 = pumpSpeed_2;
        this.pumpSpeed_all = pumpStpeed_all;
        this.pumpState_1 = pumpState_1;
        this.pumpState_2 = pumpState_2;
        this.boosterPumpState = boosterPumpState;

        this.vec_y = vy;
        this.dicengVec_y = dvy;
        this.guandao_y = gdy;
        this.diceng_child_y = dcy;
        this.lengthdt = lgt;
    }

    /// <summary>
    /// The float is widened to double; all other values are 0 and both lists start empty.
    /// </summary>
    public OperateData(float runnerWagonHeight)
    {
        this.runnerWagonHeight = runnerWagonHeight;
    }
    /// <summary>
    /// Copies every field, including the ones the long constructor skips; the two lists are the
    /// same objects as in data, so changes to their contents show in both.
    /// </summary>
    public OperateData(OperateData data)
    {
        // With null input only the hook height is set, to 33, leaving all else at defaults and the
        // lists empty.
        if (data != null)
        {
            this.pumpingPressure = data.pumpingPressure;
            this.inletDisplacement = data.inletDisplacement;
            this.exportVolume = data.exportVolume;
            this.wellDepth = data.wellDepth;
            this.runnerWagonHeight = data.runnerWagonHeight;
            this.runnerWagonSpeed = data.runnerWagonSpeed;//用于动画同步2023-mark
            this.drillBitDepth = data.drillBitDepth;
            this.mechanicalSpeed = data.mechanicalSpeed;
            this.bottomHolePressure = data.bottomHolePressure;
            this.formationPressure = data.formationPressure;
            this.StandPipePressure = data.StandPipePressure;
            this.casingPressure = data.casingPressure;
            this.topDriveRotSpeed = data.topDriveRotSpeed;
            this.topDriveTorque = data.topDriveTorque;
            this.HookWeight = data.HookWeight;
            this.bitPressure = data.bitPressure;

            this.allDrillToolsList = data.allDrillToolsList;
            this.hookDrillToolList = data.hookDrillToolList;
            this.isHoodrillNull = data.isHoodrillNull;
            this.IHasDrill = data.IHasDrill;

            //用于动画同步2023-mark
            this.pumpStroke_1 = data.pumpStroke_1;
            this.pumpStroke_2 = data.pumpStroke_2;
            this.pumpStroke_3 = data.pumpStroke_3;
            this.pumpStroke_all = data.pumpStroke_all;
            this.pumpSpeed_1 = data.pumpSpeed_1;
            this.pumpSpeed_2 = data.pumpSpeed_2;
            this.pumpSpeed_3 = data.pumpSpeed_3;
            this.pumpSpeed_all = data.pumpSpeed_all;
            this.pumpState_1 = data.pumpState_1;
            this.pumpState_2 = data.pumpState_2;
            this.boosterPumpState = data.boosterPumpState;
            this.density = data.density;
            this.viscosity = data.viscosity;
            this.waterLoss = data.waterLoss;


            this.vec_y = data.vec_y;
            this.dicengVec_y = data.dicengVec_y;
            this.guandao_y = data.guandao_y;
            this.diceng_child_y = data.diceng_child_y;
            this.lengthdt = data.lengthdt;
        }
        else
            this.runnerWagonHeight = 33;
    }
}

/// <summary>
/// Pairs an event name with the interval, in seconds as a float, associated with it.
/// </summary>
public class EquipEventData_AI
{
    /// <summary>
    /// 事件名
    /// </summary>
    public string eventName;
    /// <summary>
    /// 事件间隔时间
    /// </summary>
    public float intervalTime;
}

/// <summary>
/// 钻具类
/// </summary>
public class DrillTool
{
    public DrillTool()
    {

    }
    /// <summary>
    /// Arguments come in the order name, weight, length, diameter; the float values are stored in
    /// double properties.
    /// </summary>
    public DrillTool(string Name, float Quality, float Length, float Diameter)
    {
        this.Quality = Quality;
        this.Length = Length;
        this.Name = Name;
        this.Diameter = Diameter;
    }
    /// <summary>
    /// 重量
    /// </summary>
    public double Quality { get; set; }
    /// <summary>
    /// 长度
    /// </summary>
    public double Length { get; set; }
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 直径
    /// </summary>
    public double Diameter { get; set; }
}
