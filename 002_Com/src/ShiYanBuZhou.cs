/// <summary>
/// 实验步骤：buzhou为当前步骤（10 管钳，11 灭火器）
/// </summary>
public static class ShiYanBuZhou
{
    public static int buzhou;
}
