/// <summary>
/// 司钻操作的输入方式：手柄、键盘、硬件
/// </summary>
public enum OPerateType
{
    HangShank,
    Keyboard,
    Hard,
}
