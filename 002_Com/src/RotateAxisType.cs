/// <summary>
/// 阀门旋转轴，B开头为反方向
/// </summary>
public enum RotateAxisType
{
    Axis_X,
    Axis_Y,
    Axis_Z,
    BAxis_X,
    BAxis_Y,
    BAxis_Z,
}

/// <summary>
/// 阀门类型：Wheel手轮（多圈），Right直角阀（四分之一圈）
/// </summary>
public enum FamenType
{
    Wheel,
    Right,
}
