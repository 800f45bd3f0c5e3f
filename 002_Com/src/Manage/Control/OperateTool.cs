namespace Manage.Control
{
    /// <summary>
    /// 本帧的操作输入（手柄或键盘）
    /// </summary>
    public class OperateTool
    {
        public float horizontal;
        public float vertical;
        public bool IBrakePressed;//刹车
        public bool ITopDriveRotWasReleased;//顶驱换向
        public bool ITrumpetPressed;//气喇叭
        public bool ILiftingRingWasReleased;//吊环
    }
}
