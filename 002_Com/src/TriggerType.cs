/// <summary>
/// 钻台操作对象的类型：Rot为旋转
/// </summary>
public enum TriggerType
{
    Rot,
}
