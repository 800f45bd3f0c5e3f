namespace Manage.Control
{
    /// <summary>
    /// GlobalEvent的事件键：DataControl派发读数，UIView、ThreeDView、YiliuControl显示；界面的操作发回DataControl
    /// </summary>
    public class PropertyConst
    {
        //读数
        public const string GetVolume = "GetVolume";
        public const string GetPumpingStrokeToUI = "GetPumpingStrokeToUI";
        public const string SetPlaneDrillByUI = "SetPlaneDrillByUI";
        public const string GetPumpingPressure = "GetPumpingPressure";
        public const string GetAlarmInfo = "GetAlarmInfo";
        public const string GetInfomationPressure = "GetInfomationPressure";
        public const string GetPumpDesitySoAndParam = "GetPumpDesitySoAndParam";
        public const string GetPumpParamInfo = "GetPumpParamInfo";
        public const string GetAmoundContinuous = "GetAmoundContinuous";
        public const string GetRotateContinuous = "GetRotateContinuous";
        public const string GetRunnerWagonHeight = "GetRunnerWagonHeight";
        public const string GetMechanicalSpeed = "GetMechanicalSpeed";
        public const string GetRunnerWagonSpeed = "GetRunnerWagonSpeed";
        public const string GetBitPressure = "GetBitPressure";
        public const string GetHookWeight = "GetHookWeight";
        public const string ChangeWellDepth = "ChangeWellDepth";
        public const string GetDrillBitDepth = "GetDrillBitDepth";
        public const string GetTopDriveTorque = "GetTopDriveTorque";
        public const string GetDrillLength = "GetDrillLength";
        public const string GetTopDriveRotSpeed = "GetTopDriveRotSpeed";
        public const string GetPumpState = "GetPumpState";
        public const string GetYiLiuState = "GetYiLiuState";
        public const string GetIBOPStateToUI = "GetIBOPStateToUI";
        public const string GetLiftSubStateToUI = "GetLiftSubStateToUI";
        public const string GetSlipsStateToUI = "GetSlipsStateToUI";
        public const string GetCurrentWorkingCondition = "GetCurrentWorkingCondition";
        public const string LiftingRing = "LiftingRing";
        public const string StartTopDeviceGrip = "StartTopDeviceGrip";
        public const string SetRotatingShaftRotate = "SetRotatingShaftRotate";
        //设置
        public const string GetBengChong = "GetBengChong";
        public const string GetBengChongByHard = "GetBengChongByHard";
        public const string SetDirll = "SetDirll";
        public const string SetRunnerWagonMinHeight = "SetRunnerWagonMinHeight";
        public const string SetRunnerWagonMaxHeight = "SetRunnerWagonMaxHeight";
        public const string SetRunnerWagonMinRotSpeed = "SetRunnerWagonMinRotSpeed";
        public const string SetRunnerWagonMaxRotSpeed = "SetRunnerWagonMaxRotSpeed";
        public const string SetRunnerWagonMinMudAmound = "SetRunnerWagonMinMudAmound";
        public const string SetRunnerWagonMaxMudAmound = "SetRunnerWagonMaxMudAmound";
        public const string SetPumpingState = "SetPumpingState";
        public const string SetTopDriveRotSpeed = "SetTopDriveRotSpeed";
        public const string SetPumpDensity = "SetPumpDensity";
        public const string SetPumpViscosity = "SetPumpViscosity";
        public const string SetPumpWaterLoss = "SetPumpWaterLoss";
    }
}

/// <summary>
/// 同一组事件键，供全局命名空间的类使用（ThreeDView、YiliuControl不引用Manage.Control）
/// </summary>
public class PropertyConst : Manage.Control.PropertyConst
{
}
