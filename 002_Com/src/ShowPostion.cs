/// <summary>
/// 提示信息相对鼠标的显示位置（UIComponentProduce）
/// </summary>
public enum ShowPostion
{
    DownLeft,
    DownRight,
    TopLeft,
    TopRight,
}
