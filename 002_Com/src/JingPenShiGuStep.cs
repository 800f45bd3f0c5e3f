/// <summary>
/// 井喷事故处理步骤：每完成一步加1，到7时可发生井喷
/// </summary>
public static class JingPenShiGuStep
{
    public static int CurrentStepIndex;
}
